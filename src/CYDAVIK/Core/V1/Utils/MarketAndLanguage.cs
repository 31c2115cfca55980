/*
 * Holds the parent and student languages as process-wide statics, each read and written through
 * its own getter and setter. Nothing here saves them, so each run starts at en_US again.
 */
using Core.Localization.LinguaFranca.Runtime;

namespace CYDAVIK.Core.V1.Utils
{
    /// <summary>
    /// The parent's and the student's languages, both en_US until set.
    /// </summary>
    public static class MarketAndLanguage
    {
        private static Language s_parentLanguage = Language.en_US;
        private static Language s_studentLanguage = Language.en_US;

        public static Language GetParentLanguage()
        {
            return s_parentLanguage;
        }

        public static void SetParentLanguage(Language language)
        {
            s_parentLanguage = language;
        }

        public static Language GetStudentLanguage()
        {
            return s_studentLanguage;
        }

        /// <summary>
        /// TranslationKeyInInspectorDump reads the student language each time it translates, so
        /// texts translated before this call keep the old language until they are translated again.
        /// </summary>
        public static void SetStudentLanguage(Language language)
        {
            s_studentLanguage = language;
        }
    }
}
