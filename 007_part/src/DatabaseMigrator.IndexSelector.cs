internal static partial class DatabaseMigrator
{
	private sealed partial class DelegateCache
	{
		// The selector behind DelegateCache.IndexSelector: the name of the i-th INSERT parameter,
		// the same name ExportTable gives the parameter it creates for column i.
		internal string ParameterName(int i)
		{
			return StringLookup.bu(1014889032) + i;
		}
	}
}
