// Stand-in for TextMeshPro (TMPro): a text with a font style and <link="id">...</link> tags, and
// the link under a point, the text's characters standing in one line of equal width across its
// rect.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
    [Flags]
    public enum FontStyles
    {
        Normal = 0,
        Bold = 1,
        Italic = 2
    }

    public class TextMeshProUGUI : Component
    {
        public string text { get; set; }
        public FontStyles fontStyle { get; set; }

        /// <summary>The characters outside tags, and the links among them.</summary>
        public TMP_TextInfo textInfo
        {
            get
            {
                TMP_TextInfo info = new TMP_TextInfo();
                List<TMP_LinkInfo> links = new List<TMP_LinkInfo>();
                foreach (Match match in Regex.Matches(text ?? "", "<link=\"([^\"]*)\">|</link>|<[^>]*>|[^<]"))
                {
                    if (match.Groups[1].Success)
                        links.Add(new TMP_LinkInfo { id = match.Groups[1].Value, first = info.characterCount });
                    else if (match.Value == "</link>" && links.Count > 0)
                        links[links.Count - 1].length = info.characterCount - links[links.Count - 1].first;
                    else if (!match.Value.StartsWith("<"))
                        info.characterCount++;
                }
                info.linkInfo = links.ToArray();
                return info;
            }
        }
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public TMP_LinkInfo[] linkInfo;
    }

    public class TMP_LinkInfo
    {
        internal string id;
        internal int first, length;

        public string GetLinkID()
        {
            return id;
        }
    }

    public static class TMP_TextUtilities
    {
        /// <summary>The index of the link holding the character under the point, else -1.</summary>
        public static int FindIntersectingLink(TextMeshProUGUI text, Vector3 position, Camera camera)
        {
            TMP_TextInfo info = text.textInfo;
            RectTransform rectTransform = (RectTransform)text.transform;
            Rect rect = rectTransform.rect;
            float left = rectTransform.position.x + rect.x;
            float bottom = rectTransform.position.y + rect.y;
            if (info.characterCount == 0 || position.y < bottom || position.y > bottom + rect.height)
                return -1;
            int index = (int)Math.Floor((position.x - left) * info.characterCount / rect.width);
            return Array.FindIndex(info.linkInfo, link => index >= link.first && index < link.first + link.length);
        }
    }
}
