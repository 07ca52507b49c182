/*
 * An abstract permission model that exposes raw dongle content as a byte array.
 */
using System.Security.Permissions;

namespace At.Application.Model
{
    public abstract class PermissionModelBase
    {
        public abstract byte[] HaspContent { get; } 
    }
}
