namespace Calretec.BusinessLogic.Import
{
    /// <summary>
    /// Shared payload of the not-enough-free-space warnings.
    /// </summary>
    public abstract class WarningBase
    {
        /// <summary>Store path on the source volume.</summary>
        public string StorePath;

        /// <summary>Space that has to be cleared on that volume.</summary>
        public string AdditionalSpace;

        /// <summary>The database drive.</summary>
        public string DBDrive;
    }
}
