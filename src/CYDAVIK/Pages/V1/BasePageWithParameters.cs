using UnityEngine;

namespace CYDAVIK.Pages.V1
{
    /// <summary>
    /// Base of the app's pages.
    /// </summary>
    public class BasePageWithParameters : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }
    }
}
