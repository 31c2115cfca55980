/*
 * Kinds of user action that an analytics event can record.
 */
namespace CYDAVIK.Analytics.V1
{
    public enum AnalyticsEventTypeEnum
    {
        NONE,
        CLICK,
        SWIPE
    }
}
