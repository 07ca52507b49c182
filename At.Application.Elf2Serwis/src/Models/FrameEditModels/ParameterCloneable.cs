/*
 * Abstract base whose single Clone method lets each edit model return a copy of itself, typed as
 * the base.
 */
namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public abstract class ParameterCloneable
    {
        public abstract ParameterCloneable Clone();
    }
}
