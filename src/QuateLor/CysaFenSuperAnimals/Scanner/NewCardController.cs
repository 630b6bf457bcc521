/*
 * Plays the card's assigned sound when FlyAway is called.
 */
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Scanner
{
    public class NewCardController : MonoBehaviour
    {

        [SerializeField]
        private AudioSource m_AudioSource;

        public void FlyAway()
        {
            m_AudioSource.Play();
        }
    }

}
