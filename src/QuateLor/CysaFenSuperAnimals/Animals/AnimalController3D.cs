/*
 * Drives a scanned 3D animal: taps cycle through four numbered animation triggers, a received
 * heart plays its own trigger and sound, and animation events call back in for sounds and
 * particles. Init is optional; without it, taps still animate but are not recorded on the user.
 */
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Animals
{
    [RequireComponent(typeof(AudioSource))]
    public class AnimalController3D : MonoBehaviour
    {
        private GameController _gameController;

        //Animation and particles
        public Animator Anim;
        public ParticleSystem HeartParticles;
        public ParticleSystem AdditionalParticles;

        //Animal sounds
        [SerializeField] private AudioClip[] m_AudioClips;

        private AudioSource _audioSource;

        //Animation count and index
        private const int AnimationCount = 4;
        private int _animationIndex;

        //Heart sound
        [SerializeField] private AudioSource m_HeartsAudioSource;

        //Initialization

        private void Start()
        {
            _audioSource = GetComponent<AudioSource>();
        }

        public void Init(GameController gameController)
        {
            _gameController = gameController;
        }

        public void PerformAction()
        {
            // A null game controller only skips recording the interaction; the animation still
            // plays.
            if (_gameController != null)
            {
                _gameController.User.InteractedWith3DAnimal();
            }

            //Play the next animation
            if (_animationIndex >= AnimationCount)
            {
                _animationIndex = 0;
            }

            Anim.SetTrigger(_animationIndex.ToString());
            _animationIndex++;
        }

        public void ReceiveHeart()
        {
            //Play the receive heart animation and sound
            Anim.SetTrigger("ReceiveHeart");
            m_HeartsAudioSource.Play();
        }

        public void PlaySound(int index)
        {
            // Out-of-range indices from an animation event are ignored rather than throwing.
            if (index >= 0 && index < m_AudioClips.Length)
            {
                _audioSource.PlayOneShot(m_AudioClips[index]);
            }
        }

        public void ShowHeartParticles()
        {
            // Stopping first makes each call restart the burst from its beginning instead of being
            // ignored while it is still running.
            if (HeartParticles.isPlaying)
            {
                HeartParticles.Stop();
            }

            HeartParticles.Play();
        }

        public void ShowAdditionalParticles()
        {
            // The additional particles are optional on a model, unlike HeartParticles, which must
            // be assigned.
            if (AdditionalParticles == null)
            {
                return;
            }

            if (AdditionalParticles.isPlaying)
            {
                AdditionalParticles.Stop();
            }

            AdditionalParticles.Play();
        }
    }
}
