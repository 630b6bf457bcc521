/*
 * Plays the card pack's sounds. Enter starts the enter and shuffle clips, Shuffle replays the
 * shuffle clip, and Tap stops both before playing the tap clip.
 */
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Scanner
{
    public class CardPackAnimationController : MonoBehaviour
    {

        [SerializeField]
        private AudioSource m_EnterAudioSource;

        [SerializeField]
        private AudioSource m_ShuffleAudioSource;

        [SerializeField]
        private AudioSource m_TapAudioSource;

        public void Enter()
        {
            m_EnterAudioSource.Play();
            m_ShuffleAudioSource.Play();
        }

        public void Shuffle()
        {
            m_ShuffleAudioSource.Play();
        }

        public void Tap()
        {
            m_EnterAudioSource.Stop();
            m_ShuffleAudioSource.Stop();
            m_TapAudioSource.Play();
        }
    }
}
