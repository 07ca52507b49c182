/*
 * Adds editing state to a permissions entry: a CanUseApp flag, a list of profiles with a
 * selection, and a day-based view of the hour-based SessionLenght. Selecting a profile copies its
 * id and name into the base fields.
 */
using At.Application.Core.UserService;

namespace At.Application.Controls.Authorization.ViewModels
{
	public class PermissionsProfileInfoView : PermissionsProfileInfo
	{
		private bool _canUseApp;
		private byte _maxSessionLenght;
		private PermissionsProfile[] _permissionsProfileConfigurations;
		private PermissionsProfile _selectedProfile;

		public bool AppHasProfiles => PermissionProfiles != null && PermissionProfiles.Length > 0;
		public bool CanUseApp
		{
			get { return _canUseApp; }
			set
			{
				_canUseApp = value;
				// Enabling the app forces a session of at least one day (24 hours).
				if (_canUseApp && SessionDays == 0)
					SessionDays = 1;
				RaisePropertyChanged("CanUseApp");
			}
		}
		public byte MaxSessionLenght
		{
			get { return _maxSessionLenght; }
			set
			{
				_maxSessionLenght = value; 
				RaisePropertyChanged("MaxSessionLenght");
			}
		}
		public byte SessionDays
		{
			// Integer division rounds down, so 50 hours shows as 2 days.
			get { return (byte)(SessionLenght / 24); }
			set
			{
				// Only whole days can be written; 3 days stores 72 hours.
				SessionLenght = value*24;
				RaisePropertyChanged("SessionDays");
			}
		}
		public PermissionsProfile[] PermissionProfiles
		{
			get { return _permissionsProfileConfigurations; }
			set
			{
				_permissionsProfileConfigurations = value;
				RaisePropertyChanged("PermissionProfiles");
				RaisePropertyChanged("AppHasProfiles");
			}
		}
		public PermissionsProfile SelectedProfile
		{
			get { return _selectedProfile; }
			set
			{
				_selectedProfile = value;
				PermissionsProfileId = SelectedProfile?.Id ;
				PermissionsProfileName = SelectedProfile?.Name;
				RaisePropertyChanged("SelectedProfile");
			}
		}

		/// <summary>
		/// A new entry whose session length is 0 starts at one day.
		/// </summary>
		public PermissionsProfileInfoView()
		{
			if (SessionDays==0)
				SessionDays = 1;
		}

		public PermissionsProfileInfoView Clone()
		{
			// MemberwiseClone is shallow, so the clone shares the profile array and the selected
			// profile with the original.
			return MemberwiseClone() as PermissionsProfileInfoView;
		}
	}
}
