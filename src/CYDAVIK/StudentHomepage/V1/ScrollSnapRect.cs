/*
 * Pages a horizontal row of children. Drags move the content directly. The drag end and the arrow
 * methods set one target x and turn on isLerping, and Update eases the content toward that target
 * each frame. currentPage changes as soon as a move starts, not when it lands. Init must run
 * before any swipe or arrow move, since those moves call Track on the analytics objects that Init
 * stores.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CYDAVIK.StudentHomepage.V1
{
    /// <summary>
    /// The carousel's pager. The pages are the children of m_content, each as wide as its rect, page
    /// i at x = -i * width. A drag moves the content, and its end snaps to the nearest page.
    /// </summary>
    public class ScrollSnapRect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Within a quarter unit of the target, the content jumps onto it and easing stops; Lerp on
        /// its own would only keep approaching.
        /// </summary>
        private const float SNAP_DISTANCE = 0.25f;

        [SerializeField] private RectTransform m_content;
        [SerializeField] private float m_lerpSpeed = 10f;

        public Action<PointerEventData> AdditionalFunctionForEventTrigger_PointerDown;
        public Action<PointerEventData> AdditionalFunctionForEventTrigger_PointerUp;

        private AnalyticsObject m_arrowsAnalytics;
        private AnalyticsObject m_swipeAnalytics;
        private float m_targetX;

        public int currentPage { get; private set; }
        public bool isDragging { get; private set; }
        public bool isLerping { get; private set; }

        private float pageWidth
        {
            // Read from the first child on every call. With no children, GetChild throws.
            get { return ((RectTransform)m_content.GetChild(0)).rect.width; }
        }

        public void Init(AnalyticsObject arrowsAnalytics, AnalyticsObject swipeAnalytics)
        {
            m_arrowsAnalytics = arrowsAnalytics;
            m_swipeAnalytics = swipeAnalytics;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (AdditionalFunctionForEventTrigger_PointerDown != null)
                AdditionalFunctionForEventTrigger_PointerDown(eventData);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (AdditionalFunctionForEventTrigger_PointerUp != null)
                AdditionalFunctionForEventTrigger_PointerUp(eventData);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            isDragging = true;
            // Stops any easing in progress so that Update does not pull against the finger.
            isLerping = false;
        }

        public void OnDrag(PointerEventData eventData)
        {
            // Only x moves. The pointer's screen delta is added straight to the local position.
            m_content.localPosition += new Vector3(eventData.delta.x, 0, 0);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            isDragging = false;
            // Rounds the content offset to a page index, then clamps it. For example, with width
            // 800 and x = -1300, 1300/800 = 1.625 rounds to page 2. With x = 200, -0.25 rounds to
            // 0.
            int page = Math.Clamp(Mathf.RoundToInt(-m_content.localPosition.x / pageWidth), 0, m_content.childCount - 1);
            // Swipe analytics fire only when the page changes; a drag that ends on the same page
            // still snaps back.
            if (page != currentPage)
                m_swipeAnalytics.Track();
            LerpToPage(page);
        }

        /// <summary>
        /// For the right arrow.
        /// </summary>
        public void NextScreen()
        {
            // On the last page this does nothing and tracks nothing.
            if (currentPage < m_content.childCount - 1)
            {
                LerpToPage(currentPage + 1);
                m_arrowsAnalytics.Track();
            }
        }

        /// <summary>
        /// For the left arrow.
        /// </summary>
        public void PreviousScreen()
        {
            if (currentPage > 0)
            {
                LerpToPage(currentPage - 1);
                m_arrowsAnalytics.Track();
            }
        }

        private void LerpToPage(int page)
        {
            currentPage = page;
            // For example, page 2 at width 800 gives a target of -1600.
            m_targetX = -page * pageWidth;
            isLerping = true;
        }

        private void Update()
        {
            if (!isLerping)
                return;
            Vector3 position = m_content.localPosition;
            // Lerp clamps t to [0, 1]. At speed 10 and 0.016 s per frame, each frame closes 16% of
            // the remaining gap. At a deltaTime of 0.1 s or more, the content arrives in a single
            // step.
            position.x = Mathf.Lerp(position.x, m_targetX, m_lerpSpeed * Time.deltaTime);
            if (Mathf.Abs(position.x - m_targetX) < SNAP_DISTANCE)
            {
                position.x = m_targetX;
                isLerping = false;
            }
            m_content.localPosition = position;
        }
    }
}
