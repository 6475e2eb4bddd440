/*
 * Base for commands whose subclasses implement Execute and report through the public fields:
 * Result, Exception, the manual-reset IsCompleted handle, an optional Callback and a free Tag
 * object.
 */
using System;
using System.Collections.Concurrent;

namespace GraphicProcessor.Commands
{
    public abstract class CommandBase
    {
        public Exception Exception;
        public ResultCode Result;
        public System.Threading.EventWaitHandle IsCompleted = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);
        public AsyncCommandCallback Callback;
        public object Tag;
        internal abstract void Execute();
        protected CommandBase()
        {
        }
        /// <summary>
        /// Runs the command on the calling thread. The handle is set before the callback runs, so
        /// threads waiting on it may resume first. Nothing is caught here: failure is reported by
        /// Execute assigning Exception, which is logged after the callback.
        /// </summary>
        public static CommandBase RunCommand(CommandBase cmd)
        {
            cmd.Execute();
            cmd.IsCompleted.Set();
            cmd.Callback?.Invoke(cmd);
            if (cmd.Exception != null)
            {
                uCoreServices.Logger.Logger.Instance.Log(cmd.Exception.ToString());
            }
            return cmd;
        }
    }
}
