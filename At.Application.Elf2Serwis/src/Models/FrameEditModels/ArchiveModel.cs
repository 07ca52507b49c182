/*
 * A parameter model with no members of its own; Clone returns a shallow MemberwiseClone of it.
 */
using AT.Protocols.Pt012018.Enums;
using System.Runtime.CompilerServices;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class ArchiveModel: ParameterCloneable
    {
        #region implementation

        public override ParameterCloneable Clone()
        {
            return (ArchiveModel)this.MemberwiseClone();
        }
       

        #endregion implementation
    }
}
