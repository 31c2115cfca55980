/*
 * Sets this object's LayoutElement to the height the scroll view has left over: the scroll view
 * height minus the parent rect's height, worked out once, 0.1 seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutElementHeightFitter : MonoBehaviour {
    public RectTransform scrollViewGameObject;
    private float m_heightScrollView;
    private float m_heightContent;
    private float m_newHeight;

    private RectTransform m_contentRect;

    private void Start() {
        // This only logs, and FixHeight is still scheduled.
        if (scrollViewGameObject == null) {
            Debug.LogError("Parent Object is null");
        }

        Invoke("FixHeight", 0.1f); // для поправки размера грида
    }

    public void FixHeight() {
        var layoutElement = GetComponent<LayoutElement>();

        m_contentRect = transform.parent.GetComponent<RectTransform>();


        m_heightScrollView = scrollViewGameObject.rect.height;

        m_heightContent = m_contentRect.rect.height;

        // For example, a scroll view of 800 with a parent of 650 gives a preferred height of 150.
        m_newHeight = m_heightScrollView - m_heightContent;

        layoutElement.preferredHeight = m_newHeight;
    }
}
