/*
 * Runs one serial operation on a device through an ElfController: changing a customer number, a
 * network number, or four begin-state volume registers. WriteData marks the item in progress,
 * picks the operation by its type and parses the item's text fields. RunService then sends each
 * request and blocks the calling thread until the response callback signals or the response
 * timeout passes. The current item, the completion flag, the last error code and the wait event
 * are fields shared by every request. CheckResult marks success and detaches the callback, while
 * ConfigControler sets the controller's client id and Internet address and connects it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model.Enums;
using At.Application.Elf2Serwis.Panel.SerialOperations.Views;
using Elf2.Core;
using Elf2.Core.EventArgs;
using AT.Protocols.Pt012018.Enums;

namespace At.Application.Elf2Serwis.Services
{
    public class SerialOperationsService
    {
        private readonly ElfController _controler;
        private CommunicationManager _manager;

        private SerialOperationItemBaseViewModel _curentItem;
        private int _volumesToWrite;
        AutoResetEvent AutoResetEvent;
        private bool _isCompleted;
        private AT.Protocols.Pt012018.ErrorCodes? _lastErrorCodes;

        public SerialOperationsService(CommunicationManager manager)
        {
            _controler = new ElfController();
            _manager = manager;
        }

        private bool ChangeBeginState(EntryImpulsChangeItemViewModel itemViewModel)
        {
            // Both the controller and CommunicationManager.Current take the new network number
            // before any volume is written; byte.Parse throws for values above 255, out of
            // WriteData.
            var newNetworkNumber = byte.Parse(itemViewModel.NetworkNumber);
            _controler.NetworkNumber = newNetworkNumber;
            CommunicationManager.Current.NetworkNumber = newNetworkNumber;
            // The entries parse by the current culture with NumberStyles.Any, so that culture's
            // decimal and group separators are expected; a parse failure throws before anything is
            // written.
            var one = decimal.Parse(itemViewModel.EntryOne, NumberStyles.Any, CultureInfo.CurrentCulture);
            var two = decimal.Parse(itemViewModel.EntryTwo, NumberStyles.Any, CultureInfo.CurrentCulture);
            var three = decimal.Parse(itemViewModel.EntryThree, NumberStyles.Any, CultureInfo.CurrentCulture);
            var four = decimal.Parse(itemViewModel.EntryFour, NumberStyles.Any, CultureInfo.CurrentCulture);

            // Starting value for VolumeWriter, which adds one before each write, so the registers
            // written are 129 to 132.
            _volumesToWrite = 128;

            return VolumeWriter(one, two, three, four);
        }

        private bool ChangeNetworkNumber(NetworkChangeItemViewModel itemViewModel)
        {
            var networkNumber = uint.Parse(itemViewModel.SerialNumber);
            var newNetworkNumber = byte.Parse(itemViewModel.NetworkNumber);
            return WriteNetworkNumber(networkNumber, newNetworkNumber);
        }

        private bool ChangeCustomerNumber(CustomerChangeItemViewModel itemViewModel)
        {
            var networkNumber = uint.Parse(itemViewModel.SerialNumber);
            var newClientNumber = uint.Parse(itemViewModel.CustomerNumber);
            return WriteClientNumber(networkNumber, newClientNumber);
        }

        /// <summary>
        /// Writes one register per recursive call. Trace: the counter goes 129, 130, 131, 132,
        /// writing values[0] to values[3]; the fifth call raises it to 133, passes 132 and returns
        /// true. The first failed write returns false and stops the chain. The handler is removed
        /// before each step and added again only when a write follows.
        /// </summary>
        private bool VolumeWriter(params decimal[] values)
        {
            if (values.Count() < 4)
                return false;

            var result = false;

            _controler.VolumeValueWritten -= _volumeValueWrittenCallback;
            _volumesToWrite++;
            if (_volumesToWrite > 132)
                return true;

            _controler.VolumeValueWritten += _volumeValueWrittenCallback;
            Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
            // The decimal-to-uint cast drops any fraction, e.g. 12.7 is written as 12; this step
            // also waits SendingInterval on top of RunService's own wait.
            if (RunService(new Func<VolumeRegisters, uint, bool>(_controler.WriteVolume), (VolumeRegisters)_volumesToWrite, (uint)values[_volumesToWrite - 129]))
                result = VolumeWriter(values);

            return result;
        }

        private void SetBatSettingsError()
        {
            _curentItem.Status = SerialOperationStatus.Fail;
            _curentItem.ErrorList = LanguageManager.Current.GetString("Error__BadTransmisionSetings");
        }

        private void SetTimeOutError()
        {
            _curentItem.Status = SerialOperationStatus.Fail;
            // A stored code means the device did answer, with an error, so its localized text is
            // shown instead of the timeout message.
            if(_lastErrorCodes.HasValue)
                _curentItem.ErrorList = LanguageManager.String(_lastErrorCodes.Value);
            else
                _curentItem.ErrorList = LanguageManager.Current.GetString("Error__Timeout");
        }
        
        /// <summary>
        /// Shared by all three controller events. Only NoError counts as success, but every
        /// response records its code and releases RunService's wait.
        /// </summary>
        private void _volumeValueWrittenCallback(object sender, ResponseEventArgs e)
        {
            if (e.ErrorCode == AT.Protocols.Pt012018.ErrorCodes.NoError)
                _isCompleted = true;

            _lastErrorCodes = e.ErrorCode;
            AutoResetEvent.Set();
        }

        private bool WriteClientNumber(uint serialNumber, uint clientNumber)
        {
            _controler.ClientNumberReadOrWritten -= _volumeValueWrittenCallback;
            _controler.ClientNumberReadOrWritten += _volumeValueWrittenCallback;

            return RunService(new Func<uint, uint, bool>(_controler.WriteClientNumber), serialNumber, clientNumber);
        }

        private bool WriteNetworkNumber(uint serialNumber, byte newNetworkNumber)
        {
            _controler.NetworkNumberReadOrWritten -= _volumeValueWrittenCallback;
            _controler.NetworkNumberReadOrWritten += _volumeValueWrittenCallback;

            return RunService(new Func<uint, byte, bool>(_controler.WriteNetworkNumber), serialNumber, newNetworkNumber);
        }

        /// <summary>
        /// Failures have already set Fail inside RunService, so only success is recorded here; the
        /// handler is detached from every event whichever operation ran.
        /// </summary>
        private void CheckResult(bool result)
        {
            if (result)
                _curentItem.Status = SerialOperationStatus.Done;

            _controler.NetworkNumberReadOrWritten -= _volumeValueWrittenCallback;
            _controler.ClientNumberReadOrWritten -= _volumeValueWrittenCallback;
            _controler.VolumeValueWritten -= _volumeValueWrittenCallback;
        }

        /// <summary>
        /// Flags are cleared and the event reset before sending, so a result or signal left by an
        /// earlier request is dropped.
        /// </summary>
        private bool RunService(Delegate @delegate, params object[] args)
        {
            bool result = false;
            _isCompleted = false;
            _lastErrorCodes = null;

            if (AutoResetEvent == null)
                AutoResetEvent = new AutoResetEvent(false);
            AutoResetEvent.Reset();
            try
            {
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                // A false return means the request was not sent and is reported as bad settings;
                // exceptions arrive wrapped by DynamicInvoke, which is why the inner message is
                // preferred.
                if ((bool)@delegate.DynamicInvoke(args))
                {
                    // WaitOne's result is not used: _isCompleted alone decides, so an error
                    // response and a timeout both go to SetTimeOutError.
                    AutoResetEvent.WaitOne((int)CommunicationManager.Current.ResponseTimeout);
                    if (_isCompleted)
                        result = true;
                    else
                        SetTimeOutError();
                }
                else
                    SetBatSettingsError();
            }
            catch (Exception ex)
            {
                result = false;
                _curentItem.Status = SerialOperationStatus.Fail;
                _curentItem.ErrorList = (ex.InnerException ?? ex).Message;
            }

            return result;
        }

        public void WriteData(SerialOperationItemBaseViewModel item)
        {
            _curentItem = item;
            if (_curentItem.Status == SerialOperationStatus.Progress)
                throw new Exception("CurentItem in Progres");

            _curentItem.ClearErrors();
            _curentItem.Status = SerialOperationStatus.Progress;
            bool result;
            switch (item.OperationType)
            {
                case SerialOperationType.ChangeCustomerNumber:
                    result = ChangeCustomerNumber(item as CustomerChangeItemViewModel);
                    break;
                case SerialOperationType.ChangeNetworkAddress:
                    result = ChangeNetworkNumber(item as NetworkChangeItemViewModel);
                    break;
                case SerialOperationType.ChangeBeginState:
                    result = ChangeBeginState(item as EntryImpulsChangeItemViewModel);
                    break;
                default:
                    throw new ArgumentException("item");
            }

            CheckResult(result);
        }


        public void ConfigControler()
        {
            if (_manager.TransmissionType != global::Elf2Serwis.Models.TransmissionTypes.Internet)
                throw new ArgumentException("Typ transmisji musi być ustawiony na Internet [Transmission Type only Internet set] ");

            var user = UserManager.Current.User;
            uint userId;

            // ClientId is the signed-in user's UserId parsed as uint, or 0 when no user is signed
            // in or the id is not a number.
            _controler.ClientId = user != null && uint.TryParse(user.UserId, out userId) ? userId : 0;
            _controler.IsUsbModule = false;
            try
            {
                _controler.Address = new IPEndPoint(IPAddress.Parse(CommunicationManager.Current.IpAddress), (int)CommunicationManager.Current.InternetPort);
                if (!_controler.IsConnected)
                    _controler.Connect();
            }
            catch (Exception ex)
            {
                // Any failure while parsing the address or connecting is replaced by this
                // localized message; the original exception is dropped.
                throw new ArgumentException(LanguageManager.String("NoIpAddressSet"));
            }
            
        }
    }
}
