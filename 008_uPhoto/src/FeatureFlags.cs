internal static partial class FeatureFlags
{
  /// <summary>
  /// Evaluated once at type initialization and never changed afterward.
  /// </summary>
  private static readonly bool isEnabled = DetectEnabled();
}
