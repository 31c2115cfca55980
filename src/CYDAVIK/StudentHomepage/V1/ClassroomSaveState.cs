/*
 * Keeps one string, the last classroom teacher, in PlayerPrefs under a fixed key, so it lasts
 * across runs.
 */
using UnityEngine;

namespace CYDAVIK.StudentHomepage.V1
{
    /// <summary>
    /// Remembers the classroom teacher between loads.
    /// </summary>
    public static class ClassroomSaveState
    {
        private const string LAST_TEACHER_KEY = "StudentHomepage.Classroom.LastTeacher";

        public static bool GetLastTeacher(out string teacher)
        {
            bool isSaved = PlayerPrefs.HasKey(LAST_TEACHER_KEY);
            // Checking HasKey first tells "never saved" (null and false) apart from a saved empty
            // string.
            teacher = isSaved ? PlayerPrefs.GetString(LAST_TEACHER_KEY) : null;
            return isSaved;
        }

        public static void SaveTeacher(string teacher)
        {
            PlayerPrefs.SetString(LAST_TEACHER_KEY, teacher);
        }
    }
}
