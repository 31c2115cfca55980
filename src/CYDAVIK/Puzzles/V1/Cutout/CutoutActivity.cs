/*
 * Builds a cutout puzzle activity from its start payload by copying the activity name, the
 * background file name, the first bundle path and the level table into fields it inherits from
 * Activity.
 */
using System.Linq;
using CYDAVIK.ABCMouse.Activities.V1;
using Core.Utils;

namespace CYDAVIK.Puzzles.V1.Cutout
{
    [System.Serializable]

    public class CutoutActivity : Activity
    {
       
        public CutoutActivity(StartCutoutActivityPayload<CutoutLevel> puzzlePayload) 
        {
            this.m_puzzleName = puzzlePayload.m_engineInfo.m_activityInfo.m_name;
            // Keeps only the bare file name, so "art/bg_forest.png" becomes "bg_forest".
            this.m_backgroundImagePath = System.IO.Path.GetFileNameWithoutExtension(puzzlePayload.m_engineInfo.m_contentInfo.m_backgroundImagePath);
            // ElementAt(0) throws if there are no bundle paths.
            this.m_bundleUrl = puzzlePayload.m_engineInfo.m_unityBundleInfo.m_bundlePaths.Values.ElementAt(0);
            this.m_levels = puzzlePayload.m_engineInfo.m_contentInfo.m_levelInfo.ToDictionary( k =>k.Key, k=>(Level)k.Value);
            m_numberOfLevels = puzzlePayload.m_engineInfo.m_contentInfo.m_levelInfo.Count;
        } 

    }
}
