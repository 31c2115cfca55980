/*
 * Sizes a panel to fit its text: the text rect's height plus the top and bottom margins becomes
 * this object's LayoutElement preferred height. Start runs this once, and GetLayoutElementData can
 * be called again after the text changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LearnMoreContentSizeFitter : MonoBehaviour {
    private LayoutElement m_textPanelLayoutElement;
    private RectTransform m_textRectTransform;
    private float m_textPanelHeight;
    private float m_textContentHeight;
    public GameObject m_textGameObject;
    public float m_topMargin;
    public float m_bottomMargin;


    private void Start() {
        m_textRectTransform = m_textGameObject.GetComponent<RectTransform>();
        m_textPanelLayoutElement = GetComponent<LayoutElement>();
        GetLayoutElementData();
    }

    public void GetLayoutElementData() {
        if (m_textRectTransform != null) {
            // The rebuild comes first so that the height read below matches the current text.
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_textRectTransform);
            m_textContentHeight = m_textRectTransform.rect.height;
            m_textPanelHeight = m_textContentHeight + m_topMargin + m_bottomMargin;
            m_textPanelLayoutElement.preferredHeight = m_textPanelHeight;
        }
    }
}
