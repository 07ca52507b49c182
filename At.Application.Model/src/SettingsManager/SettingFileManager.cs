/*
 * Settings manager that reads and writes a T in one file through the given serializer, by
 * overriding the OnLoad and OnSave hooks of SettingManagerBase. A null serializer is refused at
 * construction; a null path is accepted there but makes every load and save throw
 * InvalidOperationException.
 */
using System;
using At.Application.Model.Serialization;

namespace At.Application.Model.SettingsManager
{
    public class SettingFileManager<T> : SettingManagerBase<T> where T : class
    {
        private readonly ISerializer _serializer;

        public SettingFileManager(ISerializer serializer, string filePath)
        {
            if (serializer == null)
                throw new ArgumentNullException("serializer");

            _serializer = serializer;
            FilePath = filePath;
        }

        private string FilePath { get; }

        protected override T OnLoad()
        {
            if (FilePath == null)
                throw new InvalidOperationException("FilePath is not set");

            return Serialization.Helpers.Load<T>(_serializer, FilePath);
        }

        protected override void OnSave(T value)
        {
            if (FilePath == null)
                throw new InvalidOperationException("FilePath is not set");

            Serialization.Helpers.Save(_serializer, value, FilePath);
        }
    }
}
