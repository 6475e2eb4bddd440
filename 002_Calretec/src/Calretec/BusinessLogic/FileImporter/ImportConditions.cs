namespace Calretec.BusinessLogic.FileImporter
{
    /// <summary>
    /// conditions for file import
    /// </summary>
    public class ImportConditions
    {
        /// <summary>
        /// No fields yet; ImportTask carries an instance of this, but the import loop never reads
        /// it.
        /// </summary>
        public ImportConditions()
        {
        }
    }
}
