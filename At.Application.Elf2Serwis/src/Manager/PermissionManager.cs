/*
 * Keeps one shared permission profile and derives the read-only and save rights from it.
 * SetPermission swaps the profile and raises PermissionChange, so listeners can query IsReadOnly,
 * CanSave and HasPermission again.
 */
using System;
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Manager.Models;

namespace At.Application.Elf2Serwis.Manager
{
    public delegate void PermissionChangeHandler();

    /// <summary>
    /// Holds the logged user's Elf2PermissionProfile; with no profile nothing is granted and every frame is read-only.
    /// </summary>
    public class PermissionManager : IDisposable
    {
        private static PermissionManager _current;
        private Elf2PermissionProfile _profile;

        public static PermissionManager Current => _current ?? (_current = new PermissionManager());

        public event PermissionChangeHandler PermissionChange;

        public bool IsReadOnly => _profile == null || _profile.IsReadOnly;

        /// <summary>
        /// Saving needs both an editable profile and the SavingConf permission, so a profile that
        /// grants SavingConf but is marked IsReadOnly still cannot save.
        /// </summary>
        public bool CanSave => !IsReadOnly && HasPermission(Permission.SavingConf);

        public bool HasPermission(Permission permission)
        {
            return _profile?.Permissions != null && _profile.Permissions.Contains(permission);
        }

        public void SetPermission(Elf2PermissionProfile profile)
        {
            _profile = profile;
            PermissionChange?.Invoke();
        }

        public void Dispose()
        {
            _profile = null;
            // With the subscribers dropped, handlers added before Dispose are not called by later
            // SetPermission calls.
            PermissionChange = null;
        }
    }
}
