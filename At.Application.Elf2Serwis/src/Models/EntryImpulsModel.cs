/*
 * Groups four pulse input models, one per input, into a single editable parameter that can be
 * copied through Clone.
 */
using At.Application.Elf2Serwis.Manager.Interfaces;
using AT.Protocols.Pt012018.Enums;
using System.IO;
using System.Runtime.CompilerServices;
using At.Application.Elf2Serwis.Models.FrameEditModels;

namespace At.Application.Elf2Serwis.Models
{
    public class EntryImpulsModel: ParameterCloneable
    {
        private uint _maxPulseConstant = 99999999;
        private IEntryPulsInputModel _impulsOne;

        #region Properties

        public IEntryPulsInputModel ImpulsOne { get => _impulsOne; set => _impulsOne = value; }
        public IEntryPulsInputModel ImpulsTwo { get; set; }
        public IEntryPulsInputModel ImpulsThree { get; set; }
        public IEntryPulsInputModel ImpulsFour { get; set; }

        #endregion Properties

        #region implementation
        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the clone and the original refer to the same
        /// four input objects. A change made to an input through one model shows through the other.
        /// </summary>
        public override ParameterCloneable Clone()
        {
            using (var stream = new MemoryStream())
            {
                    return (EntryImpulsModel)this.MemberwiseClone();
            }
        }

     
        #endregion implementation
    }
}
