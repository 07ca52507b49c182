/*
 * Holds the settings used to reach a device, either through a serial port or through a network
 * converter. They are loaded from and saved to the application's Settings.Default store. The
 * constructor copies all eleven stored values into the properties, callers edit them, and
 * SaveSetings writes each one back before persisting. Validation works by property name. The
 * indexer and IsValid both go through GetErrorMessage, which hands each validated name to its own
 * check and returns null when the value passes.
 */
using At.Application.Elf2Serwis.Properties;
using Elf2Serwis.Models;
using System.IO.Ports;
using System.Linq;

namespace At.Application.Elf2Serwis.Models
{
    public class CommunicationSettings
    {
        #region Properties

        /// <summary>
        /// Określa czy połączenie ma zostać nawiązane przez port szeregowy czy internet
        /// </summary>
        public TransmissionTypes TransmissionType { get; set; }

        /// <summary>
        /// Nazwa portu szeregowego na którym urządzenie jest połączone
        /// </summary>
        public string SerialPort { get; set; }

        /// <summary>
        /// Szybkość transmisji pomiędzy komputerem a konwerterem.
        /// </summary>
        public uint UartSpeed { get; set; }

        /// <summary>
        /// Adres Ip konwertera przemysłoweg Ethernet/RS485
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// Port internetowy konwertera przemysłoweg Ethernet/RS485
        /// </summary>
        public ushort InternetPort { get; set; }

        /// <summary>
        /// Określa numer sieciowy na szynie, po której porozumiewają się konwertery. Muszą mieć każdy inny.
        /// </summary>
        public byte NetworkNumber { get; set; }

        /// <summary>
        /// Określa czas oczekiwania programu na odpowiedź z prztwornika.
        /// </summary>
        public uint ResponseTimeout { get; set; }

        /// <summary>
        /// Określa czas pomiędzy próbami komunikacji programu z urządzeniem. (Tylko dla Internetu)
        /// </summary>
        public uint SendingInterval { get; set; }

        public bool UsbModule { get; set; }

        /// <summary>
        /// Określa czy PC będzie sprawdzało poprawność danych wysłanych przez urządzenie. (Tylko dla COM'a)
        /// </summary>
        public bool DataVerification { get; set; }

        /// <summary>
        /// Uses the System.IO.Ports parity type; like TransmissionType, UsbModule and
        /// DataVerification, it has no validation rule.
        /// </summary>
        public Parity Parity { get; set; }

        #endregion Properties

