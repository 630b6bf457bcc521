/*
 * Shows a newly earned badge: Init sets its sprite, then the SlamDown coroutine, which the caller
 * must start, plays the particle effect and destroys the badge object once every particle has
 * died.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace QuateLor.CysaFenSuperAnimals.Badges
{
    [RequireComponent(typeof(AudioSource))]
    public class NewBadge : MonoBehaviour
    {
        [SerializeField] private ParticleSystem m_ParticleSystem;
        [SerializeField] private Image m_Image;

        public void Init(Sprite badgeSprite)
        {
            m_Image.sprite = badgeSprite;
        }

        public IEnumerator SlamDown()
        {
            //Play the particle fx
            m_ParticleSystem.Play();

            //Wait for the particles to stop
            while (m_ParticleSystem.IsAlive())
            {
                yield return null;
            }

            //Destroy this gameObject
            Destroy(gameObject);
        }
    }
}
