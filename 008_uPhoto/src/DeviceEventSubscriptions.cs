/// <summary>
/// Its members stand in its other part (Gaps/CalvazoViewModel.Startup.cs).
/// </summary>
internal sealed partial class DeviceEventSubscriptions
{
}
