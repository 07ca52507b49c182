/*
 * Holds values the view binds to for the Error2 temperature and time, customer number and coolness
 * register flag and threshold, with read and write commands for each group.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;

namespace Elf2Serwis.ViewModels
{
    internal class Error2ViewModel
    {
        /// <summary>
        /// The setter takes any ushort, and 0–20 holds only where a DataAnnotations validator runs.
        /// </summary>
        [Range(0, 20)]
        public ushort Error2Temperature { get; set; }

        public ushort Error2Time { get; set; }

        /// <summary>
        /// Allows up to eight digits, and zero fails validation.
        /// </summary>
        [Range(1, 99999999)]
        public uint CustomerNumber { get; set; }

        public bool CoolnessRegisterActive { get; set; }

        public ushort CoolnessThreshold { get; set; }

        public ICommand ReadError2Command => null;

        public ICommand WriteError2Command => null;

        public ICommand ReadCoolnessRegisterCommand => null;

        public ICommand WriteCoolnessRegisterCommand => null;
    }
}
