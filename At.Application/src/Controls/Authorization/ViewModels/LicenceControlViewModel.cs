/*
 * Backs the licence-key check form. The view model wires a check command and a cancel command to
 * an error text and two notifications. A failed check puts the service message in Error. A
 * successful check clears Error, raises the internal LicenceIsValidated event and then empties the
 * entered key on the UI thread. Cancelling clears Error, raises Cancelled for ICancelViewModel
 * subscribers and empties the key. After each reset, PropertyChanged is raised for the command so
 * that bound fields re-read it.
 */
using System;
using System.ComponentModel;
using At.Application.Controls.Authorization.Commands;
using At.Application.Core.Services;
using System.Windows;
using At.Application.Model;

namespace At.Application.Controls.Authorization.ViewModels
{
	/// <summary>
	/// View model for control checking of licence key.
	/// </summary>
	[Description("Вьюмодель вызова формы проверки ключа" )]
	class LicenceControlViewModel : INotifyPropertyChanged,ICancelViewModel
	{
		/// <summary>
		/// Property name in view model.
		/// </summary>
		[Description("Имя свойства во вьюмодели" )]
		public event PropertyChangedEventHandler PropertyChanged;
		private string _error;
		/// <summary>
		/// Error property.
		/// </summary>
		[Description("Свойство хранения ошибки" )]
		public string Error
		{
			get
			{
				return this._error;
			}
			// The internal setter lets other code in the assembly set the message directly, and
			// every assignment raises PropertyChanged.
			internal set
			{
				this._error = value;
				this.OnPropertyChanged( "Error" );
			}
		}
		#region ICancelViewModel Members
		event VoidEventHandler ICancelViewModel.Cancelled
		{
			add { this.Cancelled += value; }
			remove { this.Cancelled -= value; }
		}
		[Description("Произошла отмена" )]
		private event VoidEventHandler Cancelled;
		#endregion
		#region LicenceControlViewModel Commands && Ctor -----------------

		[Description("Команда отмены" )]
		public CancelCommand CancelCommand { get; } = new CancelCommand( );

		/// <summary>
		/// Licence check command.
		/// </summary>
		[Description("Команда проверки ключа" )]
		public CheckLicenceCommand LicenceCheckCommand { get; } = new CheckLicenceCommand( );
		/// <summary>
		/// Ctor
		/// </summary>
		[Description("Инициализация класса" )]
		public LicenceControlViewModel( )
		{
			this.LicenceCheckCommand.ErrorOccurred += this.OnErrorOccurred;
			this.LicenceCheckCommand.LicenceIsValidated += this.OnLicenceIsValidated;
			this.CancelCommand.Cancelled += this.OnCancelled;
		}
		#endregion
		/// <summary>
		/// Raised after a successful check, before the key is cleared; being internal, it can only
		/// be subscribed to from within this assembly.
		/// </summary>
		internal event VoidEventHandler LicenceIsValidated;
		#region Private support methods -----------------------------
		/// <summary>
		/// Cancel occurred.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event argument.</param>
		[Description( "Выполнилась команда отмены" )]
		private void OnCancelled( object sender, EventArgs e )
		{
			this.Error = null;
			// Cancelled is raised before the key is emptied, so listeners can still read the key
			// that was typed.
			this.Cancelled?.Invoke( );
			this.LicenceCheckCommand.Licence = string.Empty;
			this.OnPropertyChanged(nameof(LicenceCheckCommand));
		}

		[Description("Произошла ошибка" )]
		private void OnErrorOccurred( object sender, WebServiceExceptionEventArgs e )
		{
			this.Error = e.Message;
			// The Error setter has already sent this notification, so the view receives two Error
			// notifications for each failure.
			this.OnPropertyChanged( "Error" );
		}
		/// <summary>
		/// Licence is validated.
		/// </summary>
		[Description( "Выполнилась проверка ключа" )]
		private void OnLicenceIsValidated( )
		{
			this.Error = null;
			this.LicenceIsValidated?.Invoke( );
			// Dispatcher.Invoke runs the reset on the UI thread and waits for it to finish.
			// Whatever thread raised the validation event, the key is therefore empty before the
			// notification below is raised.
			System.Windows.Application.Current.Dispatcher.Invoke( new Action( delegate { this.LicenceCheckCommand.Licence = string.Empty; } ) );
			this.OnPropertyChanged( "LicenceCheckCommand" );
		}
		#endregion
		#region Support methods -------------------------------------
		/// <summary>
		/// Notify property changed.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		private void OnPropertyChanged( string propertyName )
		{
			this.PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
		}
		#endregion
	}
}
