/*
 * Notification source modules; eMonitor is 0, the default, eCold 1.
 */
namespace JalvaTec.eForms.VO.UserNotification
{
    public enum NotificationModuleEnum
    {
        eMonitor = 0,
        eCold
    }
}
