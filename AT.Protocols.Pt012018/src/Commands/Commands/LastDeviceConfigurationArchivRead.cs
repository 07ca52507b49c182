/*
 * Declares the LastDeviceConfigurationArchivRead command, which passes its command code to the
 * base class and defines no payload fields.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class LastDeviceConfigurationArchivRead : CommandBase
    {
        public LastDeviceConfigurationArchivRead() : base(CommandCodes.LastDeviceConfigurationArchivRead)
        { }

        public LastDeviceConfigurationArchivRead(byte[] encodedData) : base(encodedData, CommandCodes.LastDeviceConfigurationArchivRead)
        { }
    }
}
