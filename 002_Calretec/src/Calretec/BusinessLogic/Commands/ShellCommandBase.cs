/*
 * Shell command base: a subclass overrides Execute and stores its results on itself. RunCommand
 * then runs it synchronously, signals IsCompleted, calls Callback with the command, logs any
 * stored Exception, and returns the same instance.
 */
namespace Calretec.BusinessLogic.Commands
{
    using GraphicProcessor.Commands;
    using System;
    using System.Threading;
    using uCoreServices.Logger;


    public abstract class ShellCommandBase
    {
        public EventWaitHandle IsCompleted = new EventWaitHandle(false, EventResetMode.ManualReset);
        public Exception Exception;
        public ResultCode Result;
        public AsyncCommandCallback Callback;
        public object Tag;


        protected ShellCommandBase() {}

        internal abstract void Execute();

        public static ShellCommandBase RunCommand( ShellCommandBase cmd)
        {
            // An exception thrown out of Execute propagates before IsCompleted is set. Only an
            // Exception stored on the command is logged.
            cmd.Execute();
            cmd.IsCompleted.Set();

            if(cmd.Callback != null)
                cmd.Callback(cmd);

            if(cmd.Exception != null)
                Logger.Instance.Log(cmd.Exception.ToString());

            return cmd;                    
        }
    }
}
