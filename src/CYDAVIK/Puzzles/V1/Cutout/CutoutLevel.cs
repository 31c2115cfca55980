/*
 * Level type for cutout activities; it adds no fields to Level.
 */
using CYDAVIK.ABCMouse.Activities.V1;

namespace CYDAVIK.Puzzles.V1.Cutout
{
    [System.Serializable]
    public class CutoutLevel : Level
    {
    }
}
