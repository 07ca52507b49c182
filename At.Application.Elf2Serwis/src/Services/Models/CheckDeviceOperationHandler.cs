/*
 * Delegate carrying a CheckDeviceOperation and a flag telling whether the device changed.
 */
namespace At.Application.Elf2Serwis.Services.Models
{
    public delegate void CheckDeviceOperationHandler(CheckDeviceOperation checkDeviceOperation, bool isDeviceChanged);
}
