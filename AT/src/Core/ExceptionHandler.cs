using System;

namespace AT.Core
{
    /// <summary>
    /// user for <see cref="ExceptionObjectBase.ExceptionEvent">ExceptionObjectBase.ExceptionEvent</see>
    /// </summary>
    /// <param name="sender">object from which exception event is called</param>
    /// <param name="ex">exception </param>
    public delegate void ExceptionHandler(object sender, Exception ex);
}
