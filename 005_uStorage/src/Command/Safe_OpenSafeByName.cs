namespace uStorage.Command
{
    /// <summary>
    /// The counterpart of Safe_CloseSafeByName.
    /// </summary>
    public class Safe_OpenSafeByName : BaseCommand
    {
        public Safe_OpenSafeByName(string name) : base(null)
        {
            InputParam = new(){ name };
        }

        internal override void Exec()
        {
            Executor.Safe_Open((string)InputParam[0]);
            // The cache is reset after opening, so no cached state predates the open.
            Executor.ResetCache(null);
        }
    }
}
