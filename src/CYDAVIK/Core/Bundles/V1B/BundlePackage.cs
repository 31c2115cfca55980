using System.Collections.Generic;

namespace CYDAVIK.Core.Bundles.V1B
{
    /// <summary>
    /// The assets of one loaded bundle, by name.
    /// </summary>
    public class BundlePackage
    {
        private readonly Dictionary<string, UnityEngine.Object> m_assets = new Dictionary<string, UnityEngine.Object>();

        public UnityEngine.Object GetAsset(string name)
        {
            UnityEngine.Object asset;
            return m_assets.TryGetValue(name, out asset) ? asset : null;
        }
    }
}
