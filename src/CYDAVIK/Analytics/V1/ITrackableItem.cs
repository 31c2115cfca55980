/*
 * An item that has an analytics id and event type and records itself.
 */
namespace CYDAVIK.Analytics.V1
{
    public interface ITrackableItem
    {
        AnalyticsEventTypeEnum eventType { get; set; }
        string analyticsId { get; set; }
        void Track();
    }
}
