/// <summary>
/// Holds no subscriptions or members at all.
/// </summary>
internal sealed partial class DeviceEventSubscriptions
{
}
