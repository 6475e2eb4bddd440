/*
 * Holds an operation's outcome from its abstract Execute step: error, result code, callback,
 * caller state, plus a manual-reset completion handle.
 */
using System;
using System.Threading;
using GraphicProcessor.Commands;

internal abstract class AsyncOperationBase
{
	public Exception Error;
	public ResultCode Result;
	public TaskCallback Completion;
	public object State;

	internal abstract void Execute();

	public EventWaitHandle Completed = new EventWaitHandle(false, EventResetMode.ManualReset);

	protected AsyncOperationBase()
	{
	}
}
