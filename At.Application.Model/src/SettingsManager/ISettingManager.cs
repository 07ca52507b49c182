using System;

namespace At.Application.Model.SettingsManager
{
    /// <summary>
    /// Zarządca ustawień określonego typu
    /// </summary>
    public interface ISettingManager<T>
    {
        /// <summary>
        /// Błąd
        /// </summary>
        Exception Error
        {
            get;
        }

        /// <summary>
        /// Pojawił się błąd przy ostatniej operacji zarządcy
        /// </summary>
        bool HasError
        {
            get;
        }

        /// <summary>
        /// Wartość ustawienia
        /// </summary>
        T Value
        {
            get; set;
        }

        /// <summary>
        /// Załadowanie ustawień
        /// </summary>
        void Load();

        /// <summary>
        /// Zapisanie ustawień
        /// </summary>
        void Save();
    }
}
