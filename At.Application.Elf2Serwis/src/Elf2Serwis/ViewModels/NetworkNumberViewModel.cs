/*
 * Holds a factory number and a one-byte network number (0–255) with read and write commands.
 */
using System.Windows.Input;

namespace Elf2Serwis.ViewModels
{
    internal class NetworkNumberViewModel
    {
        public uint FactoryNumber { get; set; }

        public byte NetworkNumber { get; set; }

        public ICommand ReadCommand => null;

        public ICommand WriteCommand => null;
    }
}
