/*
 * Tracks which objects have reported themselves busy and derives a busy flag and a display message
 * for binding. Reports go through the static IsBusyChanged methods, which raise a static event
 * that every instance subscribes to in its constructor, so one call updates every aggregator. Each
 * instance keeps its own map from sender to message. A busy report adds or replaces that sender's
 * entry, and a not-busy report removes it, or removes everything for a null sender. Each change
 * then raises notifications for IsBusy, Message and LastSender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using At.Application.Model.Interfaces;

namespace At.Application.Model.Controls
{
    public class BusyAgregator : DependencyObject, INotifyPropertyChanged
    {
        public static readonly DependencyProperty DefaultMessageProperty = DependencyProperty.Register(
            "DefaultMessage",
            typeof (string),
            typeof (BusyAgregator),
            new PropertyMetadata("PleaseWait"));

        /// <summary>
        /// Keyed by the reporting object, so a sender appears at most once; IsBusy is simply
        /// whether any entry remains.
        /// </summary>
        private readonly Dictionary<object, string> _senders = new Dictionary<object, string>();

        public BusyAgregator()
        {
            // This subscription is what connects the instance to the static IsBusyChanged calls.
            Subscribe(this);
        }

        private static void Subscribe(BusyAgregator instance)
        {
            var weak = new WeakReference(instance);
            IsBusyChangedEventHandler handler = null;
            handler = (s, a) =>
            {
                var target = weak.Target as BusyAgregator;
                if (target == null)
                {
                    OnIsBusyChanged -= handler;
                    return;
                }

                target.BusyAgregator_OnIsBusyChanged(s, a);
            };
            OnIsBusyChanged += handler;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region

        public bool IsBusy
        {
            get { return (_senders.Count != 0); }
        }

        public IBusyAgregatorTaskMessage LastSender
        {
            get
            {
                // Takes the last key in the dictionary's enumeration order; yields null when the
                // map is empty or that key does not implement IBusyAgregatorTaskMessage.
                return _senders.Select(s => s.Key).LastOrDefault() as IBusyAgregatorTaskMessage;
            }
        }

        #endregion

        public string DefaultMessage
        {
            get { return (string)GetValue(DefaultMessageProperty); }
            set
            {
                SetValue(DefaultMessageProperty, value);
                // Message falls back to this value, so its listeners are told too; this runs only
                // when set through this property, not when WPF sets the dependency property
                // directly.
                RaisePropertyChanged("Message");
            }
        }

        public string Message
        {
            get
            {
                // Fallback order is the message stored with the last sender, then that sender's
                // own Message, then DefaultMessage; e.g. a sender added with a null message whose
                // Message is "Loading" yields "Loading".
                if (_senders.Count == 0 || LastSender == null)
                {
                    return DefaultMessage;
                }

                var msg = _senders[LastSender];

                if (string.IsNullOrEmpty(msg) == false)
                {
                    return msg;
                }

                if (string.IsNullOrEmpty(LastSender.Message) == false)
                {
                    return LastSender.Message;
                }

                return DefaultMessage;
            }
        }

        #region OnIsBusy

        internal class BusyEventArgs
        {
            public BusyEventArgs(object sender, bool isBusy, string message)
            {
                IsBusy = isBusy;
                Message = message;
                Sender = sender;
            }

            public BusyEventArgs(object sender, bool isBusy)
                : this(sender, isBusy, null)
            {
            }

            public string Message { get; private set; }

            #region Properties

            public bool IsBusy { get; private set; }

            public object Sender { get; private set; }

            #endregion
        }

        #region Event OnIsBusyChanged

        internal delegate void IsBusyChangedEventHandler(object sender, BusyEventArgs args);

        private static event IsBusyChangedEventHandler OnIsBusyChanged;

        public static void IsBusyChanged(object sender, bool isBusy)
        {
            IsBusyChanged(sender, isBusy, null);
        }

        public static void IsBusyChanged(object sender, bool isBusy, bool ignoreOpenWindow)
        {
            IsBusyChanged(sender, isBusy, null, ignoreOpenWindow);
        }

        public static void IsBusyChanged(object sender, bool isBusy, string message)
        {
            IsBusyChanged(sender, isBusy, message, false);
        }

        /// <summary>
        /// All overloads end here; if no aggregator has subscribed yet, the report is dropped and
        /// is not replayed to instances created later.
        /// </summary>
        public static void IsBusyChanged(object sender, bool isBusy, string message, bool ignoreOpenWindow)
        {
            if (OnIsBusyChanged != null)
            {
                OnIsBusyChanged(sender, new BusyEventArgs(sender, isBusy, message));
            }
        }

        #endregion

        #endregion

        #region private : EventHandlers

        private void BusyAgregator_OnIsBusyChanged(object sender, BusyEventArgs args)
        {
            if (args.IsBusy == true)
            {
                OnIsBusy(sender, args.Message);
            }
            else
            {
                OnIsNotBusy(sender);
            }
        }

        #endregion

        private void OnIsBusy(object sender, string message)
        {
            // Removing first lets a repeated busy report replace the stored message instead of Add
            // throwing on a duplicate key; the sender must not be null, since Dictionary rejects
            // null keys.
            if (_senders.ContainsKey(sender))
            {
                _senders.Remove(sender);
            }

            _senders.Add(sender, message);

            // All three properties are derived from _senders, so every change notifies each of
            // them.
            RaisePropertyChanged("IsBusy");
            RaisePropertyChanged("Message");
            RaisePropertyChanged("LastSender");
        }

        private void OnIsNotBusy(object sender)
        {
            // A null sender acts as a reset that clears every busy entry at once; an unknown
            // sender changes nothing, yet notifications are still raised.
            if (sender == null)
            {
                _senders.Clear();
            }
            else if (_senders.ContainsKey(sender))
            {
                _senders.Remove(sender);
            }

            RaisePropertyChanged("IsBusy");
            RaisePropertyChanged("Message");
            RaisePropertyChanged("LastSender");
        }

        #region PrivateMethods

        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
