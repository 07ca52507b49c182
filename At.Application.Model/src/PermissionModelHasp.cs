/*
 * A permission model whose HaspContent is simply the byte array given to the constructor.
 */
namespace At.Application.Model
{
    public class PermissionModelHasp : PermissionModelBase
    {
        public override byte[] HaspContent { get; }

        public PermissionModelHasp(byte[] _data)
        {
            HaspContent = _data;
        }
    }
}
