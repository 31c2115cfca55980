// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): camera, canvas and the UI
// components the scripts use. There is no layout engine: a rect is as big as its sizeDelta.
namespace UnityEngine
{
    public class Camera : Component
    {
    }

    public class Canvas : Component
    {
        public static void ForceUpdateCanvases()
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Component
    {
        public string text { get; set; }
        public Color color { get; set; }
    }

    public class LayoutElement : Component
    {
        public float minHeight { get; set; }
        public float preferredHeight { get; set; }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
