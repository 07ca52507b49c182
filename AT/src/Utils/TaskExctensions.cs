using System;
using System.Threading;
using System.Threading.Tasks;

namespace AT.Utils
{
	/// <summary>
	/// Provides additional extensions for <see cref="Task"/>. 
	/// </summary>
	public static class TaskExctensions
	{
		/// <summary>
		/// Queues a delegate and returns a task that provides access to the delegate result or any exceptions thrown.
		/// </summary>
		/// <typeparam name="TResult">The type of the returned result.</typeparam>
		/// <param name="function">The function to compute asynchronously.</param>		
		/// <returns></returns>
		public static Task<TResult> Run<TResult>(Func<TResult> function)
		{
			return Task.Factory.StartNew(function, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
		}

		/// <summary>
		/// Queues a delegate and returns a task that provides access to any exceptions thrown.
		/// </summary>
		/// <param name="action">The action to compute asynchronously.</param>		
		/// <returns></returns>
		public static Task Run(Action action)
		{
			return Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
		}

		/// <summary>
		/// Queues a delegate and returns a task that provides access to any exceptions thrown.
		/// </summary>
		/// <param name="action">The action to compute asynchronously.</param>
		/// <param name="state">An object containing data to be used by the action delegate.</param>
		/// <returns>The started <see cref="Task"/>.</returns>
		public static Task Run(Action<Object> action, Object state)
		{
			return Task.Factory.StartNew(action, state);
		}
	}
}
