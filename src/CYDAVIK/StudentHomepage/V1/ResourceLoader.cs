/*
 * Loads a Unity object by path for the student homepage views. Load switches on the static
 * loadingMode: one branch returns Resources.Load of the full path, and the other strips the path
 * to its last segment and looks the asset up in the "StudentHomepage.unity3d" bundle package. A
 * missing package ends in an error log and a null result.
 */
using System;
using CYDAVIK.Core.Bundles.V1B;
using UnityEngine;

namespace CYDAVIK.StudentHomepage.V1
{
    public class ResourceLoader
    {
        public enum LoadingMode
        {
            RESOURCES,
            ASSET_BUNDLE
        }

        static ResourceLoader()
        {
            loadingMode = LoadingMode.RESOURCES;
        }

        private const string STUDENT_HOMEPAGE_BUNDLE_ASSETS_PACKAGE_NAME = "StudentHomepage.unity3d";
        public static LoadingMode loadingMode { get; set; }

        public static UnityEngine.Object Load(string resourceName)
        {
            loadingMode = LoadingMode.RESOURCES;
            
            switch (loadingMode)
            {
                case LoadingMode.RESOURCES:
                    return Resources.Load(resourceName);
                case LoadingMode.ASSET_BUNDLE:
                    // Only the text after the last slash is used as the bundle asset name; for
                    // example, "Views/Layouts/StudentHomepageLayoutUI" becomes
                    // "StudentHomepageLayoutUI". A name without a slash is used unchanged.
                    int lastSlashIndex = resourceName.LastIndexOf("/");
                    if (lastSlashIndex != -1)
                    {
                        resourceName = resourceName.Substring(lastSlashIndex + 1);
                    }
                    BundlePackage package = BundleLoadTool.instance.GetBundlePackage<BundlePackage>(STUDENT_HOMEPAGE_BUNDLE_ASSETS_PACKAGE_NAME);
                    if (package != null)
                    {
                        UnityEngine.Object asset = package.GetAsset(resourceName);
                        // A package without the asset still returns null to the caller, after a
                        // log line, not an error.
                        if (asset == null)
                            Debug.Log("!!!!!!!!!!!!!!! " + resourceName + " is not found in bundle!");
                        return asset;
                    }
                    // A null package breaks out of the switch and falls through to the error log
                    // and null return below.
                    break;
            }

            Debug.LogError("Assets bundle is not loaded correctly. Name = " + resourceName);
            return null;
        }
    }
}
