/*
 * A carousel button view whose press and release come through ScrollSnapRect callbacks rather than
 * Unity's pointer interfaces. The interface overrides are empty, and Init routes the snap rect's
 * pointer down and up into the base handlers. That way the base class's tap, hold and swipe logic
 * runs only through the scroll snap. Init also builds the carousel dots once and gives the snap
 * rect the arrow and swipe analytics objects.
 */
using System.Collections.Generic;
using Core.Localization.LinguaFranca.Runtime;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace CYDAVIK.StudentHomepage.V1
{
    public class StudentHomepageScrollableButtonView : StudentHomepageButtonView
    {
        [SerializeField] private ScrollSnapRect m_scrollSnapRect;
        [SerializeField] private RectTransform m_scrollablePanel;
        [SerializeField] private Image m_characterMaskImage;

        [SerializeField] private RectTransform m_carouselDotsPlaceholder;
        [SerializeField] private GameObject m_carouselDot;

        [SerializeField] private GameObject m_arrows;
        [SerializeField] private List<Image> m_arrowSprites;
        [SerializeField] private AnalyticsObject m_arrowsAnalytics;
        [SerializeField] private AnalyticsObject m_swipeAnalytics;

        [SerializeField, TranslationKeyIsValueInInspector("student_homepage")]
        private TextMeshProUGUI m_pleaseTranslateThisText = null;

        private bool m_dotsInitialized = false;

        #region Properties
        public int carouselCurrentPage
        {
            get { return m_scrollSnapRect.currentPage; }
        }

        /// <summary>
        /// True while the user drags or while the rect is still moving to a page.
        /// </summary>
        public bool scrollRectDragging
        {
            get { return (m_scrollSnapRect.isDragging || m_scrollSnapRect.isLerping); }
        }

        #endregion
        public override Image characterMaskImage
        {
            get { return m_characterMaskImage; }
        }

        #region Public methods
        public override void Init(StudentHomepageButtonBehaviour buttonBehaviour)
        {
            // The base Init runs first so the ticket is set before the dots and scroll hooks.
            base.Init(buttonBehaviour);
            SetCarouselDots(buttonBehaviour);
            m_scrollSnapRect.Init(m_arrowsAnalytics, m_swipeAnalytics);
            m_scrollSnapRect.AdditionalFunctionForEventTrigger_PointerDown = OnPointerDown_ScrollSnap;
            m_scrollSnapRect.AdditionalFunctionForEventTrigger_PointerUp = OnPointerUp_ScrollSnap;
        }

        public override void SetParentToBackgroundLimiter(RectTransform rectTransform)
        {
            // Background content goes into the scrollable panel and takes its size and pivot, so
            // it becomes a page of the carousel.
            rectTransform.SetParent(m_scrollablePanel, false);
            rectTransform.ResetLocalTransform();
            rectTransform.CopySizePivot(m_scrollablePanel, false);
        }

        public void SetCarouselDots(StudentHomepageButtonBehaviour buttonBehaviour)
        {
            // Dots are built at most once, and only for counts from 1 to 10; a count over 10 logs
            // an error and builds none.
            if (!m_dotsInitialized && m_carouselDot != null && buttonBehaviour.carouselDotNumber > 0)
            {
                if (buttonBehaviour.carouselDotNumber <= 10)
                {
                    var carouselDotRectTransform = m_carouselDot.transform as RectTransform;
                    var spacingVector = new Vector3(carouselDotRectTransform.rect.width, 0, 0);

                    for (int i = 0; i < buttonBehaviour.carouselDotNumber; i++)
                    {
                        var dotCopy = Instantiate(m_carouselDot);
                        dotCopy.transform.SetParent(m_carouselDotsPlaceholder);
                        (dotCopy.transform as RectTransform).ResetLocalTransform();
                        // Dots sit 1.5 widths apart and are centred on the placeholder. Example:
                        // width 20 and 3 dots give x = -30, 0, 30; with 4 dots, x = -45, -15, 15,
                        // 45.
                        dotCopy.transform.localPosition = spacingVector * 1.5f * (i - buttonBehaviour.carouselDotNumber / 2.0f + 0.5f);
                    }

                    m_dotsInitialized = true;
                }
                else
                {
                    Debug.LogError("You can't set more than 10 carousel dots");
                }
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Left empty so that direct pointer events do nothing; the scroll snap callbacks below
        /// call the base handlers instead.
        /// </summary>
        public override void OnPointerDown(PointerEventData eventData)
        {
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
        }

        public void OnPointerDown_ScrollSnap(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
        }

        public void OnPointerUp_ScrollSnap(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
        }

        #endregion
    }
}
