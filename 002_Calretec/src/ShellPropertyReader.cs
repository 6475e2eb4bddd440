/*
 * Operation built on AsyncOperationBase that carries a shell request and read options as its
 * inputs; the nested ShellRequest and ReadOptions classes are plain field holders.
 */
using System;
using System.Reflection;
using Microsoft.WindowsAPICodePack.Shell;

internal sealed partial class ShellPropertyReader : AsyncOperationBase
{
	private ShellRequest request;
	private ReadOptions options;
	private static readonly Guid propertyFormatId = new Guid("00000000-0000-0000-0000-000000000000");
	/// <summary>
	/// Looked up once by reflection among ShellObject's non-public instance properties; GetProperty
	/// yields null when nothing matches.
	/// </summary>
	private static readonly PropertyInfo nativeShellObjectProperty = typeof(ShellObject).GetProperty("", BindingFlags.Instance | BindingFlags.NonPublic);

	public sealed class ReadOptions
	{
		public bool IncludeHidden;
		public string FilterText;
		public bool Recursive;
	}

	public sealed class ShellRequest
	{
		public ShellObject Target;
		public string Path;
		public string Name;
	}
}
