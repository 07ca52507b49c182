/*
 * Wraps one employee as a list row. The constructor converts the light view through the user
 * manager, clones the result, attaches the per-application permission views and derives one sort
 * key per application. Name and LastLoginDate are computed from the held user on each read.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using At.Application.Core.Manager;
using At.Application.Core.UserService;
using GalaSoft.MvvmLight;

namespace At.Application.Controls.Authorization.ViewModels
{
	internal class UsersListItem : ViewModelBase
	{
		#region public properties

			public EmployeeMyView User { get; }

			public string Name
			{
				[SuppressMessage("ReSharper", "StringLiteralTypo")]
				get
				{
					// string.Join keeps the separator even when a part is null or empty: last name
					// "Doe" with no first name gives "Doe ".
					return _firstNameFirst 
						? string.Join(" ", User.FirstName, User.LastName) 
						: string.Join(" ", User.LastName, User.FirstName);
				}
			}
			
			public string[] PermissionsNames { get; set; }

			[SuppressMessage("ReSharper", "StringLiteralTypo")]
			public string LastLoginDate
			{
				get
				{
					return User.LastLoginDate == null 
						       ? string.Empty 
						       : User.LastLoginDate.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture);
				}
			}

		#endregion

		#region public methods

		public UsersListItem(EmployeeLightView user, bool firstNameFirst, PermissionsProfileInfoView[] permissionProfileInfosViews)
		{
			_firstNameFirst = firstNameFirst;
			
			User = EmployeeMyView.CloneUser(UserManager.Current.FromEmployeeLightView(user, null));
			User.PermissionProfileInfoViews = permissionProfileInfosViews;

			// Null when no permission views are given; otherwise one key per view, in the same
			// order.
			PermissionsNames = permissionProfileInfosViews
			                  ?.Select(GetNameForPermissionsSorting)
				                  .ToArray();
		}

		#endregion

		#region private methods

		/// <summary>
		/// Gives an empty key when there is no application name or the user cannot use the app, "_"
		/// for usable access without a profile name, and the profile name otherwise.
		/// </summary>
		private static string GetNameForPermissionsSorting(PermissionsProfileInfoView permission)
		{
			if (string.IsNullOrEmpty(permission.ApplicationName))
			{
				return "";
			}
			if (string.IsNullOrEmpty(permission.PermissionsProfileName))
			{
				if (!permission.CanUseApp)
				{
					return "";
				}
				return "_";
			}
			if (!permission.CanUseApp)
			{
				return "";
			}
			return permission.PermissionsProfileName;
		}

		#endregion

		#region private fields

			private readonly bool _firstNameFirst;

		#endregion

	}
}
