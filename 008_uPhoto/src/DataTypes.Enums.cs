// Types that the settings records of DataTypes.cs name. Nothing in the
// program reads or sets these fields, so no values of them are known; each is declared with none.

/// <summary>The format of an export (ExportSettings.Format).</summary>
internal enum ExportFormat
{
}

/// <summary>How a set of file associations is applied (AssociationSettings.Options).</summary>
internal enum AssociationOptions
{
}
