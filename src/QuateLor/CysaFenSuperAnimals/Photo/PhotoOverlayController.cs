/*
 * Plays the shutter sound and shows or hides a flash image by setting its alpha while keeping its
 * RGB.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateLor.CysaFenSuperAnimals.Photo
{
    public class PhotoOverlayController : MonoBehaviour
    {
        [SerializeField]
        private Image m_Flash;

        [SerializeField]
        private AudioSource m_AudioSource;

        public void PlayShutterSound()
        {
            m_AudioSource.Play();
        }

        public void FlashOn()
        {
            m_Flash.color = new Color(m_Flash.color.r, m_Flash.color.g, m_Flash.color.b, 255);
        }

        public void FlashOff()
        {
            // Alpha 0 hides the flash without disabling the Image.
            m_Flash.color = new Color(m_Flash.color.r, m_Flash.color.g, m_Flash.color.b, 0);
        }
    }
}
