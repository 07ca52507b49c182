/*
 * Holds a ushort delay and a command to enter storage mode.
 */
using System.Windows.Input;

namespace Elf2Serwis.ViewModels
{
    internal class StorageModeViewModel
    {
        public ushort Delay { get; set; }

        public ICommand StorageModeEnterCommand => null;
    }
}
