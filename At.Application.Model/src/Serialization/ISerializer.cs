using System.IO;

namespace At.Application.Model.Serialization
{
    /// <summary>
    /// Definiuje interfejs usługi zajmującej się serializacją/deserializacją obiektów klasy reprezentującej.
    /// </summary>
    public interface ISerializer
    {
        /// <summary>
        /// Deserializuje obiekt klasy reprezentującej ze strumienia.
        /// </summary>
        /// <typeparam name="T">Typ obiektu do deserializacji.</typeparam>
        /// <param name="stream">Obiekt strumienia.</param>
        /// <returns>Odtworzony obiekt typu klasy reprezentującej.</returns>
        T Deserialize<T>(StreamReader stream) where T : class;

        /// <summary>
        /// Serializuje obiekt klasy reprezentującej do strumienia.
        /// </summary>
        /// <typeparam name="T">Typ obiektu do serializacji.</typeparam>
        /// <param name="stream">Obiekt strumienia.</param>
        /// <param name="obj">Obiekt klasy reprezentującej.</param>
        void Serialize<T>(StreamWriter stream, T obj) where T : class;
    }
}
