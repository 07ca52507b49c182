/*
 * Relays the retry command's Cancelled event as the view model's ICancelViewModel.Cancelled event,
 * so a retry reads to listeners as a cancel.
 */
using System;
using At.Application.Controls.Authorization.Commands;
using At.Application.Controls.Authorization.ViewModels;
using At.Application.Model;

namespace At.Application.Controls.Authorization.ViewModels
{
	internal class CannotLoginViewModel : ICancelViewModel
	{
		#region public properties

		public CancelCommand RetryCommand { get; } = new CancelCommand();

		#endregion

		#region public method

		public CannotLoginViewModel()
		{
			RetryCommand.Cancelled += OnCancelled;
		}

		#endregion

		#region event processing

		/// <summary>
		/// Explicit implementation that forwards subscriptions to the private event raised in
		/// OnCancelled.
		/// </summary>
		event VoidEventHandler ICancelViewModel.Cancelled
		{
			add { Cancelled += value; }
			remove { Cancelled -= value; }
		}

		private event VoidEventHandler Cancelled;

		#endregion

		#region private methods

		private void OnCancelled(object sender, EventArgs e)
		{
			Cancelled?.Invoke();
		}

		#endregion
	}
}
