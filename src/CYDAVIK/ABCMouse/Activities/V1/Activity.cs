using System.Collections.Generic;

namespace CYDAVIK.ABCMouse.Activities.V1
{
    /// <summary>
    /// An activity's data, as its start payload gives it.
    /// </summary>
    [System.Serializable]
    public class Activity
    {
        public string m_puzzleName;
        public string m_backgroundImagePath;
        public string m_bundleUrl;
        public Dictionary<string, Level> m_levels;
        public int m_numberOfLevels;
    }
}
