using System;

namespace At.Application.Core
{
    /// <summary>
    /// The licence dongle refused the vendor login (HaspInfo).
    /// </summary>
    public class VendorLoginException : Exception
    {
        public VendorLoginException(string message) : base(message)
        {
        }
    }
}
