/*
 * Holds a firmware version, set only within the class, and a read command.
 */
using System.Windows.Input;

namespace Elf2Serwis.ViewModels
{
    internal class FirmwareVersionViewModel
    {
        public string Version { get; private set; }
        public ICommand ReadCommand => null;
    }
}
