/*
 * Connects one homepage button's view and behaviour and chooses the sprite pair for the behaviour.
 * Init gives the view to the behaviour, initialises the behaviour with the market location, and
 * passes it a key and value sprite-name pair. The view's Init runs one frame later. Only CLASSROOM
 * buttons get names; they come from the homepage payload's teacher or at random, and the teacher
 * choice is saved for later runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.Localization.LinguaFranca.Runtime;
using CYDAVIK.Core.V1.Utils;
using UnityEngine;
using StudentHomepage = CYDAVIK.StudentHomepage.V1.StudentHomepage;

namespace CYDAVIK.StudentHomepage.V1
{
    public class StudentHomepageButtonViewController : MonoBehaviour
    {
        [SerializeField] private StudentHomepageButtonView m_view = null;
        [SerializeField] private StudentHomepageButtonBehaviour m_behaviour = null;

        [SerializeField] private StudentHomepageButtonType m_buttonType = StudentHomepageButtonType.BASICS;

        /// <summary>
        /// Scans the scene's controllers and returns the first with the given button type, or null
        /// if none match.
        /// </summary>
        public static StudentHomepageButtonViewController Find(StudentHomepageButtonType buttonType)
        {
            var controllers = GameObject.FindObjectsOfType<StudentHomepageButtonViewController>();

            for (int i = 0; i < controllers.Length; i++)
            {
                if (controllers[i].m_buttonType == buttonType)
                {
                    return controllers[i];
                }
            }

            return null;
        }

        public void Init(StudentHomepage.School schoolType, MarketLocation marketLocation)
        {
            // If the view or the behaviour is unassigned, nothing is set up, not even sprites.
            if (m_view != null && m_behaviour != null)
            {
                m_behaviour.view = m_view;
                m_behaviour.Init(marketLocation);
                m_behaviour.ChangeSprites(GetSpriteNamesByButtonType(m_buttonType, schoolType));
                StartCoroutine(InitView(m_behaviour));
            }
        }

        private IEnumerator InitView(StudentHomepageButtonBehaviour behaviour)
        {
            // Skip one frame, because Awake() method is executed only in the next frame after gameObject activation.
            yield return null;
            m_view.Init(behaviour);
        }

        public void UpdateSprites(StudentHomepage.School schoolType)
        {
            m_behaviour.ChangeSprites(GetSpriteNamesByButtonType(m_buttonType, schoolType));
        }

        KeyValuePair<string, string> GetSpriteNamesByButtonType(StudentHomepageButtonType buttonType, StudentHomepage.School schoolType)
        {
            string newKeyToGet = null;
            string newValueToGet = null;

            // Every button type except CLASSROOM returns a pair of nulls.
            switch (buttonType)
            {
                case StudentHomepageButtonType.CLASSROOM:
                    GetClassroomTeacherSpriteNames(schoolType, out newKeyToGet, out newValueToGet);
                    break;
            }

            return new KeyValuePair<string, string>(newKeyToGet, newValueToGet);
        }

        void GetClassroomTeacherSpriteNames(StudentHomepage.School schoolType, out string key, out string value)
        {
            StudentHomepageInfoPayload studentHomepagePayload = StudentHomepageControl.homepagePayload;
            key = null;
            value = null;

            // With no payload, PRE_K and FIRST_GRADE get a random character, and INTERNATIONAL
            // keeps both values null.
            if (studentHomepagePayload == null)
            {
                if (schoolType == StudentHomepage.School.PRE_K)
                {
                    key = "classroom_k_images_student_homepage";
                    value = GetRandomFromList(Constants.Homepage.PreKClassroomCharactersSpriteNames);
                }

                if (schoolType == StudentHomepage.School.FIRST_GRADE)
                {
                    key = "classroom_1_images_student_homepage";
                    value = GetRandomFromList(Constants.Homepage.FirstGradeClassroomCharactersSpriteNames);
                }
            }
            else
            {
                // The international teacher yields a null key and value.
                if (studentHomepagePayload.m_teacher == "TEACHER_INTERNATIONAL")
                {
                    return;
                }
                var teacherToGet = studentHomepagePayload.m_teacher;
                if (studentHomepagePayload.m_teacher == "TEACHER_RANDOM")
                {
                    // For a random teacher, the last saved teacher is reused if one exists;
                    // otherwise one is drawn from the key list.
                    var isTeacherSavedAvailable = ClassroomSaveState.GetLastTeacher(out teacherToGet);
                    if (!isTeacherSavedAvailable)
                        teacherToGet = GetRandomFromList(Constants.Homepage.ClassroomTeacherCharacterKeys);
                }
                
                // Saving on every call makes a later random request return this same teacher.
                ClassroomSaveState.SaveTeacher(teacherToGet);

                // The teacher's index in the key list also indexes both sprite-name lists, so the
                // three lists must stay in the same order. An unknown teacher gives -1, and the
                // key and value stay null.
                var index = Constants.Homepage.ClassroomTeacherCharacterKeys.FindIndex(teacherKey => teacherKey == teacherToGet);
                if (index >= 0)
                {
                    if (schoolType == StudentHomepage.School.PRE_K)
                    {
                        key = "classroom_k_images_student_homepage";
                        value = Constants.Homepage.PreKClassroomCharactersSpriteNames[index];
                    }

                    if (schoolType == StudentHomepage.School.FIRST_GRADE)
                    {
                        key = "classroom_1_images_student_homepage";
                        value = Constants.Homepage.FirstGradeClassroomCharactersSpriteNames[index];
                    }
                }
            }
        }

        /// <summary>
        /// A new System.Random is made on each call. On an empty list Next(0) returns 0, and the
        /// indexer throws.
        /// </summary>
        T GetRandomFromList<T>(List<T> list)
        {
            var random = new System.Random();
            var number = random.Next(list.Count);
            return list[number];
        }
    }
}
