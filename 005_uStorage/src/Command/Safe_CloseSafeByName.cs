/*
 * Command that closes the safe with the given name, then calls ResetCache with null.
 */
namespace uStorage.Command
{
    public class Safe_CloseSafeByName : BaseCommand
    {
        public Safe_CloseSafeByName(string name) : base(null)
        {
            InputParam = new(){ name };
        }

        internal override void Exec()
        {
            Executor.Safe_Close((string)InputParam[0]);
            Executor.ResetCache(null);
        }
    }
}
