/*
 * Declares one event that implementers raise to publish log data as LogEventArgs.
 */
using Elf2.Core.EventArgs;
using System;

namespace Elf2.Core
{
	public interface ILog
	{
		event EventHandler<LogEventArgs> LogData;
	}
}
