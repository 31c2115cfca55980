using UnityEngine;
using CYDAVIK.Analytics.V1;

namespace CYDAVIK.StudentHomepage.V1
{
    /// <summary>
    /// Stores an event type and an id for the inspector. Track writes them to the log.
    /// </summary>
    [System.Serializable]
    public class AnalyticsObject : ITrackableItem
    {
        [SerializeField] private AnalyticsEventTypeEnum m_eventType;
        [SerializeField] private string m_analyticsId;

        #region ITrackableItem implementation

        public AnalyticsEventTypeEnum eventType
        {
            get { return m_eventType; }
            set { m_eventType = value; }
        }

        public string analyticsId
        {
            get { return m_analyticsId; }
            set { m_analyticsId = value; }
        }

        public void Track()
        {
            Debug.Log("Track " + m_eventType + " " + m_analyticsId);
        }

        #endregion
    }
}