        /// <summary>
        /// Returns the error text for the named property. It returns null when the value passes or
        /// when the name is not one of the validated ones, so TransmissionType, UsbModule,
        /// DataVerification and Parity never report errors.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return GetErrorMessage(propertyName);
            }
        }

        /// <summary>
        /// Reads from Settings.Default, so a new instance shows whatever was last saved, not values
        /// edited on another instance that was never saved.
        /// </summary>
        public CommunicationSettings()
        {
            TransmissionType = Settings.Default.TransmissionType;
            SerialPort = Settings.Default.SerialPort;
            UartSpeed = Settings.Default.UartSpeed;
            IpAddress = Settings.Default.IpAddress;
            InternetPort = Settings.Default.InternetPort;
            NetworkNumber = Settings.Default.NetworkNumber;
            ResponseTimeout = Settings.Default.ResponseTimeout;
            SendingInterval = Settings.Default.SendingInterval;
            UsbModule = Settings.Default.UsbModule;
            DataVerification = Settings.Default.DataVerification;
            Parity = Settings.Default.Parity;
        }

        /// <summary>
        /// Copies all eleven properties back into Settings.Default and then calls Save, which
        /// persists them. Without the final Save the values stay in memory only for the current
        /// run.
        /// </summary>
        public void SaveSetings()
        {
            Settings.Default.TransmissionType = TransmissionType;
            Settings.Default.SerialPort = SerialPort;
            Settings.Default.UartSpeed = UartSpeed;
            Settings.Default.IpAddress = IpAddress;
            Settings.Default.InternetPort = InternetPort;
            Settings.Default.NetworkNumber = NetworkNumber;
            Settings.Default.ResponseTimeout = ResponseTimeout;
            Settings.Default.SendingInterval = SendingInterval;
            Settings.Default.UsbModule = UsbModule;
            Settings.Default.DataVerification = DataVerification;
            Settings.Default.Parity = Parity;
            Settings.Default.Save();
        }

        /// <summary>
        /// These names are plain strings, while GetErrorMessage uses nameof cases. They must match
        /// the property names exactly, because an unknown name yields null and would silently count
        /// as valid.
        /// </summary>
        private readonly string[] ValidatedProperties = { "SerialPort", "UartSpeed", "IpAddress", "InternetPort", "NetworkNumber", "ResponseTimeout", "SendingInterval" };

        /// <summary>
        /// True only when every name in ValidatedProperties passes, and it stops at the first
        /// failure. TransmissionType is not consulted, so the serial fields and the network fields
        /// must all be valid together.
        /// </summary>
        public bool IsValid
        {
            get
            {
                foreach (string property in ValidatedProperties)
                    if (GetErrorMessage(property) != null)
                        return false;
                return true;
            }
        }

        /// <summary>
        /// The messages differ in form: Polish text for the IP address, "Error!" or "Error" for the
        /// port, and the property's own name for all the rest.
        /// </summary>
        private string GetErrorMessage(string propertyName)
        {
            string result = null;

            switch (propertyName)
            {
                case nameof(IpAddress):
                    result = ValidateIp_v4_Adress();
                    break;

                case nameof(InternetPort):
                    result = InternetPortValidation();
                    break;

                case nameof(SerialPort):
                    result = SerialPortValidation();
                    break;

                case nameof(UartSpeed):
                    result = UartValidtion();
                    break;

                case nameof(NetworkNumber):
                    result = NetworkNumberValidation();
                    break;

                case nameof(ResponseTimeout):
                    result = ResponseTimeoutValidtion();
                    break;

                case nameof(SendingInterval):
                    result = SendingIntervalValidation();
                    break;
            }
            return result;
        }

        private string ValidateIp_v4_Adress()
        {
            if (string.IsNullOrEmpty(IpAddress))
                return "Ip Address nie moze byc pust!";

            string[] splitValues = IpAddress.Split('.');
            if (splitValues.Length != 4)
                return "zły format!";

            byte tempForParsing;
            if (!splitValues.All(r => byte.TryParse(r, out tempForParsing)))
                return "Nieprawidłowa woarość!";

            return null;
        }

        /// <summary>
        /// Only requires a non-empty name; whether such a port exists is not checked here.
        /// </summary>
        private string SerialPortValidation()
        {
            if (string.IsNullOrEmpty(SerialPort))
                return nameof(SerialPort);
            return null;
        }

        /// <summary>
        /// Rejects a speed of zero; any other value passes.
        /// </summary>
        private string UartValidtion()
        {
            if (UartSpeed <= 0)
                return nameof(UartSpeed);
            if (!uint.TryParse(UartSpeed.ToString(), out uint tempForParsing))
                return nameof(UartSpeed);
            return null;
        }

        /// <summary>
        /// Rejects port 0; any value from 1 to 65535 passes.
        /// </summary>
        private string InternetPortValidation()
        {
            if (InternetPort <= 0)
                return "Error!";
            if (!ushort.TryParse(InternetPort.ToString(), out ushort tempForParsing))
                return "Error";
            return null;
        }

        /// <summary>
        /// The network number must lie between 1 and 250. A value of 0, or 251 to 255, is rejected
        /// and the property name is returned as the message.
        /// </summary>
        private string NetworkNumberValidation()
        {
            if (NetworkNumber <= 0 || NetworkNumber > 250)
                return nameof(NetworkNumber);
            if (!byte.TryParse(NetworkNumber.ToString(), out byte tempForParsing))
                return nameof(NetworkNumber);
            return null;
        }

        /// <summary>
        /// Rejects a timeout of zero; any positive value passes.
        /// </summary>
        private string ResponseTimeoutValidtion()
        {
            if (ResponseTimeout <= 0)
                return nameof(ResponseTimeout);
            if (!uint.TryParse(ResponseTimeout.ToString(), out uint tempForParsing))
                return nameof(ResponseTimeout);
            return null;
        }

        /// <summary>
        /// Rejects an interval of zero; any positive value passes.
        /// </summary>
        private string SendingIntervalValidation()
        {
            if (SendingInterval <= 0)
                return nameof(SendingInterval);
            if (!uint.TryParse(SendingInterval.ToString(), out uint tempForParsing))
                return nameof(SendingInterval);
            return null;
        }
    }
}
