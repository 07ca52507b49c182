/*
 * Serves as the shared base for bus configuration editors and works on a Frame derived from
 * BaseBusModel. It offers baud rate and archive type choices, and NetworkNumber and Parity pass
 * straight through to the frame. UartSpeed is kept in this class and handed to the frame by each
 * subclass's SetModelSpeed. Validation errors are read from the frame through IDataErrorInfo.
 */
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using Elf2.Core.EventArgs;
using System.ComponentModel;
using System.Windows;

namespace At.Application.Elf2Serwis.Panel.Bus
{
    public abstract class BaseBusViewModel<T> : FrameEditViewModel<T>, IDataErrorInfo where T : BaseBusModel
    {
        /// <summary>
        /// This property is virtual so that a subclass can offer a different list of baud rates.
        /// </summary>
        public virtual uint[] AvailableRates { get; } = new uint[] { 150, 300, 600, 1200, 2400, 4800, 9600 };

        public LastArchiveTypeExtended[] AvailableArchiveTypes { get; } = new LastArchiveTypeExtended[] {
            LastArchiveTypeExtended.YearArchive,
            LastArchiveTypeExtended.MonthArchive,
            LastArchiveTypeExtended.DayArchive
        };

        public LastArchiveTypeExtended ArchiveType
        {
            get => _archiveType;
            set
            {
                _archiveType = value;
                RaisePropertyChanged();
            }
        }

        public TextDecorationCollection Elf21FirmwareTextDecoration
        {
            get => _elf21FirmwareTextDecoration;
            set
            {
                _elf21FirmwareTextDecoration = value;
                RaisePropertyChanged();
            }
        }

        public LastArchiveTypeExtended ArchiveTypeEnum { get; set; }


        public byte? NetworkNumber
        {
            get => Frame.NetworkNumber;
            set
            {
                if (value == Frame.NetworkNumber)
                    return;
                // A null entry leaves the frame's network number unchanged but still raises a
                // notification.
                if (value is not null)
                    Frame.NetworkNumber = (byte)value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Gets or sets an indicator to check parity
        /// </summary>
        public bool Parity
        {
            get => Frame.Parity;
            // There is no equality check, so every assignment writes to the frame and notifies.
            set
            {
                Frame.Parity = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a property to change uart speed
        /// </summary>
        public uint? UartSpeed
        {
            get => _uartSpeed;
            set
            {
                if (value == _uartSpeed)
                    return;
                _uartSpeed = value;
                RaisePropertyChanged();
                // A null speed is stored for display only, and the frame keeps its previous speed.
                if (value != null)
                    SetModelSpeed(value);
            }
        }

        public bool IsNewElf
        {
            get => _isNewElf;
            set
            {
                if (_isNewElf == value)
                    return;
                _isNewElf = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     Gets an error text
        /// </summary>
        public string Error => ((IDataErrorInfo)Frame).Error;

        /// <summary>
        ///     Gets an error for a given column
        /// </summary>
        /// <param name="columnName">Gets an error for a given column</param>
        /// <returns>An error for a given column</returns>
        public string this[string columnName] => ((IDataErrorInfo)Frame)[columnName];

        /// <summary>
        /// Subclasses map the chosen speed onto their own model. The UartSpeed setter calls this
        /// only with a non-null value.
        /// </summary>
        protected abstract void SetModelSpeed(uint? speed);

        protected BaseBusViewModel() { }

        protected uint? _uartSpeed;
        protected bool _isNewElf;

        protected LastArchiveTypeExtended _archiveType;
        protected TextDecorationCollection _elf21FirmwareTextDecoration;
    }
}
