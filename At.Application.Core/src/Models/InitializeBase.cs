/*
 * Base for objects with a two-step life: Initialize runs the subclass hook and then raises
 * Initialized; Dispose first detaches all Initialized handlers, then runs the subclass cleanup.
 */
using System;

namespace At.Application.Core.Models
{
    public abstract class InitializeBase : IDisposable
    {
        public event InitializeEventHandler Initialized;

        public void Initialize()
        {
            OnInitialize();

            Initialized?.Invoke(this);
        }

        protected abstract void OnInitialize();

        public void Dispose()
        {
            Initialized = null;
            OnDispose();
            GC.SuppressFinalize(this);
        }

        protected abstract void OnDispose();
    }
}
