/*
 * Switches a panel between a short text with a "Learn_More" link and a long text with a "Less"
 * link. A click on either text finds the TMP link under the mouse through the content camera. If
 * the animator is in the matching hold state, isOpen flips, the text being shown moves to last
 * sibling, and ResetLayout sets the LayoutElement's minimum height from that text's sizeDelta.
 * OnDisable puts the panel back in the short state and rebinds the animator.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MediumRowCells_VerticalPanel_LearnMore : MonoBehaviour {
    #region SerializeField

    [SerializeField] private Camera m_contentCamera;
    [SerializeField] private Animator m_learnMoreAnimator;
    [SerializeField] private TextMeshProUGUI m_shortTextPro_withLearnMore;
    [SerializeField] private TextMeshProUGUI m_longTextPro;
    [SerializeField] private RectTransform m_transform_shortTextWithLearnMore;
    [SerializeField] private RectTransform m_transform_longText;
    [SerializeField] private LayoutElement m_currentLayoutElement;
    [SerializeField] private LearnMoreSizeChangeDetector m_shortTextWithLearnMore_changeDetector;
    [SerializeField] private LearnMoreSizeChangeDetector m_shortTextWithoutLearnMore_changeDetector;
    [SerializeField] private LearnMoreSizeChangeDetector m_longText_changeDetector;

    #endregion

    /// <summary>
    /// GetMinHeights fills these from sizeDelta.y each time the layout is reset.
    /// </summary>
    private float m_minHeight_shortTextWithLearnMore;
    private float m_minHeight_longText;
    /// <summary>
    /// True while the long text is shown, and it decides which minimum height ResetLayout applies.
    /// </summary>
    private bool m_isShowingLongText;

    #region Unity Methods

    private void Start() {
        StartCoroutine(Init());
    }

    /// <summary>
    /// Waits one frame, so the first ResetLayout reads sizes after the first frame rather than
    /// during Start.
    /// </summary>
    private IEnumerator Init() {
        yield return null;

        ResetLayout();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// A null camera keeps the current one, and without any camera the click handlers do nothing.
    /// </summary>
    public void SetContentCamera(Camera _camera) {
        if (_camera != null)
            m_contentCamera = _camera;
    }

    public void OnShortTextClick() {
        if (m_contentCamera != null && m_shortTextPro_withLearnMore != null) {
            var linkIndex_shortTextWithLearnMore = TMP_TextUtilities.FindIntersectingLink(
                m_shortTextPro_withLearnMore, Input.mousePosition, m_contentCamera);
            // -1 means the mouse is over no link.
            if (linkIndex_shortTextWithLearnMore != -1) {
                switch (m_shortTextPro_withLearnMore.textInfo.linkInfo[linkIndex_shortTextWithLearnMore].GetLinkID()) {
                    case "Learn_More":
                        // Opens only from the closed hold state while isOpen is false, so clicks
                        // during a transition are ignored.
                        if (m_learnMoreAnimator.GetCurrentAnimatorStateInfo(0).IsName("DrawerLessHold") &&
                            !m_learnMoreAnimator.GetBool("isOpen")) {
                            m_learnMoreAnimator.SetBool("isOpen", true);
                            m_isShowingLongText = true;
                            // The last sibling is drawn on top, so the long text covers the short
                            // one.
                            m_transform_longText.SetAsLastSibling();
                            ResetLayout();
                        }

                        break;
                }
            }
        }
    }

    public void OnLongTextClick() {
        if (m_contentCamera != null && m_longTextPro != null) {
            var linkIndex_longText =
                TMP_TextUtilities.FindIntersectingLink(m_longTextPro, Input.mousePosition, m_contentCamera);
            if (linkIndex_longText != -1) {
                switch (m_longTextPro.textInfo.linkInfo[linkIndex_longText].GetLinkID()) {
                    case "Less":
                        // Mirrors the open check: the panel closes only from the open hold state
                        // while isOpen is true.
                        if (m_learnMoreAnimator.GetCurrentAnimatorStateInfo(0).IsName("DrawerLearnMoreHold") &&
                            m_learnMoreAnimator.GetBool("isOpen")) {
                            m_learnMoreAnimator.SetBool("isOpen", false);
                            m_isShowingLongText = false;
                            m_transform_shortTextWithLearnMore.SetAsLastSibling();
                            ResetLayout();
                        }

                        break;
                }
            }
        }
    }

    public void GetMinHeights() {
        if (m_transform_shortTextWithLearnMore != null)
            m_minHeight_shortTextWithLearnMore = m_transform_shortTextWithLearnMore.sizeDelta.y;
        if (m_transform_longText != null)
            m_minHeight_longText = m_transform_longText.sizeDelta.y;
    }

    /// <summary>
    /// Min heights are read again each time, so any size change since the last call is picked up,
    /// and ForceUpdateCanvases applies the new minimum at once.
    /// </summary>
    public void ResetLayout() {
        GetMinHeights();

        if (m_isShowingLongText) {
            if (m_currentLayoutElement != null)
                m_currentLayoutElement.minHeight = m_minHeight_longText;
        }
        else {
            if (m_currentLayoutElement != null)
                m_currentLayoutElement.minHeight = m_minHeight_shortTextWithLearnMore;
        }
        Canvas.ForceUpdateCanvases();
    }

    /// <summary>
    /// Leaves the panel closed, so it shows the short text when enabled again, and Rebind resets
    /// the animator.
    /// </summary>
    public void OnDisable() {
        GetMinHeights();

        if (m_currentLayoutElement != null)
            m_currentLayoutElement.minHeight = m_minHeight_shortTextWithLearnMore;
        m_isShowingLongText = false;
        m_transform_shortTextWithLearnMore.SetAsLastSibling();
        m_learnMoreAnimator.Rebind();
    }
    #endregion
}
