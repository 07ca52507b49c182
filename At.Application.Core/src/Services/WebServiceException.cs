using System;

namespace At.Application.Core.Services
{
    /// <summary>
    /// An error whose message is already fit to be shown (ServiceInvokerResult shows it as it is).
    /// </summary>
    public class WebServiceException : Exception
    {
        public WebServiceException(string message) : base(message)
        {
        }
    }
}
