/*
 * Scales its own transform so that content of height m_charReferenceHeight fills this
 * RectTransform's height. Init waits a frame before each try and tries up to 11 times to get the
 * RectTransform.
 */
using System.Collections;
using System.Collections.Generic;
using CYDAVIK.Core.V1.Utils;
using UnityEngine;

public class StudentHomePage_CharScaler : MonoBehaviour
{
    const int MAX_TRY_NUM = 10;

    public float m_charReferenceHeight;

    RectTransform m_contentRect;
    float m_scaleFactor;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Init());
    }

    IEnumerator Init()
    {
        int currentTryNum = 0;
        do
        {
            // Yielding first lets layout run before the rect height is read.
            yield return null;
            m_contentRect = GetComponent<RectTransform>();
            currentTryNum++;
        }
        while (m_contentRect == null && currentTryNum <= MAX_TRY_NUM);
        // A zero reference height is skipped to avoid dividing by zero; for example, a rect height
        // of 600 and a reference of 400 give a scale of 1.5 on x and y.
        if (m_contentRect != null && m_charReferenceHeight != 0)
        {
            m_scaleFactor = m_contentRect.rect.height / m_charReferenceHeight;
            transform.localScale = new Vector3(m_scaleFactor, m_scaleFactor, 1f);
        }
    }
}
