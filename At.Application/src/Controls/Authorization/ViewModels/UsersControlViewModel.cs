/*
 * Acts as the single shared view model of a users administration list. It subscribes to the user
 * manager's events, keeps the latest application configurations and user permissions, and rebuilds
 * the list rows when a users list arrives. Rows are built only once configurations exist, because
 * each row carries one permission entry per configured application. Commands open edit dialogs or
 * ask for confirmation, then call the user manager. Password reset and session kill attach
 * one-shot success and error handlers that DetachEvents removes. List changes, filter changes and
 * closed dialogs all lead back to UsersListUpdateRequest.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using At.Application.Core.Languages;
using At.Application.Core.Manager;
using At.Application.Core.Services;
using At.Application.Core.UserService;
using At.Application.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Thread = System.Threading.Thread;

namespace At.Application.Controls.Authorization.ViewModels
{
	internal class UsersControlViewModel : ViewModelBase, IDisposable
	{
		#region public properties

			/// <summary>
			/// Static, so listeners get the new filter value without holding an instance.
			/// </summary>
			public static event OnlyActiveChangedHandler OnlyActiveChanged;
			/// <summary>
			/// Raised after new application configurations are stored, so listeners can rebuild
			/// their per-application views.
			/// </summary>
			public event VoidEventHandler ApplicationCredentialsConfigurationsListUpdate;
			
			/// <summary>
			/// Creates the single instance lazily on first access; its constructor at once requests
			/// the users data.
			/// </summary>
			public static UsersControlViewModel Current
			{
				get { return _current ?? (_current = new UsersControlViewModel()); }
			}

			/// <summary>
			/// A new RelayCommand is built on every read; the other command properties do the same.
			/// </summary>
			public ICommand AddUserCommand
			{
				[SuppressMessage("ReSharper", "StringLiteralTypo")]
				get { return new RelayCommand(AddUser); }
			}
			
			[SuppressMessage("ReSharper", "StringLiteralTypo")]
			public string DisableButtonText
			{
				// The first text is used with no selection or an active user; only an inactive
				// selected user switches to the second.
				get
				{
					if ((SelectedUser != null) && 
				    	(!SelectedUser.User.IsActive)) 
					{ 
						return LanguageProvider.GetString("UserCtr_Info2");
					}
					return LanguageProvider.GetString("UserCtr_Info1");
				}
			}

			public ICommand EditUserCommand
			{
				[SuppressMessage("ReSharper", "StringLiteralTypo")]
				get { return new RelayCommand(EditUser); }
			}

			public bool IsNotSupervisorSelected
			{
				// False with no selection; a null supervisor flag counts as not a supervisor, so
				// such a user gives true.
				get
				{
					if (IsUserSelected)
					{
						return !SelectedUser.User.IsSuperVisor.GetValueOrDefault();
					}
					return false;
				}
			}
			
			public bool IsUserSelected => (SelectedUser != null);

			[SuppressMessage("ReSharper", "InconsistentNaming")]
			public ICommand KillEmployeeSessionsCommand
			{
				[SuppressMessage("ReSharper", "StringLiteralTypo")]
				get { return new RelayCommand(OnKillEmployeeSessions); }
			}
			
			[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Local")]
			public bool OnlyActive
			{
				get { return _onlyActive; }
				// Equal values return early, so no events or reloads fire; a change notifies
				// bindings, raises the static event, then asks for a list filtered by the new
				// value.
				set
				{
					if (_onlyActive == value)
					{
						return;
					}
					
					_onlyActive = value;					
					RaisePropertyChanged("OnlyActive");

					OnlyActiveChanged?.Invoke(_onlyActive);

					UsersListUpdateRequest();
				}
			}

			public ICommand ResetUserPasswordCommand
			{
				[SuppressMessage("ReSharper", "StringLiteralTypo")]
				get { return new RelayCommand(ResetUserPassword); }
			}

			public UsersListItem SelectedUser
			{
				get { return _selectedUser; }
				// A value with the same user Id as the current selection is ignored even if it is
				// a different row object, so no notifications are raised for it; clearing to null
				// always passes. The dependent properties are notified because they read the
				// selection.
				set
				{
					if (_selectedUser != null)
					{
						if (Equals(_selectedUser.User.Id, value?.User.Id))
						{
							return;
						}
					}

					_selectedUser = value;
					RaisePropertyChanged("SelectedUser");
					RaisePropertyChanged("IsUserSelected");
					RaisePropertyChanged("DisableButtonText");
					RaisePropertyChanged("IsNotSupervisorSelected");
				}
			}

			public ICommand ToggleUserIsActiveCommand
			{
				[SuppressMessage("ReSharper", "StringLiteralTypo")]
				get { return new RelayCommand(ToggleUserIsActive); }
			}

			public List<UsersListItem> Users
			{
				get { return _users; }
				set
				{
					_users = value;
					RaisePropertyChanged("Users");
				}
			}
			
			public int? SelectedUid
			{
				get { return SelectedUser?.User.Id; }
			}
	
		#endregion public properties

		#region public fields

		/// <summary>
		/// Filled by the user manager's event handlers below; both stay null until their first
		/// update arrives.
		/// </summary>
		public IEnumerable<ApplicationCredentialsConfiguration> ApplicationCredentialsConfigurations;
		public IEnumerable<UserPermission> UsersPermissions;

		#endregion

		#region private constructor

		/// <summary>
		/// Handlers are attached before the first request, so a reply raised by the manager finds
		/// them in place.
		/// </summary>
		private UsersControlViewModel()
		{
			UserManager.Current.UsersListUpdate += OnUsersListUpdate;
			UserManager.Current.UsersListChanged += OnUsersListChanged;
			UserManager.Current.PermissionsListUpdate += OnUsersPermissionsListUpdate;
			UserManager.Current.ApplicationCredentialsConfigurationsListUpdate += OnApplicationCredentialsConfigurationsListUpdate;
			UserManager.Current.ErrorOccured += OnErrorOccured;
			UsersListUpdateRequest();
		}

		#endregion

		#region public methods

		public static void SetOnlyActive(bool only)
		{
			Current.OnlyActive = only;
		}

		/// <summary>
		/// DetachEvents runs first to drop any success or error handlers left by a pending password
		/// reset or session kill.
		/// </summary>
		public void Dispose()
		{
			ApplicationCredentialsConfigurationsListUpdate = null;

			DetachEvents(null, null);

			UserManager.Current.UsersListChanged -= OnUsersListChanged;
			UserManager.Current.UsersListUpdate -= OnUsersListUpdate;
			UserManager.Current.PermissionsListUpdate -= OnUsersPermissionsListUpdate;
			UserManager.Current.ApplicationCredentialsConfigurationsListUpdate -= OnApplicationCredentialsConfigurationsListUpdate;
			UserManager.Current.ErrorOccured -= OnErrorOccured;

			GC.SuppressFinalize(this);
		}

		[SuppressMessage("ReSharper", "StringLiteralTypo")]
		public void UsersListUpdateRequest()
		{
			// Results come back through the UsersListUpdate event rather than as a return value.
			UserManager.Current.GetUsersData(OnlyActive);
		}

		#endregion

		#region private methods


		private void OnErrorOccured(object sender, WebServiceExceptionEventArgs e)
		{
			// Every manager error shows an alert, including errors from reset and kill operations,
			// which also detach their one-shot handlers.
			DialogManagerBase.Current.ShowAlert(e.Message, LanguageManager.String("Error"));
		}

		private void AddUser()
		{
			var editUserDialog =
				new AuthorizationDialog
				{
					Content = new EditUserControl(NewUser()),
					Owner = System.Windows.Application.Current.MainWindow
				};

			// ShowDialog blocks until the dialog closes, so the reload below runs after any change
			// made in it.
			editUserDialog.ShowDialog();

			UsersListUpdateRequest();
		}

		/// <summary>A new user with the applications' permission rows, as the users list gives them: no profile chosen yet.</summary>
		internal EmployeeMyView NewUser()
		{
			// The permission rows are null when no application configurations are loaded yet.
			return new EmployeeMyView { PermissionProfileInfoViews = GetUserPermissionInfoViews(0) };
		}

		/// <summary>
		/// Shared cleanup for both one-shot operations: it removes both success handlers and
		/// itself, so one call undoes whichever operation attached them. Its signature matches
		/// ErrorOccured so that it can serve as that event's handler.
		/// </summary>
		private void DetachEvents(object sender, WebServiceExceptionEventArgs args)
		{			
			UserManager.Current.WebOperationSuccessful -= OnPasswordReset;
			UserManager.Current.WebOperationSuccessful -= OnEmployeeSessionsKilled;
			UserManager.Current.ErrorOccured -= DetachEvents;
		}

		private void EditUser()
		{
 			// Needs a selected user; the dialog gets a copy made by CloneUser from the selected
 			// row's user, and the list is reloaded afterwards.
 			var editUserDialog =
				new AuthorizationDialog
				{
					Content = new EditUserControl(EmployeeMyView.CloneUser(SelectedUser.User)),
					Owner = System.Windows.Application.Current.MainWindow
				};

			editUserDialog.ShowDialog();

			UsersListUpdateRequest();
		}


		private PermissionsProfileInfo[] GetUserPermissionInfos(int userId)
		{
			if ((ApplicationCredentialsConfigurations != null) && 
			    (ApplicationCredentialsConfigurations.Any()))
			{
				var appsPermissions = new List<PermissionsProfileInfo>();

				var userPermissions = UsersPermissions?.Where(up => up.UserId == userId);

				for (var i = 0; i < ApplicationCredentialsConfigurations.Count(); i++)
				{
					var appConf = ApplicationCredentialsConfigurations.ElementAt(i);

					var p = userPermissions?.FirstOrDefault(fu => fu.ApplicationId == appConf.AppIdentifier);

					var pi = new PermissionsProfileInfo
						{
							ApplicationId = appConf.AppIdentifier,
							ApplicationName = p != null ? appConf.AppName : null,
							PermissionsProfileName = p?.PermissionProfileName,
							PermissionsProfileId = p?.PermissionProfileId,
							SessionLenght = p?.SessionLenght ?? 1
						};

					appsPermissions.Add(pi);
				}

				return appsPermissions.ToArray();
			}

			return null;
		}

		/// <summary>
		/// Builds one row per configured application, in configuration order, matched against the
		/// permissions stored for userId. Returns null when no configurations are loaded; rows
		/// carry no permission data while UsersPermissions is still null.
		/// </summary>
		private PermissionsProfileInfoView[] GetUserPermissionInfoViews(int userId)
		{
			if ((ApplicationCredentialsConfigurations != null) &&
			    (ApplicationCredentialsConfigurations.Any()))
			{
				var appsPermissions = new List<PermissionsProfileInfoView>();

				var userPermissions = UsersPermissions?.Where(up => up.UserId == userId);

				for (var i = 0; i < ApplicationCredentialsConfigurations.Count(); i++)
				{
					var appConf = ApplicationCredentialsConfigurations.ElementAt(i);
					var userPermission = userPermissions?.FirstOrDefault(fu => fu.ApplicationId == appConf.AppIdentifier);

					var pi = new PermissionsProfileInfoView
					{
						ApplicationId = appConf.AppIdentifier,
						ApplicationName = appConf.AppName
					};
					pi.PermissionsProfileName = userPermission?.PermissionProfileName;
					pi.PermissionsProfileId = userPermission?.PermissionProfileId;
					// Without a stored permission the session length defaults to 1.
					pi.SessionLenght = userPermission?.SessionLenght ?? 1;
					// The maximum is given in hours and turned into whole days, dropping the
					// remainder: 72 hours gives 3, and 47 hours gives 1.
					pi.MaxSessionLenght = (byte)(appConf.MaxSessionLenghtHours / 24);
					pi.PermissionProfiles = appConf.PermissionsProfileConfigurations?.ToArray();

					// No profile is selected when there is no permission or it has no profile id;
					// otherwise the profile configuration with that id is used, or null if none
					// matches.
					if ((userPermission == null) ||
					    (!userPermission.PermissionProfileId.HasValue))
					{
						pi.SelectedProfile = null;
					}
					else
					{
						pi.SelectedProfile = appConf.PermissionsProfileConfigurations?.FirstOrDefault(ppc => ppc.Id == userPermission.PermissionProfileId);
					}

					// Usable only with a permission row, and then only if the app has no profiles
					// or a profile id is set. For example, a permission without a profile id on an
					// app that has profiles gives false.
					pi.CanUseApp = (userPermission != null) && (pi.AppHasProfiles == false || pi.PermissionsProfileId.HasValue);
							
					appsPermissions.Add(pi);
				}

				return appsPermissions.ToArray();
			}

			return null;
		}

		/// <summary>
		/// Stores the list before notifying, so listeners read the new configurations.
		/// </summary>
		private void OnApplicationCredentialsConfigurationsListUpdate(IEnumerable<ApplicationCredentialsConfiguration> list)
		{
			ApplicationCredentialsConfigurations = list;
			ApplicationCredentialsConfigurationsListUpdate?.Invoke();
		}

		private void OnEmployeeSessionsKilled()
		{
			// Detaches first so that a later, unrelated success does not show this message again.
			DetachEvents(null, null);

			var dialogString = $"{LanguageProvider.GetString("UserCtr_Info8")} {SelectedUser.Name} {LanguageProvider.GetString("UserCtr_Info9")}";

			DialogManagerBase.Current.ShowMessage(dialogString, LanguageProvider.GetString("UserCtr_Info7"));
		}

		private void OnKillEmployeeSessions()
		{
			// On Yes the one-shot handlers are attached before the call, so a reply raised during
			// it is caught; No leaves everything unchanged.
			DialogManagerBase.Current.ShowQuestion(LanguageProvider.GetString("CloseSessionQuest"),
				               LanguageProvider.GetString("ClosingSession"),
				               new[] { MessageBoxResult.Yes, MessageBoxResult.No },
				               p =>
				               {
					               if (p == MessageBoxResult.Yes)
					               {
						               UserManager.Current.WebOperationSuccessful += OnEmployeeSessionsKilled;
						               UserManager.Current.ErrorOccured += DetachEvents;
						               UserManager.Current.KillEmployeeSessions(SelectedUser.User.Id);
					               }
				               });
		}

		private void OnPasswordReset()
		{
			DetachEvents(null, null);

			DialogManagerBase.Current.ShowMessage($"{LanguageProvider.GetString("UserCtr_Info4")}{_selectedUser?.User.Email}.", LanguageProvider.GetString("UserCtr_Info5"));
		}

		private void OnUsersListChanged()
		{
			UsersListUpdateRequest();
		}

		/// <summary>
		/// Lists that arrive before any application configurations are dropped, because each row
		/// needs one permission entry per application.
		/// </summary>
		private void OnUsersListUpdate(IEnumerable<EmployeeLightView> list)
		{
			if (ApplicationCredentialsConfigurations == null)
			{
				return;
			}

			// Remembered by Id, since the rows are rebuilt as new objects.
			var previousSelectedUid = SelectedUid;

			// Distinct removes repeated entries under the element type's equality before rows are
			// made; false puts the last name first in row names.
			Users = list
			       .Distinct()
			       .Select(u => new UsersListItem(u, false, GetUserPermissionInfoViews(u.Id)))
			       .ToList();

			// Rows whose permission views came back null get an empty name array sized to the
			// configuration count.
			foreach (var u in Users
			                  .Where(u => u.PermissionsNames == null))
			{
				u.PermissionsNames = new string[ApplicationCredentialsConfigurations.Count()];
			}

			for (int i = 0; i < 2000; i++)
			{
				if (SelectedUser == null)
				{
					break;
				}
				
				Thread.Sleep(1);
			}

			// Clearing first lets the setter accept a new row with the old Id, which it would
			// otherwise ignore; the first matching row is then selected, and the selection stays
			// empty if none matches.
			SelectedUser = null;
			
			foreach (var u in Users)
			{
				if (u.User.Id == previousSelectedUid)
				{
					SelectedUser = u;
					return;
				}
			}
		}

		/// <summary>
		/// Only stored; rows pick up the new permissions at the next users list rebuild.
		/// </summary>
		private void OnUsersPermissionsListUpdate(IEnumerable<UserPermission> list)
		{
			UsersPermissions = list;
		}

		[SuppressMessage("ReSharper", "StringLiteralTypo")]
		private void ResetUserPassword()
		{
			// Same one-shot pattern as killing sessions: on Yes, OnPasswordReset and DetachEvents
			// are attached, then the reset is requested for the selected user's Id.
			DialogManagerBase.Current.ShowQuestion(LanguageProvider.GetString("ResetPasswordQuest"),
				               LanguageProvider.GetString("ResetingPassword"),
				               new[] { MessageBoxResult.Yes, MessageBoxResult.No },
				               p =>
				               {
					               if (p == MessageBoxResult.Yes)
					               {
						               UserManager.Current.WebOperationSuccessful += OnPasswordReset;
						               UserManager.Current.ErrorOccured += DetachEvents;
						               UserManager.Current.ResetPassword(SelectedUser.User.Id);
					               }
				               });
		}

		/// <summary>
		/// The question and title follow the selected user's current state; on Yes the current
		/// IsActive flag is passed along with the Id.
		/// </summary>
		private void ToggleUserIsActive()
		{
			DialogManagerBase.Current.ShowQuestion(LanguageProvider.GetString(SelectedUser.User.IsActive
				                                                                  ? "BlockUserQuest"
				                                                                  : "UnBlockUserQuest"),
				               LanguageProvider.GetString(SelectedUser.User.IsActive ? "BlockingUser" : "UnBlockingUser"),
				               new[] { MessageBoxResult.Yes, MessageBoxResult.No },
				               p =>
				               {
					               if (p == MessageBoxResult.Yes)
					               {
						               UserManager.Current.ToggleUserActive(SelectedUser.User.Id, SelectedUser.User.IsActive);
					               }
				               });
		}

		#endregion

		#region delegates

		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public delegate void OnlyActiveChangedHandler(bool onlyActive);

		#endregion

		#region private fields

			private static UsersControlViewModel _current;

			private UsersListItem _selectedUser;

			private List<UsersListItem> _users;

			/// <summary>
			/// Static, so the filter is shared by every instance; it starts as showing only active
			/// users.
			/// </summary>
			private static bool _onlyActive = true;

		#endregion

	}
}
