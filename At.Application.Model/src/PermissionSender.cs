/*
 * The base class for publishing permission changes to a single subscriber, while derived classes
 * keep the current Model.
 */
using System;

namespace At.Application.Model
{
    public abstract class PermissionSender : IDisposable
    {
        protected Action<PermissionModelBase> PermissionModelHandler { get;private set; }
        
        protected PermissionModelBase Model { get; set; }

        public void AddHandler(Action<PermissionModelBase> onPermissionChanged)
        {
            // Replaces any earlier handler, since only one is kept. If a model already exists, the
            // new handler receives it at once.
            PermissionModelHandler = onPermissionChanged;
            if (Model != null && onPermissionChanged != null)
                onPermissionChanged(Model);
        }

        public void Dispose()
        {
            PermissionModelHandler = null;
        }

    }
}
