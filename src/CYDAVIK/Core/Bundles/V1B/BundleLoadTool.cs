using System.Collections.Generic;

namespace CYDAVIK.Core.Bundles.V1B
{
    /// <summary>
    /// The asset bundle packages loaded so far, by name.
    /// </summary>
    public class BundleLoadTool
    {
        private static readonly BundleLoadTool s_instance = new BundleLoadTool();

        private readonly Dictionary<string, BundlePackage> m_packages = new Dictionary<string, BundlePackage>();

        public static BundleLoadTool instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// The package loaded under that name, or null.
        /// </summary>
        public T GetBundlePackage<T>(string name) where T : BundlePackage
        {
            BundlePackage package;
            return m_packages.TryGetValue(name, out package) ? package as T : null;
        }
    }
}
