/*
 * An immutable bundle of the culture, user sender, permission sender and theme. The constructor
 * sets each value once and does no null checks, so any argument may arrive as null.
 */
using System.Globalization;
using At.Application.Model.Themes;

namespace At.Application.Model
{
    public sealed class ApplicationInfo
    {
        public CultureInfo CultureInfo { get; }

        public UserSender UserSender { get; }

        public PermissionSender PermissionSender { get; }

        public ThemesTypes Theme { get; }

        public ApplicationInfo(CultureInfo cultureInfo,UserSender userSender,PermissionSender permissionSender,ThemesTypes theme)
        {
            this.CultureInfo = cultureInfo;
            this.UserSender = userSender;
            this.PermissionSender = permissionSender;
            this.Theme = theme;
        }
    }
}
