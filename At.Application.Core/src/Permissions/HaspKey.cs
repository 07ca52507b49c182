/*
 * Declares HaspKey, an empty internal class with no fields or methods.
 */
namespace At.Application.Core.Permissions
{
    class HaspKey
    {
    }
}
