/*
 * Empty base type for the level values in an activity's level map.
 */
namespace CYDAVIK.ABCMouse.Activities.V1
{
    [System.Serializable]
    public class Level
    {
    }
}
