/*
 * The base class for the application menu. It holds the top-level items and exposes visibility and
 * enabled flags. Derived classes change these flags through protected methods, which then raise
 * change events.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace At.Application.Model
{
    public abstract class MenuModel : IDisposable
    {

        public event MenuVisibilityEventHandler VisibilityChange;

        public event MenuEnabledEventHandler EnabledChange;

        public bool IsVisibility { get; private set; }

        public bool IsEnabled { get; private set; }

        public IEnumerable<MenuItemModel> Items { get; private set; }

        public abstract bool IsExitButtonVisibility { get; }

        public void Dispose()
        {
            // Disposes each item, skipping null entries. Each item disposes its own subtree.
            Items?.ToList().ForEach(e=>e?.Dispose());
            Items = null;
        }

        protected MenuModel(IEnumerable<MenuItemModel> items)
        {
            Items = items;
        }

        protected virtual void OnVisibilityChange(bool isVisibility)
        {
            // The property is updated before the event is raised, so handlers that read
            // IsVisibility see the new value.
            IsVisibility = isVisibility;
            VisibilityChange?.Invoke(this,isVisibility);
        }

        protected virtual void OnEnabledChange(bool isEnabled)
        {
            IsEnabled = isEnabled;
            EnabledChange?.Invoke(this,isEnabled);
        }
    }
}
