internal static partial class PlatformFlags
{
  /// <summary>
  /// Evaluated once at type initialization and never changed afterward.
  /// </summary>
  private static readonly bool isSupported = DetectSupported();
}
