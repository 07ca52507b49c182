/*
 * File and byte-array helpers for loading and saving objects through an ISerializer.
 */
using System;
using System.IO;

namespace At.Application.Model.Serialization
{
    internal static class Helpers
    {
        internal static T Load<T>(ISerializer serializer, string path)
            where T : class
        {
            if (serializer == null)
                throw new ArgumentNullException("serializer");

            if (path == null)
                throw new ArgumentNullException("path");

            // The reader is disposed after deserializing, whether or not deserialization succeeds.
            using (var direader = new StreamReader(path))
                return serializer.Deserialize<T>(direader);
        }

        internal static T LoadFromContent<T>(byte[] content)
           where T : class
        {
            // Always uses AppXmlSerializer, so the content must be XML for type T.
            var clientSer = new AppXmlSerializer();
            using (var memoryStream = new MemoryStream(content))
            {
                return clientSer.Deserialize<T>(memoryStream);
            }
        }

        internal static void Save<T>(ISerializer serializer, T settings, string path)
            where T : class
        {
            if (serializer == null)
                throw new ArgumentNullException("serializer");

            if (path == null)
                throw new ArgumentNullException("path");

            try
            {
                PrivateSave(serializer, settings, path);
            }
            catch (DirectoryNotFoundException)
            {
                var directoryName = Path.GetDirectoryName(path);

                // When the directory already exists, the original exception is rethrown instead of
                // retrying.
                if (Directory.Exists(directoryName))
                    throw;

                Directory.CreateDirectory(directoryName);
                // A failure on this second attempt propagates to the caller.
                PrivateSave(serializer, settings, path);
            }
        }

        private static void PrivateSave<T>(ISerializer serializer, T settings, string path)
          where T : class
        {
            if (serializer == null)
                throw new ArgumentNullException("serializer");
            if (path == null)
                throw new ArgumentNullException("path");

            // StreamWriter creates or overwrites the file at path.
            using (var du1 = new StreamWriter(path))
                serializer.Serialize(du1, settings);
        }
    }
}
