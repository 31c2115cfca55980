using CYDAVIK.Core.V1.Utils;
using CYDAVIK.Pages.V1;
using UnityEngine;
using Core.Localization.LinguaFranca.Runtime;

namespace CYDAVIK.StudentHomepage.V1
{
    /// <summary>
    /// StudentHomepage class.
    /// 
    /// Main homepage of the app with all contents and navigation.
    /// </summary>
    public class StudentHomepage : BasePageWithParameters
    {
        const string PREFAB_HOMEPAGE_LAYOUT_US = "Views/Layouts/StudentHomepageLayoutUI";
        const string PREFAB_HOMEPAGE_LAYOUT_INTERNATIONAL = "Views/Layouts/StudentHomepageLayoutUIInternational";

        /// <summary>
        /// Defines the schools we can load the Homepage from.
        /// </summary>
        public enum School
        {
            PRE_K,
            FIRST_GRADE,
            INTERNATIONAL
        }

        #region Variables
        /// <summary>
        /// Level choice question button.
        /// </summary>
        public CNLevelSelectorButtonBehaviour m_levelSelector = null;

        /// <summary>
        /// School type.
        /// </summary>
        public School m_schoolType = School.PRE_K;

        /// <summary>
        /// The location we are configured for.
        /// </summary>
        public MarketLocation m_location;

        
        private Transform m_layout = null;
        #endregion

        protected override void Awake()
        {
        }

        #region Initialization
        /// <summary>
        /// Create the specified location and type.
        /// </summary>
        /// <param name="location">Location.</param>
        /// <param name="type">Type.</param>
        public static StudentHomepage Create(MarketLocation location, School type, Language language)
        {
            bool isUs = (location == MarketLocation.US);
            GameObject layoutPrefab = ResourceLoader.Load(isUs ? PREFAB_HOMEPAGE_LAYOUT_US : PREFAB_HOMEPAGE_LAYOUT_INTERNATIONAL) as GameObject;
            GameObject layout = Instantiate(layoutPrefab);
            if (layout != null)
            {
                StudentHomepage studentHomepage = layout.GetComponent<StudentHomepage>();
                studentHomepage.m_schoolType = type;
                return studentHomepage;
            }
            return null;
        }

        /// <summary>
        /// Initialises every button controller in the scene, not just the ones under this layout.
        /// It needs a payload with level selector info.
        /// </summary>
        public void Initialize(GameObject obj, MarketLocation location)
        {
            StudentHomepageButtonViewController[] viewControllers = GameObject.FindObjectsOfType<StudentHomepageButtonViewController>();
            foreach (StudentHomepageButtonViewController viewController in viewControllers)
            {
                viewController.Init(m_schoolType, location);
            }
            m_levelSelector.gameObject.SetActive(StudentHomepageControl.homepagePayload.m_levelSelectorInfo.m_showUpgradeButton);
        }
        #endregion
    }
}
