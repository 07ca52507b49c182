/*
 * Wraps a query's value and exception; the constructor turns any exception into a user-facing
 * message and a connection-error flag.
 */
using At.Application.Core.Languages;
using System;
using System.Net;

namespace At.Application.Core.Services
{
    internal class ServiceInvokerResult<T>
    {
        public Exception Error { get; }
        public bool HasError => Error != null;

        public T Result { get; private set; }

        public string LocalizedError { get; private set; }


        public bool HasConnectionError { get; private set; }

        /// <summary>
        /// False only when an error exists but no message could be derived from it.
        /// </summary>
        public bool Handled => Error == null || LocalizedError != null;



        public ServiceInvokerResult(T result, Exception error = null)
        {
            Result = result;
            Error = error;
            TryDecodeException();
        }

        private void TryDecodeException()
        {
            if (Error == null)
            {
                return;
            }
            // Service errors keep their own message and are not flagged as connection errors;
            // every other exception is flagged, and its message comes from the WebException text
            // or from the fallback key.
            if (Error is WebServiceException)
            {
                LocalizedError = Error.Message;
                return;
            }
            WebException webException = TryGetWebException(Error);
            HasConnectionError = true;
            LocalizedError = ((webException != null) ? LanguageProvider.GetString(webException.Message) : LanguageProvider.GetString("Serwer_Info2"));
        }

        private WebException TryGetWebException(Exception exception)
        {
            // Walks the InnerException chain, so a wrapper around a WebException returns the inner
            // WebException; if none is found, the result is null.
            while (true)
            {
                if (exception is WebException)
                {
                    return exception as WebException;
                }
                if (exception.InnerException == null)
                {
                    break;
                }
                exception = exception.InnerException;
            }
            return null;
        }
    }
}
