namespace Calretec.BusinessLogic.Notifications
{
    /// <summary>
    /// Base of every notification that NotificationCenter queues for the tray; each kind adds its
    /// own fields.
    /// </summary>
    public class NotificationBase
    {
    }
}
