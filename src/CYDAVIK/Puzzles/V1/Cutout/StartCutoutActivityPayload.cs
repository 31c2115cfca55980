/*
 * Nested payloads for starting a cutout activity. They are generic over the level type, so the
 * same shape carries CutoutLevel or any other Level subclass.
 */
using System.Collections.Generic;
using CYDAVIK.ABCMouse.Activities.V1;
using Core.Utils;

namespace CYDAVIK.Puzzles.V1.Cutout
{
    /// <summary>
    /// The payload a cutout activity starts with.
    /// </summary>
    [System.Serializable]
    public class StartCutoutActivityPayload<T> where T : Level
    {
        /// <summary>
        /// This is the only field: all of the activity's data sits one level down, in the engine
        /// info.
        /// </summary>
        public CutoutEngineInfo<T> m_engineInfo;
    }

    [System.Serializable]
    public class CutoutEngineInfo<T> where T : Level
    {
        public ActivityInfo m_activityInfo;
        public CutoutContentInfo<T> m_contentInfo;
        public UnityBundleInfo m_unityBundleInfo;
    }

    [System.Serializable]
    public class CutoutContentInfo<T> where T : Level
    {
        public string m_backgroundImagePath;
        /// <summary>
        /// Level id to level.
        /// </summary>
        public Dictionary<string, T> m_levelInfo;
    }
}
