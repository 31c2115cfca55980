/*
 * Turns pointer input on a homepage button into either a click or a tap-and-hold, and forwards it
 * to the actions that Awake binds from the serialized behaviour. Pointer down records the touch
 * position, plays the press animation with a random tilt, and starts CoTapAndHold. That coroutine
 * sets m_isSwipe or m_isTapAndHold, and pointer up reads those flags to decide whether to fire the
 * click. The placement helpers reparent given rect transforms under the view's placeholder and
 * limiter rects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.Localization.LinguaFranca.Runtime;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

namespace CYDAVIK.StudentHomepage.V1
{
    /// <summary>
    /// Student homepage button view.
    /// </summary>
    public class StudentHomepageButtonView : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public System.Action m_OnButtonClicked;
        public System.Action m_OnButtonTapAndHold;

        [SerializeField] private Animation m_onClickAnimation;
        [SerializeField] private RectTransform m_backgroundPlaceholder;
        [SerializeField] private RectTransform m_backgroundLimiter;
        [SerializeField] private RectTransform m_characterPlaceholder;
        [SerializeField] private RectTransform m_characterLimiter;
        [SerializeField] private Image m_buttonBackgroundSprite;
        [SerializeField] private string m_GoToName;
        [SerializeField, TranslationKeyIsValueInInspector("student_homepage")]
        private TextMeshProUGUI m_label = null;
        [SerializeField] private GameObject m_ticket;
        [SerializeField] private TextMeshProUGUI m_ticketLabel;

        [SerializeField] private StudentHomepageButtonBehaviour m_buttonBehaviour;

        private bool m_isTapAndHold = false;
        private bool m_isSwipe = false;

        #region Properties
        public Image background
        {
            get { return m_buttonBackgroundSprite; }
            set { m_buttonBackgroundSprite = value; }
        }

        public virtual Image characterMaskImage
        {
            get { return null; }
        }

        private Vector2 touchPosition { get; set; }
        #endregion

        #region Behaviour callbacks
        private void Awake()
        {
            // If the behaviour is not tap-animated, clearing the animation makes both pointer
            // handlers skip the clip and the rotation tween.
            if (!m_buttonBehaviour.isTapAnimated)
                m_onClickAnimation = null;
            // Awake reads m_buttonBehaviour, so it must be assigned in the inspector before the
            // object wakes.
            m_OnButtonClicked = m_buttonBehaviour.OnClickHandler;
            m_OnButtonTapAndHold = m_buttonBehaviour.TapAndHoldHandler;
        }

        private void OnEnable()
        {
            // Resets any tilt or scale left by an earlier press, so the button starts upright each
            // time it is enabled.
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }
        #endregion

        #region Public methods
        public virtual void Init(StudentHomepageButtonBehaviour buttonBehaviour)
        {
            // The ticket is driven by the serialized m_buttonBehaviour field.
            InitTicket(m_buttonBehaviour);
        }

        void InitTicket(StudentHomepageButtonBehaviour buttonBehaviour)
        {
            if (m_ticket != null && m_ticketLabel != null)
            {
                // The ticket shows only for non-empty text, but the label is set in both cases.
                m_ticket.SetActive(!String.IsNullOrEmpty(buttonBehaviour.ticketText));
                m_ticketLabel.text = buttonBehaviour.ticketText;
            }
        }

        public virtual void SetButtonPosition(RectTransform buttonTransform)
        {
            buttonTransform.SetParent(m_backgroundPlaceholder, false);
        }

        public virtual void SetParentToBackgroundLimiter(RectTransform rectTransform)
        {
            rectTransform.SetParent(m_backgroundLimiter, false);
            rectTransform.ResetLocalTransform(false, false, true);
        }

        public void SetParentToCharacterLimiter(RectTransform rectTransform, bool rebase = false)
        {
            // Without rebase the rect keeps its world position under the new parent; with rebase
            // it is reset and sized and pivoted like the limiter.
            rectTransform.SetParent(m_characterLimiter);
            if (rebase)
            {
                rectTransform.ResetLocalTransform();
                rectTransform.CopySizePivot(m_characterLimiter, false);
            }
        }
        #endregion

        #region PointerEvents
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            m_isTapAndHold = false;
            m_isSwipe = false;

            touchPosition = eventData.position;

            // Set used to prevent other events
            eventData.Use();

            // Animations on click
            if (m_onClickAnimation != null)
            {
                m_onClickAnimation.clip = m_onClickAnimation.GetClip("BaseButtonOnClickAnimation");
                m_onClickAnimation.Play();
                ButtonRotationAnimation(rotationAngle);
            }

            // The coroutine is started by name so that OnPointerUp can stop it by the same name.
            StartCoroutine("CoTapAndHold");
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            // Stopping here means a release before 0.5 s leaves both flags false, so the click
            // fires.
            StopCoroutine("CoTapAndHold");

            // Animations on release
            if (m_onClickAnimation != null)
            {
                m_onClickAnimation.clip = m_onClickAnimation.GetClip("BaseButtonOnReleaseAnimation");
                m_onClickAnimation.Play();
                ButtonRotationRestoreDefaultAnimation();
            }

            // Example: a press that moves 60 px sideways sets m_isSwipe, and a press held 0.5 s
            // sets m_isTapAndHold and already fired the hold action; in both cases no click is
            // sent.
            if (!m_isTapAndHold && !m_isSwipe)
            {
                m_OnButtonClicked();
            }
        }

        TweenCallback ButtonRotationAnimation(float angle)
        {
            // Tweens the z rotation to the given angle over 0.14 s; the returned callback is
            // always null.
            transform.DORotate(new Vector3(0, 0, angle), 0.14f);
            return null;
        }

        TweenCallback ButtonRotationRestoreDefaultAnimation()
        {
            transform.DORotate(Vector3.zero, 0.14f);
            return null;
        }

        private float rotationAngle
        {
            // Each read gives a new random tilt between -5 and 5 degrees.
            get { return UnityEngine.Random.Range(-5f, 5f); }
        }

        protected IEnumerator CoTapAndHold()
        {
            var time = 0.0f;
            var holdDuration = 0.5f;

            // Each frame adds Time.deltaTime until 0.5 s pass. Only horizontal motion counts: with
            // a press at x = 100 and the mouse at x = 151, the gap of 51 is over 50, so the press
            // becomes a swipe and the coroutine ends without the hold action.
            while (time < holdDuration)
            {
                if (Mathf.Abs(Input.mousePosition.x - touchPosition.x) > 50)
                {
                    m_isSwipe = true;
                    m_isTapAndHold = false;
                    yield break;
                }
                time += Time.deltaTime;
                yield return null;
            }

            // Reaching here means the hold lasted 0.5 s without a swipe, so the hold action fires
            // before release.
            m_isTapAndHold = true;
            m_isSwipe = false;
            m_OnButtonTapAndHold();
        }
        #endregion

        private void OnDestroy()
        {
            // Clears the bound actions so the behaviour's handlers are no longer referenced after
            // destroy.
            m_OnButtonClicked = null;
            m_OnButtonTapAndHold = null;
        }
    }
}
