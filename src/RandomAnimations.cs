using UnityEngine;
using System.Collections;

public class RandomAnimations : MonoBehaviour {

        [SerializeField]
        private Animator m_animator;

        private string[] m_extraAnim = { "kick", "punch" };

        // Use this for initialization
        void Start () {

                StartCoroutine(ChangeAnimation());
        }

        /// <summary>
        /// Runs for the object's lifetime, firing one of the two extra animation triggers at random
        /// intervals.
        /// </summary>
        IEnumerator ChangeAnimation() {

                while(true) {

                        if(m_animator != null) {

                                // Random.Range with ints excludes the upper bound, so every index
                                // of the array can be drawn.
                                string animToPlay =m_extraAnim[Random.Range(0, m_extraAnim.Length)];
                                m_animator.SetTrigger(animToPlay);
                        }

                        // Integer overload, so the wait is a whole 6 to 11 seconds.
                        yield return new WaitForSeconds(Random.Range(6, 12));
                }
        }
}
