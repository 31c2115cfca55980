using System.Collections.Generic;

namespace Core.Utils
{
    [System.Serializable]
    public class UnityBundleInfo
    {
        /// <summary>
        /// Bundle name to path.
        /// </summary>
        public Dictionary<string, string> m_bundlePaths;
    }
}
