using System;

namespace At.Application.Model.Interfaces
{
    /// <summary>
    /// Definiuje interfejs reagowania na zmianę widoczności.
    /// </summary>
    public interface IVisibilityChangedContext
    {
        event Action<bool> VisibilityChanged;
    }
}
