/*
 * Exception that carries the name of the serial port whose operation failed and keeps the original
 * error as its inner exception.
 */
namespace AT.Platforms.DotNet.Exceptions
{
    using System;

    public class SerialPortException : Exception
    {
        public string PortName { get; private set; }

        public SerialPortException(string portName, Exception exception)
            : base(string.Format("Error connecting port {0}", portName), exception)
        {
            this.PortName = portName;
        }
    }
}
