/// <summary>
/// Holds one process-wide ThemeColors instance, created when the class initializes.
/// </summary>
internal static class SharedServices
{
	internal static ThemeColors Services = new ThemeColors();
}
