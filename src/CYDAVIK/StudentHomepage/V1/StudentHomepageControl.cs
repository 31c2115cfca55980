using CYDAVIK.Core.V1.Utils;
using UnityEngine;

namespace CYDAVIK.StudentHomepage.V1
{
    /// <summary>
    /// Starts the homepage for the market and school set in the inspector, with the payload that
    /// whatever opens the homepage puts in homepagePayload.
    /// </summary>
    public class StudentHomepageControl : MonoBehaviour
    {
        public static StudentHomepageInfoPayload homepagePayload { get; set; }

        [SerializeField] private MarketLocation m_location = MarketLocation.US;
        [SerializeField] private StudentHomepage.School m_school = StudentHomepage.School.PRE_K;

        private void Start()
        {
            StudentHomepage homepage = StudentHomepage.Create(m_location, m_school, MarketAndLanguage.GetStudentLanguage());
            homepage.Initialize(homepage.gameObject, m_location);
        }
    }
}
