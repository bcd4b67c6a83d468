namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// The small icon a notification shows.
    /// </summary>
    public enum NotificationIcon
    {
    }
}
