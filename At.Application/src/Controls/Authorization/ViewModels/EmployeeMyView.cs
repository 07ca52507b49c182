/*
 * Extends the service's employee type with an editable array of permission views that is kept in
 * step with the base PermissionProfileInfos. Assigning the views moves the PropertyChanged
 * subscriptions from the old items to the new ones, so any edit to a view rewrites
 * PermissionProfileInfos at once. UpdateEmployeeMyView syncs the other way, from the base array to
 * the views, and UpdateEmployeeView(true) keeps only apps marked usable, ready for saving.
 * CloneUser copies a user field by field and gives an EmployeeMyView source its own cloned views.
 */
using System.Collections.Generic;
using System.Linq;
using At.Application.Core.UserService;

namespace At.Application.Controls.Authorization.ViewModels
{
	public class EmployeeMyView:EmployeeView
	{
		private PermissionsProfileInfoView[] _permissionProfileInfoViews;
		public PermissionsProfileInfoView[] PermissionProfileInfoViews
		{
			get { return _permissionProfileInfoViews; }
			set
			{
				if (_permissionProfileInfoViews!=null && _permissionProfileInfoViews.Any())
				{
					foreach (var info in _permissionProfileInfoViews)
					{
						info.PropertyChanged -= _permissionView_PropertyChanged;
					}						
				}
				_permissionProfileInfoViews = value;
				if (_permissionProfileInfoViews != null && _permissionProfileInfoViews.Any())
				{
					foreach (var info in _permissionProfileInfoViews)
					{
						info.PropertyChanged += _permissionView_PropertyChanged;
					}					
				}	
				// Passing false here copies every view into PermissionProfileInfos, so the base
				// array matches the new views right away.
				UpdateEmployeeView(false);

				RaisePropertyChanged("PermissionProfileInfoViews");
			}
		}

		public EmployeeMyView()
		{
			UpdateEmployeeMyView();
		}

		public static EmployeeMyView CloneUser(EmployeeView user)
		{
			if (user == null)
				return new EmployeeMyView();
			// Cast throws InvalidCastException if a source info is not a
			// PermissionsProfileInfoView; a null source array leaves the views null.
			var employeeView = new EmployeeMyView
			{
				UserName = user.UserName,
				BuildingNumber = user.BuildingNumber,
				City = user.City,
				Email = user.Email,
				FirstName = user.FirstName,
				Id = user.Id,
				InstitutionName = user?.InstitutionName,
				IsActive = user.IsActive,
				IsSuperVisor = user.IsSuperVisor,
				IsUser = user.IsUser,
				LastName = user.LastName,
				PremisesNumber = user.PremisesNumber,
				Phone = user.Phone,
				PostCode = user.PostCode,
				Street = user.Street,
				PermissionProfileInfos = user.PermissionProfileInfos?.ToArray(),
				LastActivityDate = user.LastActivityDate,
				LastLoginDate = user.LastLoginDate,
				CreatorFirstName = user.CreatorFirstName,
				CreatorLastName = user.CreatorLastName,
				CreatorId = user.CreatorId,
				Comment = user.Comment,
				InsertDate = user.InsertDate,
				IsAdmin = user.IsAdmin,
				PermissionProfileInfoViews = user.PermissionProfileInfos?.Cast<PermissionsProfileInfoView>().ToArray()
			};
			// we already have PermissionProfileInfoViews
			var userMy = user as EmployeeMyView;
			// An EmployeeMyView source gets member-wise clones of its views, so the copy no longer
			// holds the original's view objects. Any other source has its views rebuilt from the
			// copied infos.
			if (userMy != null)
				employeeView.PermissionProfileInfoViews =
					userMy.PermissionProfileInfoViews?.ToList().Select(ppiv=>ppiv.Clone()).ToArray();
			else
				employeeView.UpdateEmployeeMyView();
			return employeeView;
		}

		public void UpdateEmployeeMyView()
		{
			PermissionProfileInfoViews = PermissionProfileInfos?.Cast<PermissionsProfileInfoView>().ToArray();
		}
		public void UpdateEmployeeView(bool forSaveToDb)
		{
			if (forSaveToDb)
			{
				// When saving, having no views sets the infos to null rather than to an empty
				// array.
				if (PermissionProfileInfoViews==null || !PermissionProfileInfoViews.Any())
				{
					PermissionProfileInfos = null;
					return;
				}
				var tList = new List<PermissionsProfileInfo>();
				foreach (var perView in PermissionProfileInfoViews)
				{
					if (perView.CanUseApp)	
						tList.Add(perView);
				}
				PermissionProfileInfos= tList.ToArray();
				return;
			}
			// Without forSaveToDb, every view is copied regardless of CanUseApp. For example,
			// three views with one enabled give three infos here but one when saving.
			PermissionProfileInfos = PermissionProfileInfoViews?.Cast<PermissionsProfileInfo>().ToArray();			
		}

		/// <summary>
		/// A change to any property of any subscribed view triggers a full resync of the base
		/// array.
		/// </summary>
		private  void _permissionView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			UpdateEmployeeView(false);
		}
	}
}
