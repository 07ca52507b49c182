/*
 * Logs users in through the host's UserSenderManager with serialized Elf2PermissionProfile data,
 * then checks how PermissionManager and ToolBarViewModel react. The static constructor links
 * UserManager to that sender once for the class. LogIn builds a LoginUser carrying the profile
 * bytes and raises the sender's handler. Each login replaces the previous profile, so every
 * assertion depends on the most recent LogIn.
 */
using System.Collections.Generic;
using UserSenderManager = At.Application.Core.Manager.UserSenderManager;
using At.Application.Elf2Serwis.Controls.ToolBars;
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Manager.Models;
using At.Application.Model;
using At.Application.Model.Helpers;
using Elf2Serwis.Models;
using Xunit;

namespace Elf2Serwis.Tests
{
    public class PermissionTests
    {
        static PermissionTests()
        {
            // As the plug-in's OnGetContent does with the host's sender.
            UserManager.Current.SetUserSender(UserSenderManager.Current);
        }

        /// <summary>
        /// A null profile becomes null PermissionsProfile bytes; otherwise the profile is
        /// serialized to bytes. OnHeandler then hands the user on as a login.
        /// </summary>
        private static void LogIn(Elf2PermissionProfile profile)
        {
            var user = new LoginUser("user", "7", "session", "localhost", true, 8)
            {
                PermissionsProfile = profile == null ? null : new XmlSerializer().SerializeToBytes(profile)
            };
            UserSenderManager.Current.OnHeandler(user);
        }

        [Fact]
        public void The_logged_users_profile_gates_the_features_and_saving()
        {
            var changes = 0;
            // The handler stays attached to the shared PermissionManager. Only the first login
            // below is checked to raise exactly one change.
            PermissionManager.Current.PermissionChange += () => changes++;

            LogIn(new Elf2PermissionProfile { Permissions = new List<Permission> { Permission.Calibration, Permission.SavingConf } });
            Assert.Equal(1, changes);
            // Calibration plus SavingConf grants the calibration feature and saving without
            // read-only mode. Features not listed, such as SerialOperation, stay off.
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

        [Fact]
        public void The_toolbar_caps_the_network_number_at_250_unless_the_profile_allows_higher()
        {
            var settings = CommunicationManager.Current;
            // The cap is checked with a serial-port setup.
            settings.TransmissionType = TransmissionTypes.SerialPort;

            LogIn(new Elf2PermissionProfile { Permissions = new List<Permission> { Permission.SavingConf } });
            settings.NetworkNumber = 252;
            // The cap is applied while the ToolBarViewModel is built, so no other call is needed.
            // 252 drops to 250 without HigherNetworkNumber and stays 252 with it.
            new ToolBarViewModel(settings);
            Assert.Equal(250, settings.NetworkNumber);

            LogIn(new Elf2PermissionProfile { Permissions = new List<Permission> { Permission.HigherNetworkNumber } });
            settings.NetworkNumber = 252;
            new ToolBarViewModel(settings);
            Assert.Equal(252, settings.NetworkNumber);
        }

        [Fact]
        public void A_wrong_address_is_kept_as_an_error_but_shown_only_once_errors_are_tracked()
        {
            // A three-part address records an error at once, but GetErrors returns null until
            // EnableTrackError is set. Setting a valid address afterwards clears HasErrors.
            var toolBar = new ToolBarViewModel(CommunicationManager.Current) { IpAddress = "10.0.1" };
            Assert.True(toolBar.HasErrors);
            Assert.Null(toolBar.GetErrors(nameof(toolBar.IpAddress)));
            toolBar.EnableTrackError = true;
            Assert.NotEmpty(toolBar.GetErrors(nameof(toolBar.IpAddress)));
            toolBar.IpAddress = "127.0.0.1";
            Assert.False(toolBar.HasErrors);
        }
    }
}
