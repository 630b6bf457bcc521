/*
 * Lets the player tap acorns in the diorama: each new first-finger touch is raycast from the main
 * camera, and a hit on an object tagged Acorn hides it and plays a nut sound.
 */
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Diorama
{
    public class AcornTap : MonoBehaviour
    {
        [SerializeField]
        private AudioClip[] m_NutSounds;
        [SerializeField]
        private AudioSource m_AudioSource;
 
        private RaycastHit _hit;

        private void Update()
        {
            if (Input.touchCount <= 0 || Input.GetTouch(0).phase != TouchPhase.Began)
            {
                return;
            }

            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

            if (!Physics.Raycast(ray, out _hit) || _hit.transform.tag != "Acorn")
            {
                return;
            }
            _hit.transform.gameObject.SetActive(false);
            PlayRandomNutSound();
        }

        public void PlayRandomNutSound()
        {
            // Integer Random.Range excludes the upper bound, so only index 0 or 1 is chosen and
            // m_NutSounds needs at least two clips.
            int random = Random.Range(0, 2);
            m_AudioSource.PlayOneShot(m_NutSounds[random]);
        }
    }
}
