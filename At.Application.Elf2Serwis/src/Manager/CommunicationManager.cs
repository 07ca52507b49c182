/*
 * Holds the program's communication settings behind one shared instance, Current, which wraps a
 * CommunicationSettings object. Each property setter writes the new value into that object and
 * then calls SaveSetings, so every single change is saved at once. Changes to transmission type,
 * network number and serial port also raise events, and these fire before the save, so subscribers
 * already see the new value in memory. Network number and UART speed read back fixed values unless
 * the transmission type is SerialPort.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO.Ports;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Manager.Interfaces;
using Elf2Serwis.Models;

namespace At.Application.Elf2Serwis.Manager
{
    public class CommunicationManager : ISideBarSettings, ISettings, IToolBarSettings
    {
        #region Fields
        /// <summary>
        /// This is the only store of the values. The properties here only forward to it, adding
        /// saving, trace logging and events.
        /// </summary>
        private CommunicationSettings _communicationSettings;
        #endregion

        #region Event AD
        public delegate void TransmisionTypeEventHandler(TransmissionTypes type);
        public delegate void NetworkNumberEventHandler(byte networkNumber);
        public delegate void SerialPortEventHandler(string SerialPort);
        public event TransmisionTypeEventHandler TransmisionTypeChanged;
        public event NetworkNumberEventHandler NetworkNumberChanged;
        public event SerialPortEventHandler SerialPortChanged;
        #endregion


        /// <summary>
        /// SerialPortChanged is raised before saving. If a handler throws, the save is skipped, but
        /// the new value stays in memory.
        /// </summary>
        public string SerialPort { get => _communicationSettings.SerialPort;
            set
            {
                _communicationSettings.SerialPort = value;
                OnSerialPortChanged(value);
                SaveCommunicationSettings();
            }
        }
        public string IpAddress { get => _communicationSettings.IpAddress;
            set {

                _communicationSettings.IpAddress = value;
                SaveCommunicationSettings();
            }
        }
        public ushort InternetPort { get => _communicationSettings.InternetPort;
                    set
                    {
                        _communicationSettings.InternetPort = value;
                        SaveCommunicationSettings();
                    }
            }

  

        [Range(1, 255)]
        public byte NetworkNumber {
            get {
                // Only a serial link uses the stored number. For any other transmission type the
                // getter gives 254, whatever was stored.
                if (TransmissionType == TransmissionTypes.SerialPort)  return _communicationSettings.NetworkNumber ;
                return  254;

            }
            set {
                // The check is against the stored value, not the getter's result. An unchanged
                // number raises no event and triggers no save.
                if(value == _communicationSettings.NetworkNumber) return;
                _communicationSettings.NetworkNumber = value;
                OnNetworkNumberChanged(value);
                SaveCommunicationSettings();

                
            }

        }
        public uint UartSpeed { get {
                // As with NetworkNumber, the stored speed is used only for SerialPort and other
                // types read as 9600. The setter still stores and saves whatever it is given.
                if (TransmissionType == TransmissionTypes.SerialPort) return _communicationSettings.UartSpeed;
                return  9600;

            }
            set
            {
                _communicationSettings.UartSpeed = value;
                SaveCommunicationSettings();
            }

           
        
        }
        public bool DataVerification => _communicationSettings.DataVerification;
        /// <summary>
        /// Lookups by property name are passed to the settings object's own indexer.
        /// </summary>
        public string this[string propertyName] => _communicationSettings[propertyName];
        
        public uint ResponseTimeout { get => _communicationSettings.ResponseTimeout; 
            set {
                _communicationSettings.ResponseTimeout = value;
                // The trace is logged after the assignment, so it already shows the new timeout.
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices", $"|TransmissionType {TransmissionType} |SendingInterval {SendingInterval} |ResponseTimeout {ResponseTimeout}|");
                SaveCommunicationSettings();
            } 
        
        }
        public  uint SendingInterval { get => _communicationSettings.SendingInterval;
            set { 
                _communicationSettings.SendingInterval = value;
                // The same trace line as in ResponseTimeout, logged after the assignment so the
                // new interval appears.
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices", $"|TransmissionType {TransmissionType} |SendingInterval {SendingInterval} |ResponseTimeout {ResponseTimeout}|");
                SaveCommunicationSettings();
            }

        }
        public TransmissionTypes TransmissionType { get => _communicationSettings.TransmissionType; 
            set {


                _communicationSettings.TransmissionType = value;
                OnTransmisionTypeChanged(value);
                SaveCommunicationSettings();
            }
        }
        public Parity Parity { get => _communicationSettings.Parity;
            set
            {
                _communicationSettings.Parity = value;
                SaveCommunicationSettings();
            }

           
        }

        /// <summary>
        /// The instance is created on the first read of Current and reused afterwards.
        /// </summary>
        public static CommunicationManager Current => _current ?? (_current = new CommunicationManager());
        private static CommunicationManager _current;

        #region Constructors
        private CommunicationManager()
        {
            _communicationSettings = new CommunicationSettings();
            // Traces the starting transmission type, interval and timeout as read from the freshly
            // created settings object.
            LogManager.Current.OnTraceLogSend("Elf2SerwisServices", $"|TransmissionType {TransmissionType} |SendingInterval {SendingInterval} |ResponseTimeout {ResponseTimeout}");
        }
        #endregion

        #region private methods
        private void SaveCommunicationSettings()
        {
            _communicationSettings.SaveSetings();
        }

        private void OnTransmisionTypeChanged(TransmissionTypes value)
        {
            // The trace reads through the properties, so it shows the type the setter has just
            // stored. It is logged before subscribers run.
            LogManager.Current.OnTraceLogSend("Elf2SerwisServices", $"|TransmissionType {TransmissionType} |SendingInterval {SendingInterval} |ResponseTimeout {ResponseTimeout}|");
            TransmisionTypeChanged?.Invoke(value);
        }

        private void OnNetworkNumberChanged(byte networkNumber)
        {
            NetworkNumberChanged?.Invoke(networkNumber);
        }
        private void OnSerialPortChanged(string serialPort)
        {
            SerialPortChanged?.Invoke(serialPort);
        }
        #endregion


    }
}
