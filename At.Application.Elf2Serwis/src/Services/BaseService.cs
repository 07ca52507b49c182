/*
 * Provides the shared read and write flow for device services that talk to an ElfController. A
 * public ReadDevice or WriteDevice call takes a trace number from a static counter, pushes it onto
 * a static stack under a lock, and queues work on the thread pool. That work configures the
 * controller from the current user and communication settings, then calls the subclass's
 * OnReadDevice or OnWriteDevice. The subclass subscribes to a controller event. When the reply
 * arrives it calls OnReadParameter or OnWriteParameter, which pops the stack, logs the end and
 * raises ReadParameter or WriteParameter. Exceptions on the worker thread become an alert dialog
 * and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows;

using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Model;

using Elf2.Core;
using Elf2.Core.EventArgs;

using Elf2Serwis.Models;

namespace At.Application.Elf2Serwis.Services
{
    public abstract class BaseService : IDisposable
    {
        /// <summary>
        /// Delegat obsługi zdarzenia odczytu
        /// </summary>
        /// <param name="responseEventArgs">Argumenty z odpowiedzi z odczytanymi parametrami</param>
        public delegate void ReadParameterEventHandler(ResponseEventArgs responseEventArgs);

        /// <summary>
        /// Set to the runtime type name in the constructor, so trace lines name the concrete
        /// subclass, e.g. "MetrologicService", rather than BaseService.
        /// </summary>
        protected string _serviceName;

        /// <summary>
        /// Licznik midzy modelami i usługami
        /// </summary>
        protected static int _traceOrder = 0;

        /// <summary>
        /// Stos z kolejnością wysyłanych / dostarczanych wiadomości
        /// </summary>
        protected static Stack<int> _traceOrders = new Stack<int>();

        /// <summary>
        /// Blokada dostępu do licznika i stosu kolejności
        /// </summary>
        protected static readonly object _traceLock = new object();

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler elf2</param>
        protected BaseService(ElfController elfController)
        {
            ElfController = elfController;
            _serviceName = GetType().Name;
        }

        /// <summary>
        /// Zdarzenie odczytu parametru
        /// </summary>
        public event ReadParameterEventHandler ReadParameter;

        /// <summary>
        /// Odczyt urządzenia
        /// </summary>
        public void ReadDevice()
        {
            lock (_traceLock)
            {
                // The counter and stack are static, so every service instance and subclass shares
                // them and each RUN gets a number unique across all services.
                _traceOrder++;
                // Thrown inside the lock on the caller's thread, before any work is queued, if the
                // new number is already on the stack.
                if (_traceOrders.Contains(_traceOrder)) throw new Exception("_traceOrders.Contains(_traceOrder)");

                _traceOrders.Push(_traceOrder);
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices", string.Format("{0} RUN {1}", _traceOrder, _serviceName));
            }
            // ReadDevice returns at once; the outcome arrives only through the ReadParameter
            // event, on the thread that delivered the controller reply.
            ThreadPool.QueueUserWorkItem(s =>
            {
                try
                {
                    // When configuration fails, the pushed trace number stays on the stack and no
                    // ReadParameter event is raised.
                    if (!ConfigController()) return;
                    OnReadDevice();
                }
                catch (Exception exception)
                {
                    // Any exception from configuring or sending is shown as a dialog with a
                    // localized title; the caller gets no event.
                    DialogManager.Current.OnShowAlert(exception.Message, LanguageManager.Current.GetString("Exception_ErrorTitle", false));
                }
            });
        }

        /// <summary>
        /// Odczyt parametrów
        /// </summary>
        protected abstract void OnReadDevice();

        /// <summary>
        /// Dipose - usunięcie subskrypcji
        /// </summary>
        public virtual void Dispose()
        {
            // Only the reference is cleared; subclasses that hold event subscriptions remove them
            // before calling this.
            ElfController = null;
        }

        /// <summary>
        /// Czas oczekiwania na odpowiedź
        /// </summary>
        public virtual uint Timeout => CommunicationManager.Current.ResponseTimeout;

        /// <summary>
        ///     Kontroler ELF2
        /// </summary>
        protected ElfController ElfController { get; private set; }

        /// <summary>
        /// Konfiguracja kontrolera
        /// </summary>
        protected bool ConfigController()
        {
            LoginUser user = UserManager.Current.User;
            // Pending controller operations are cancelled and a 100 ms pause follows before the
            // connection settings are overwritten.
            ElfController.CancelAll();
            Thread.Sleep(100);
            // The user's UserId parsed as uint, e.g. "42" gives 42; no user or a non-numeric id
            // gives 0.
            ElfController.ClientId = user != null && uint.TryParse(user.UserId, out uint userId) ? userId : 0;
            ElfController.NetworkNumber = CommunicationManager.Current.NetworkNumber;
            ElfController.IsUsbModule = false;
            // Internet transmission gets an IP endpoint; every other transmission type uses the
            // serial port name and baud rate.
            if (CommunicationManager.Current.TransmissionType == TransmissionTypes.Internet)
            {
                try
                {
                    // A malformed address (FormatException) or a port outside 0..65535
                    // (ArgumentOutOfRangeException) is caught below and turned into an alert and a
                    // false result, so the operation is skipped.
                    ElfController.Address = new IPEndPoint(
                        IPAddress.Parse(CommunicationManager.Current.IpAddress),
                        (int)CommunicationManager.Current.InternetPort);
                }
                catch (Exception exception)
                {
                    DialogManager.Current.OnShowAlert(exception.Message, LanguageManager.Current.GetString("Exception_ErrorTitle", false));
                    return false;
                }
            }
            else
            {
                ElfController.SerialPortName = CommunicationManager.Current.SerialPort;
                ElfController.BaudRate = (int)CommunicationManager.Current.UartSpeed;
            }

            return true;
        }

        /// <summary>
        /// Procedura obsługująca odczyt parametru
        /// </summary>
        /// <param name="responseEventArgs">Odpowiedz z odczytanymi parametrami</param>
        protected virtual void OnReadParameter(ResponseEventArgs responseEventArgs)
        {
            lock (_traceLock)
            {
                // Pops the most recent number, or 0 on an empty stack; with two operations
                // pending, the first reply pops the second one's number.
                int currentOrder = _traceOrders.Any() ? _traceOrders.Pop() : 0;
                // Started 5 then 6: the first reply pops 6, which equals the counter, giving "_";
                // the next pops 5, not equal to 6, giving "EXEPTION 6".
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices", string.Format("{0} END {1}  {2}", _traceOrder, _serviceName, currentOrder != _traceOrder ? string.Format("EXEPTION {0}", _traceOrder) : "_"));
            }
            // Raised after the lock is released.
            ReadParameter?.Invoke(responseEventArgs);
        }
    }

    /// <summary>
    /// Adds the write path: T is the model given to WriteDevice, and TT is the reply type passed to
    /// WriteParameter handlers along with the sender.
    /// </summary>
    public abstract class BaseService<T, TT> : BaseService
        where T : ParameterCloneable
    {
        /// <summary>
        /// Delegat obsługi zdarzenia zapisu
        /// </summary>
        /// <param name="responseEventArgs">Argumenty z odpowiedzi z odczytanymi parametrami</param>
        public delegate void WriteParameterEventHandler(BaseService<T, TT> sender, TT responseEventArgs);

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler elf2</param>
        public BaseService(ElfController elfController)
            : base(elfController) { }

        /// <summary>
        /// Zdarzenie zapisu parametru
        /// </summary>
        public event WriteParameterEventHandler WriteParameter;

        /// <summary>
        /// Wykonanie zapisu
        /// </summary>
        /// <param name="model">Model z zapisywanymi parametrami</param>
        public void WriteDevice(T model)
        {
            // Uses the same static counter and stack as ReadDevice, so read and write numbers
            // interleave; the log line carries a "WriteDevice" prefix.
            lock (_traceLock)
            {
                _traceOrder++;
                if (_traceOrders.Contains(_traceOrder)) throw new Exception("_traceOrders.Contains(_traceOrder)");

                _traceOrders.Push(_traceOrder);
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices", string.Format("WriteDevice {0} RUN {1}", _traceOrder, _serviceName));
            }
            ThreadPool.QueueUserWorkItem(s =>
            {
                try
                {
                    if (!ConfigController()) return;
                    // The model is captured by the queued lambda and used later on the pool
                    // thread.
                    OnWriteDevice(model);
                }
                catch (Exception exception)
                {
                    DialogManager.Current.OnShowAlert(exception.Message, LanguageManager.Current.GetString("Exception_ErrorTitle", false));
                }
            });
        }

        /// <summary>
        /// Procedura obsugująca zapis parametru
        /// </summary>
        /// <param name="model">Model z zapisywanymi parametrami</param>
        protected abstract void OnWriteDevice(T model);

        /// <summary>
        /// Procedura obsługująca zapis parametru
        /// </summary>
        /// <param name="responseEventArgs">Odpowiedz z odczytanymi parametrami</param>
        public virtual void OnWriteParameter(TT responseEventArgs)
        {
            lock (_traceLock)
            {
                // Pops the same stack as reads, so with a read and a write both pending either
                // reply may pop the other's number.
                int currentOrder = _traceOrders.Any() ? _traceOrders.Pop() : 0;
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices", string.Format("WriteDevice {0} END {1}  {2}", _traceOrder, _serviceName, currentOrder != _traceOrder ? string.Format("EXEPTION {0}", _traceOrder) : "_"));
            }
            WriteParameter?.Invoke(this, responseEventArgs);
        }
    }
}
