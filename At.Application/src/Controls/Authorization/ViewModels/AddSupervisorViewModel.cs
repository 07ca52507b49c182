/*
 * Backs the add-supervisor form. The view model exposes an add command built for one licence and a
 * cancel command, and turns their events into an error text and a cancel notification. Errors from
 * the add command set Error, and a successful run clears it. Cancelling or a changed user list
 * runs one finish routine. It clears the error, raises Cancelled to subscribers who came through
 * ICancelViewModel, empties every input field on the command, and tells the view the command
 * changed.
 */
using System;
using System.ComponentModel;
using At.Application.Model;
using System.Windows;
using At.Application.Core.Services;
using At.Application.Controls.Authorization.Commands;

namespace At.Application.Controls.Authorization.ViewModels
{
	/// <summary>
	/// View model for Add supervisor form
	/// </summary>
	[Description( "Вьюмодель формы добавления сотрудника" )]
	class AddSupervisorViewModel : INotifyPropertyChanged,ICancelViewModel
	{
		/// <summary>
		/// Property name in view model.
		/// </summary>
		[Description( "Имя свойства в вьюмодели" )]
		public event PropertyChangedEventHandler PropertyChanged;
		#region ICancelViewModel Members
		/// <summary>
		/// The explicit implementation passes subscribers on to the private Cancelled event, so
		/// only code holding the view model as ICancelViewModel can subscribe.
		/// </summary>
		event VoidEventHandler ICancelViewModel.Cancelled
		{
			add { this.Cancelled += value; }
			remove { this.Cancelled -= value; }
		}
		[Description("Произошла отмена формы")]
		private event VoidEventHandler Cancelled;
		#endregion
		#region Data -----------------------------------------------------
		private string _error;
		/// <summary>
		/// Error message.
		/// </summary>
		[Description( "Сообщение об ошибке" )]
		public string Error
		{
			get { 
				return this._error;
			}
			// The private setter means only this class's handlers change the text, and each change
			// raises PropertyChanged so the bound view refreshes.
			private set
			{ 
				this._error = value;
				this.OnPropertyChanged( "Error" );
			}
		}
		/// <summary>
		/// Add supervisor command.
		/// </summary>
		[Description( "Команда добавления сотрудника" )]
		public AddSupervisorCommand AddSupervisorCommand
		{
			get;
		}
		#endregion
		#region CancelCommand

		[Description( "Команда отмены команды" )]
		public CancelCommand CancelCommand { get; } = new CancelCommand( );

		#endregion
		#region Ctor -----------------------------------------------------
		[Description("Инициализация класса")]
		public AddSupervisorViewModel( Guid licenceUid )
		{
			
			this.AddSupervisorCommand = new AddSupervisorCommand( licenceUid );

			this.CancelCommand.Cancelled += OnFinished;
			// A changed user list ends the form the same way cancelling does; this anonymous
			// handler cannot be unsubscribed later.
			this.AddSupervisorCommand.UserListChanged += delegate { OnFinished( this, EventArgs.Empty ); };

			this.AddSupervisorCommand.Executed += this.AddSupervisorCommandExecuted;
			this.AddSupervisorCommand.ErrorOccurred += this.AddSupervisorCommandErrorOccurred;
		}

		[Description("Произошло завершение")]
		private void OnFinished( object sender, EventArgs e )
		{
			this.Error = null;
			// Subscribers are told before the fields are emptied, so any handler that reads the
			// command's fields still sees the entered values.
			this.Cancelled?.Invoke( );
			this.AddSupervisorCommand.Building = string.Empty;
			this.AddSupervisorCommand.City = string.Empty;
			this.AddSupervisorCommand.ClientName = string.Empty;
			this.AddSupervisorCommand.Email = string.Empty;
			this.AddSupervisorCommand.FirstName = string.Empty;
			this.AddSupervisorCommand.LastName = string.Empty;
			this.AddSupervisorCommand.Local = string.Empty;
			this.AddSupervisorCommand.Login = string.Empty;
			this.AddSupervisorCommand.Password1 = string.Empty;
			this.AddSupervisorCommand.Password2 = string.Empty;
			this.AddSupervisorCommand.Phone = string.Empty;
			this.AddSupervisorCommand.PostalCode = string.Empty;
			this.AddSupervisorCommand.Street = string.Empty;
			// One notification for the whole command property makes bindings whose path goes
			// through AddSupervisorCommand re-read the emptied fields.
			this.OnPropertyChanged(nameof(AddSupervisorCommand));
		}

		[Description("Произошла ошибка")]
		private void AddSupervisorCommandErrorOccurred( object sender, WebServiceExceptionEventArgs e )
		{
			this.Error = e.Message;
		}

		[Description("Выполнилась команда")]
		private void AddSupervisorCommandExecuted( object sender, EventArgs e )
		{
			this.Error = null;
		}
		#endregion
		#region Support methods ------------------------------------------
		/// <summary>
		/// Notify property changed.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		[Description( "Метод уведомления, что имя свойства изменилось" )]
		private void OnPropertyChanged( string propertyName )
		{
			this.PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
		}
		#endregion
	}
}
