/*
 * A template for loading and saving a settings value of type T. Derived classes implement OnLoad
 * and OnSave. Load and Save catch every exception into Error instead of throwing. Loaded and Saved
 * fire in every case with a success flag, so callers check HasError or the flag after each call.
 */
using System;

namespace At.Application.Model.SettingsManager
{
    public abstract class SettingManagerBase<T> : ISettingManager<T>
    {
        public event BoolEventHandler Loaded;

        public event BoolEventHandler Saved;

        public Exception Error { get; private set; }

        public bool HasError => Error != null;

        public T Value { get; set; }

        public void Dispose()
        {
            OnDispose();
        }

        public void Load()
        {
            try
            {
                // The value and error are reset first, so a failed load leaves Value at default(T)
                // rather than the old value.
                Value = default(T);
                Error = null;
                Value = OnLoad();
            }
            catch (Exception ex)
            {
                Error = ex;
            }
            finally
            {
                var handler = Loaded;
                // The handler receives true only when no exception was caught.
                handler?.Invoke(Error == null);
            }
        }

        public void Save()
        {
            try
            {
                // Save does not reset Value. A failure only sets Error, and Value keeps whatever
                // it held.
                Error = null;
                OnSave(Value);
            }
            catch (Exception ex)
            {
                Error = ex;
            }
            finally
            {
                var handler = Saved;
                handler?.Invoke(Error == null);
            }
        }

        private void OnDispose()
        {
            Saved = null;
            Loaded = null;

            // The value is disposed only if it implements IDisposable.
            if (Value != null && Value as IDisposable != null)
                (Value as IDisposable).Dispose();
        }

        protected abstract T OnLoad();

        protected abstract void OnSave(T value);
    }
}
