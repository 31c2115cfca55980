/*
 * Plays a one-shot hand-cursor hint and hides itself when the hint is done. Awake stores the
 * instance in a static property and deactivates the object, so instance is set only after the
 * object has woken. Play shows the object, waits one second, shows the cursor and starts its
 * animation. CoShutdownTimer checks the animation every frame; when it stops, it invokes
 * OnAnimationEnd and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CYDAVIK.StudentHomepage.V1
{
    public class StudentHomepageTutorial : MonoBehaviour
    {
        public static StudentHomepageTutorial instance { get; set; }

        [SerializeField] private GameObject m_cursor;
        [SerializeField] private Animation m_cursorAnimation;

        public delegate void OnAnimationEndDelegate();
        public OnAnimationEndDelegate OnAnimationEnd;

        private void Awake()
        {
            instance = this;
            m_cursor.SetActive(false);
            // The tutorial starts hidden; Play is what shows it again.
            gameObject.SetActive(false);
        }

        public void HideCursor()
        {
            m_cursor.SetActive(false);
        }

        public void Play()
        {
            gameObject.SetActive(true);

            m_cursor.SetActive(false);

            StartCoroutine("CoHandAnimationDelay");
        }

        IEnumerator CoHandAnimationDelay()
        {
            yield return new WaitForSeconds(1.0f);

            m_cursor.SetActive(true);

            m_cursorAnimation.Play();
            StartCoroutine("CoShutdownTimer");
        }

        IEnumerator CoShutdownTimer()
        {
            while (true)
            {
                // Polled once per frame. Deactivating the object also stops its coroutines, so the
                // loop ends there.
                if (!m_cursorAnimation.isPlaying)
                {
                    if (OnAnimationEnd != null)
                        OnAnimationEnd();

                    gameObject.SetActive(false);
                    break;
                }
                yield return null;
            }
        }
    }
}
