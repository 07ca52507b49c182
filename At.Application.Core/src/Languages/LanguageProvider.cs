/*
 * Serves translated strings by key to bindings and relays the language manager's static change
 * event as a change notification, so bound controls re-read their text; each instance subscribes
 * when constructed and must be disposed to unsubscribe.
 */
using System;
using System.ComponentModel;

namespace At.Application.Core.Languages
{
    public class LanguageProvider : INotifyPropertyChanged, IDisposable {
        public event PropertyChangedEventHandler PropertyChanged;

        public static LanguageManager LanguageManager {
            get {
                return LanguageManager.Current;
            }
        }

        public LanguageProvider() {
            // The static event keeps this instance alive until Dispose removes the handler.
            LanguageManager.PropertyChangedStatic += LanguageManager_PropertyChangedStatic;
        }

        public string this[string key] {
            get {
                return LanguageManager.GetString(key, false);
            }
        }

        void LanguageManager_PropertyChangedStatic(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            // Any static change is reported as a change of "LanguageManager", so bindings that go
            // through it refresh.
            OnPropertyChanged("LanguageManager");
        }

        protected virtual void OnPropertyChanged(string propertyName) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public static string GetString(string resourceKey)
        {
            if (LanguageManager.Current == null)
            {
                // With no current manager, "title" comes back as "TITLE".
                return resourceKey.ToUpper();
            }
            return LanguageManager.GetString(resourceKey, false);
        }

        public void Dispose() {
            PropertyChanged = null;
            LanguageManager.PropertyChangedStatic -= LanguageManager_PropertyChangedStatic;
        }
    }
}
