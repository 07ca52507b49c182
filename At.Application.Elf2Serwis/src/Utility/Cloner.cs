/*
 * Makes a deep copy of an object by writing it with BinaryFormatter to a memory stream and reading
 * it back.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace At.Application.Elf2Serwis.Utility
{
    public static class Cloner
    {
        public static T Clone<T>(T source)
        {
            // The check uses the static type T, so it throws even for a null source when T is not
            // marked serializable.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", nameof(source));
            }
            if (Object.ReferenceEquals(source, null))
            {
                return default(T);
            }

            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();
            using (stream)
            {
                formatter.Serialize(stream, source);
                // Rewinds so deserialization reads from the start of what was just written.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
