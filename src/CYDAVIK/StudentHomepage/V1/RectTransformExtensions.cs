/*
 * Extension helpers for RectTransform. One resets the local position, rotation and scale to
 * identity, each part on request. The other copies size and pivot, and optionally the anchors,
 * from another rect.
 */
using UnityEngine;

namespace CYDAVIK.StudentHomepage.V1
{
    public static class RectTransformExtensions
    {
        public static void ResetLocalTransform(this RectTransform rectTransform, bool position = true, bool rotation = true, bool scale = true)
        {
            if (position)
                rectTransform.localPosition = Vector3.zero;
            if (rotation)
                rectTransform.localRotation = Quaternion.identity;
            if (scale)
                rectTransform.localScale = Vector3.one;
        }

        public static void CopySizePivot(this RectTransform rectTransform, RectTransform source, bool anchors)
        {
            // sizeDelta is measured against the anchors, so the two rects match in size only when
            // their anchors match too; pass anchors as true for that.
            rectTransform.sizeDelta = source.sizeDelta;
            rectTransform.pivot = source.pivot;
            if (anchors)
            {
                rectTransform.anchorMin = source.anchorMin;
                rectTransform.anchorMax = source.anchorMax;
            }
        }
    }
}
