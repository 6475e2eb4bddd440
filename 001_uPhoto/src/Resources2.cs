using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
internal sealed class Resources2
{
	private static ResourceManager resourceMan;
	private static System.Globalization.CultureInfo resourceCulture;
}
