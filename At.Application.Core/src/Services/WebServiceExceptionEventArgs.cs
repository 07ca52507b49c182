/*
 * Holds a property name and a message. ToString gives "Email required" for the pair "Email" and
 * "required", or just the message when the property is null or equal to it.
 */
using System;

namespace At.Application.Core.Services
{
    public class WebServiceExceptionEventArgs : EventArgs
    {
        public string Property;
        public string Message;

        public override string ToString()
        {
            if (Property != null && (Property != Message))
            {
                return Property + " " + Message;
            }
            return Message;
        }
    }
}
