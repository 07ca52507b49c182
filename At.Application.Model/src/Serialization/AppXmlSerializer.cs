/*
 * An implementation of ISerializer using XmlSerializer. It creates a new serializer for type T on
 * every call.
 */
using System.IO;
using System.Xml.Serialization;

namespace At.Application.Model.Serialization
{
    public class AppXmlSerializer : ISerializer
    {
        public T Deserialize<T>(StreamReader stream) where T : class
        {
            var ser = new XmlSerializer(typeof(T));
            return (T)(ser.Deserialize(stream));
        }

        public void Serialize<T>(StreamWriter stream, T obj) where T : class
        {
            var ser = new XmlSerializer(typeof(T));
            ser.Serialize(stream, obj);
        }

        /// <summary>
        /// This internal overload reads from a MemoryStream and is used by Helpers.LoadFromContent.
        /// </summary>
        internal T Deserialize<T>(MemoryStream stream) where T : class
        {
            var ser = new XmlSerializer(typeof(T));
            return (T)(ser.Deserialize(stream));
        }
    }
}
