using System.Collections.Generic;

namespace CYDAVIK.Core.V1.Utils
{
    public static class Constants
    {
        public static class Homepage
        {
            /// <summary>
            /// A teacher's index picks its sprite in both grade lists: keep the three lists in the
            /// same order.
            /// </summary>
            public static readonly List<string> ClassroomTeacherCharacterKeys = new List<string> { "TEACHER_1", "TEACHER_2", "TEACHER_3" };
            public static readonly List<string> PreKClassroomCharactersSpriteNames = new List<string> { "classroom_k_teacher_1", "classroom_k_teacher_2", "classroom_k_teacher_3" };
            public static readonly List<string> FirstGradeClassroomCharactersSpriteNames = new List<string> { "classroom_1_teacher_1", "classroom_1_teacher_2", "classroom_1_teacher_3" };
        }
    }
}
