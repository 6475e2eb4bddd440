/// <summary>
/// Its members are in its other part (StartupServices.cs).
/// </summary>
internal sealed partial class DeviceEventSubscriptions
{
}
