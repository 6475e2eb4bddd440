/*
 * Adds a typed result to BaseCommand: Exec sets returnValue and callers read ReturnValue
 * afterwards.
 */
using uStorage.Data;

namespace uStorage.Command
{
    public abstract class CommandWithReturnValue<T> : BaseCommand
    {
        protected T returnValue;

        public CommandWithReturnValue(DbBase obj = null) : base(obj)
        {
            
        }

        internal T ReturnValue
        {
            get { return returnValue; }
        }
    }
}
