

/*
 * Carries no data of its own; Clone returns a shallow copy of the same type.
 */
namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class RegistersReadModel : ParameterCloneable
    {
        public override ParameterCloneable Clone()
        {
            return (RegistersReadModel)MemberwiseClone();
        }
    }
}
