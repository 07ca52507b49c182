/*
 * Reads or writes a device's network number or customer number, chosen by the model's runtime
 * type, and blocks the caller until the controller's reply event arrives or the response timeout
 * passes. ReadDevice and WriteDevice store the model in _currentModel; the private read and write
 * methods attach a one-shot handler, connect if needed, send the request and then poll _isDone.
 * The reply handlers copy the returned number into the stored model on success and set _isDone
 * under _lockObj, which the polling loops also take. A request the controller refuses, or a reply
 * that doesn't set the flag in time, throws a localized exception.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;

using Elf2.Core;
using Elf2.Core.EventArgs;

using System;
using System.Threading;

namespace At.Application.Elf2Serwis.Services
{
    public class SerialNumberService : BaseService
    {
        /// <summary>
        /// Model of the request in flight; the reply handlers write the returned number back into
        /// it, so it must be set before the request is sent.
        /// </summary>
        private SideSerialNumberModelBase _currentModel;

        /// <summary>
        /// Reset to false before each request and set true by a successful reply handler; the wait
        /// loops read it under _lockObj.
        /// </summary>
        private bool _isDone;
        private readonly object _lockObj = new object();

        public SerialNumberService(ElfController elfController) : base(elfController)
        {
        }

        public void ReadDevice(SideSerialNumberModelBase model)
        {
            ConfigController();
            this._currentModel = model;

            // A model that is neither type sends nothing and returns at once.
            if (model is SideNetworkNumberModel)
                ReadNetworkNumber();

            if (model is SideCustomerkNumberModel)
                ReadCustomerNumber();
        }

        public void WriteDevice(SideSerialNumberModelBase model)
        {
            ConfigController();
            this._currentModel = model;

            if (this._currentModel is SideNetworkNumberModel)
                WriteNetworkNumber();

            if (this._currentModel is SideCustomerkNumberModel)
                WriteCustomerNumber();
        }

        protected override void OnReadDevice()
        {


        }

        private void ReadCustomerNumber()
        {
            _isDone = false;
            ElfController.ClientNumberReadOrWritten -= ElfController_ClientNumberReadOrWritten;
            ElfController.ClientNumberReadOrWritten += ElfController_ClientNumberReadOrWritten;


            if (!ElfController.IsConnected)
                ElfController.Connect();

            if (ElfController.ReadClientNumber(_currentModel.SerialNumber))
            {
                WateForReplay();
                return;
            }

            throw new Exception(LanguageManager.Current.GetString("Exception_Read"));
        }

        private void ReadNetworkNumber()
        {
            this._isDone = false;
            ElfController.NetworkNumberReadOrWritten -= ElfController_NetworkNumberReadOrWritten;
            ElfController.NetworkNumberReadOrWritten += ElfController_NetworkNumberReadOrWritten;

            if (!ElfController.IsConnected)
                ElfController.Connect();

            if (ElfController.ReadNetworkNumber(_currentModel.SerialNumber))
            {
                WateForReplay();
                return;
            }

            throw new Exception(LanguageManager.Current.GetString("Exception_Read"));
        }

        /// <summary>
        /// Polls every SendingInterval milliseconds until _isDone is set; for example, with a 3000
        /// ms timeout and a 100 ms interval it checks about thirty times before throwing the read
        /// error.
        /// </summary>
        private void WateForReplay()
        {

            var startTime = DateTime.Now;
            var delay = CommunicationManager.Current.ResponseTimeout;
            while (true)
            {
                lock (_lockObj)
                {
                    if (_isDone)
                        break;
                }

                if (DateTime.Now.Subtract(startTime).TotalMilliseconds > delay)
                    throw new Exception(LanguageManager.Current.GetString("Exception_Read"));


                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
            }
        }

        /// <summary>
        /// Same polling as the read wait, but checks the timeout before the flag and throws the
        /// write error message.
        /// </summary>
        private void WateForWriteReplay()
        {
            var startTime = DateTime.Now;
            var delay = CommunicationManager.Current.ResponseTimeout;
            while (true)
            {

                if (DateTime.Now.Subtract(startTime).TotalMilliseconds > delay)
                    throw new Exception(LanguageManager.Current.GetString("Exception_Write"));

                lock (_lockObj)
                {
                    if (_isDone)
                        break;
                }
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
            }
        }

        private void WriteCustomerNumber()
        {
            _isDone = false;

            ElfController.ClientNumberReadOrWritten -= ElfController_ClientNumberReadOrWritten;
            ElfController.ClientNumberReadOrWritten += ElfController_ClientNumberReadOrWritten;


            if (!ElfController.IsConnected)
                ElfController.Connect();

            // The cast holds because WriteDevice routes only SideCustomerkNumberModel here.
            if (ElfController.WriteClientNumber(_currentModel.SerialNumber, ((SideCustomerkNumberModel)_currentModel).CustomerNumber))
            {
                WateForWriteReplay();
                return;
            }

            throw new Exception(LanguageManager.Current.GetString("Exception_Write"));
        }

        private void WriteNetworkNumber()
        {
            this._isDone = false;
            ElfController.NetworkNumberReadOrWritten -= ElfController_NetworkNumberReadOrWritten;
            ElfController.NetworkNumberReadOrWritten += ElfController_NetworkNumberReadOrWritten;
            if (!ElfController.IsConnected)
                ElfController.Connect();

            if (ElfController.WriteNetworkNumber(_currentModel.SerialNumber, ((SideNetworkNumberModel)_currentModel).NetworkNumber))
            {
                WateForWriteReplay();
                return;
            }

            throw new Exception(LanguageManager.Current.GetString("Exception_Write"));
        }

        private void ElfController_NetworkNumberReadOrWritten(object sender, NetworkNumberReadOrWrittenEventArgs e)
        {
            // Unsupported is treated like success, so the number from that reply is stored and the
            // wait ends; any other error leaves _isDone false until the timeout.
            if (e.ErrorCode == AT.Protocols.Pt012018.ErrorCodes.NoError || e.ErrorCode == AT.Protocols.Pt012018.ErrorCodes.Unsupported)
            {
                if (_currentModel is SideNetworkNumberModel)
                    ((SideNetworkNumberModel)_currentModel).NetworkNumber = e.NetworkNumber;

                lock (_lockObj)
                {
                    _isDone = true;
                }
            }
            // The handler detaches itself whatever the error code, so a failed reply is not
            // retried and the wait runs out.
            ElfController.NetworkNumberReadOrWritten -= ElfController_NetworkNumberReadOrWritten;
        }

        private void ElfController_ClientNumberReadOrWritten(object sender, ClientNumberReadOrWrittenEventArgs e)
        {
            // Only NoError ends the customer-number wait, unlike the network-number handler, which
            // also accepts Unsupported.
            if (e.ErrorCode == AT.Protocols.Pt012018.ErrorCodes.NoError)
            {
                if (_currentModel is SideCustomerkNumberModel)
                    ((SideCustomerkNumberModel)_currentModel).CustomerNumber = e.ClientNumber;

                lock (_lockObj)
                {
                    this._isDone = true;
                }
            }
            ElfController.ClientNumberReadOrWritten -= ElfController_ClientNumberReadOrWritten;
        }


    }
}
