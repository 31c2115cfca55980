using UnityEngine;

namespace CYDAVIK.StudentHomepage.V1
{
    /// <summary>
    /// The level choice question button; the homepage only shows or hides it.
    /// </summary>
    public class CNLevelSelectorButtonBehaviour : MonoBehaviour
    {
    }
}
