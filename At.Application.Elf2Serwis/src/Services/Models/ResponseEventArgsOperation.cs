/*
 * Wraps one protocol response: completing it stores the response, marks success only when its
 * error code is NoError, and then passes the response to Completed subscribers.
 */
using AT.Protocols.Pt012018;

namespace At.Application.Elf2Serwis.Services.Models
{
    public class ResponseEventArgsOperation
    {
        public bool IsSuccessful { get; set; }
        public Elf2.Core.EventArgs.ResponseEventArgs ResponseEventArgs { get; set; }


        public event System.Action<Elf2.Core.EventArgs.ResponseEventArgs> Completed;

        public virtual void OnCompleted(Elf2.Core.EventArgs.ResponseEventArgs responseEventArgs)
        {
            this.ResponseEventArgs = responseEventArgs;
            IsSuccessful = responseEventArgs.ErrorCode == ErrorCodes.NoError;
            Completed?.Invoke(responseEventArgs);
        }
    }
}
