namespace CYDAVIK.StudentHomepage.V1
{
    /// <summary>
    /// What the homepage is opened with. m_teacher is a teacher key, "TEACHER_RANDOM" or
    /// "TEACHER_INTERNATIONAL".
    /// </summary>
    [System.Serializable]
    public class StudentHomepageInfoPayload
    {
        public string m_teacher;
        public LevelSelectorInfo m_levelSelectorInfo;
    }

    [System.Serializable]
    public class LevelSelectorInfo
    {
        public bool m_showUpgradeButton;
    }
}
