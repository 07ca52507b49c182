using System.Collections.Generic;
using UserSenderManager = At.Application.Core.Manager.UserSenderManager;
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Manager.Models;
using At.Application.Model;
using At.Application.Model.Helpers;
using Xunit;

namespace Elf2Serwis.Tests
{
    public class PermissionTests
    {
        private static void LogIn(Elf2PermissionProfile profile)
        {
            var user = new LoginUser("user", "7", "session", "localhost", true, 8)
            {
                PermissionsProfile = profile == null ? null : new XmlSerializer().SerializeToBytes(profile)
            };
            UserManager.Current.SetUserSender(UserSenderManager.Current);
            UserSenderManager.Current.OnHeandler(user);
        }

        [Fact]
        public void The_logged_users_profile_gates_the_features_and_saving()
        {
            var changes = 0;
            PermissionManager.Current.PermissionChange += () => changes++;

            LogIn(new Elf2PermissionProfile { Permissions = new List<Permission> { Permission.Calibration, Permission.SavingConf } });
            Assert.Equal(1, changes);
            Assert.True(PermissionManager.Current.HasPermission(Permission.Calibration));
            Assert.False(PermissionManager.Current.HasPermission(Permission.SerialOperation));
            Assert.True(PermissionManager.Current.CanSave);
            Assert.False(PermissionManager.Current.IsReadOnly);

            // A read-only profile keeps its features but can neither edit nor save.
            LogIn(new Elf2PermissionProfile { Permissions = new List<Permission> { Permission.Calibration, Permission.SavingConf }, IsReadOnly = true });
            Assert.True(PermissionManager.Current.HasPermission(Permission.Calibration));
            Assert.False(PermissionManager.Current.CanSave);
            Assert.True(PermissionManager.Current.IsReadOnly);

            // Without the saving permission frames may be edited but not saved.
            LogIn(new Elf2PermissionProfile { Permissions = new List<Permission> { Permission.HeatTest } });
            Assert.False(PermissionManager.Current.CanSave);
            Assert.False(PermissionManager.Current.IsReadOnly);
        }
    }
}
