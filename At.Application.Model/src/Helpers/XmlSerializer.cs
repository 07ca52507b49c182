/*
 * Converts objects to and from XML text with System.Xml.Serialization.XmlSerializer, and between
 * that text and UTF-8 bytes. The byte methods go through the string forms. Serializing writes XML
 * into a MemoryStream and decodes it to a string, which SerializeToBytes encodes again.
 * Deserializing decodes bytes to a string, then re-encodes it into a stream that the serializer
 * reads. Generic and Type-based overloads differ only in how the target type is given.
 */
namespace At.Application.Model.Helpers
{
  using System;
  using System.IO;
  using System.Text;
  using System.Xml;
  using System.Xml.Serialization;

  /// <summary>
  /// Общий сериализатор в XML.
  /// </summary>
  public class XmlSerializer
  {
    /// <summary>
    /// Сериализовать объект в массив байт.
    /// </summary>
    /// <typeparam name="T">Тип объекта.</typeparam>
    /// <param name="permissionsProfile">Объект</param>
    /// <returns>Массив байт.</returns>
    public byte[] SerializeToBytes<T>(T permissionsProfile)
    {
      // The XML is produced as a string and then encoded, so the bytes equal the SerializeToString
      // output encoded as UTF-8.
      var xmlString = this.SerializeObject(permissionsProfile);
      return StringToUTF8ByteArray(xmlString);
    }

    /// <summary>
    /// Десериализовать массив байт в объект.
    /// </summary>
    /// <typeparam name="T">Тип объекта.</typeparam>
    /// <param name="permissionsProfileBytes">Массив байт</param>
    /// <returns>Объект</returns>
    public T DeserializeBytes<T>(byte[] permissionsProfileBytes)
    {
      var result = UTF8ByteArrayToString(permissionsProfileBytes);
      return this.DeserializeObject<T>(result);
    }

    /// <summary>
    /// Десериализовать массив байт в объект.
    /// </summary>
    /// <param name="permissionsProfileBytes">Массив байт</param>
    /// <param name="myType">Тип объекта.</param>
    /// <returns>Объект</returns>
    public object DeserializeBytes(byte[] permissionsProfileBytes, Type myType)
    {
      var result = UTF8ByteArrayToString(permissionsProfileBytes);
      return this.DeserializeObject(result, myType);
    }

    /// <summary>
    /// Сериализовать объект в строку.
    /// </summary>
    /// <typeparam name="T">Тип объекта.</typeparam>
    /// <param name="permissionsProfile">Объект</param>
    /// <returns>Строка с объектом.</returns>
    public string SerializeToString<T>(T permissionsProfile)
    {
      return this.SerializeObject(permissionsProfile);
    }

    /// <summary>
    /// Type-based form for types known only at run time. Serializing an object the serializer was
    /// not built for throws InvalidOperationException.
    /// </summary>
    public string SerializeToString(object permissionsProfile, Type permissionProfileType)
    {
      return this.SerializeObject(permissionsProfile, permissionProfileType);
    }

    /// <summary>
    /// Десериализовать строку в объект.
    /// </summary>
    /// <typeparam name="T">Тип объекта.</typeparam>
    /// <param name="permissionsProfile">Строка.</param>
    /// <returns>Объект.</returns>
    public T DeserializeString<T>(string permissionsProfile)
    {
      return this.DeserializeObject<T>(permissionsProfile);
    }

    public string UTF8ByteArrayToString(Byte[] characters)
    {
      // This encoding is created without error throwing, so invalid byte sequences are replaced
      // rather than rejected.
      UTF8Encoding encoding = new UTF8Encoding();
      String constructedString = encoding.GetString(characters, 0, characters.Length);
      return (constructedString);
    }

    public Byte[] StringToUTF8ByteArray(String pXmlString)
    {
      UTF8Encoding encoding = new UTF8Encoding();
      Byte[] byteArray = encoding.GetBytes(pXmlString);
      return byteArray;
    }

    private string SerializeObject<T>(T obj)
    {
      var memoryStream = new MemoryStream();
      // A new serializer is built on every call. The full name is needed because this class has
      // the same name.
      var xs = new System.Xml.Serialization.XmlSerializer(typeof(T));
      var xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
      xs.Serialize(xmlTextWriter, obj);
      // BaseStream is the stream given to the writer, so this reads back the bytes Serialize
      // wrote.
      memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
      return UTF8ByteArrayToString(memoryStream.ToArray());
    }

    private string SerializeObject(object obj, Type myType)
    {
      var memoryStream = new MemoryStream();
      var xs = new System.Xml.Serialization.XmlSerializer(myType);
      var xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
      xs.Serialize(xmlTextWriter, obj);
      memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
      return UTF8ByteArrayToString(memoryStream.ToArray());
    }

    /// <summary>
    /// Malformed XML, or a root element that does not match T, makes Deserialize throw
    /// InvalidOperationException.
    /// </summary>
    private T DeserializeObject<T>(string xml)
    {
      var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
      // The XML string is re-encoded to UTF-8 bytes so the serializer can read it from a stream.
      var memoryStream = new MemoryStream(StringToUTF8ByteArray(xml));
      var xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
      return (T)xmlSerializer.Deserialize(memoryStream);
    }

    private object DeserializeObject(string xml, Type myType)
    {
      var xmlSerializer = new System.Xml.Serialization.XmlSerializer(myType);
      var memoryStream = new MemoryStream(StringToUTF8ByteArray(xml));
      var xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
      return xmlSerializer.Deserialize(memoryStream);
    }
  }
}
