/*
 * Relays animation events from a 3D animal's model to its AnimalController3D, which plays the
 * sound or particles. Unity calls these private methods by name from event markers in the
 * animation clips.
 */
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Animals
{
    public class AnimalAnimationController3D : MonoBehaviour
    {
        [SerializeField] private AnimalController3D m_AnimalController3D;

        private void Start()
        {
            if (m_AnimalController3D == null)
            {
                // If no controller is assigned in the inspector, the first active
                // AnimalController3D found in the scene is used instead.
                m_AnimalController3D = FindObjectOfType<AnimalController3D>();
            }
        }

        //Methods that are called by the animation event in the animations of the 3D animals

        private void PlaySound(int index)
        {
            // The index is checked against the clip array in AnimalController3D.PlaySound, so a
            // bad index in an event plays nothing.
            m_AnimalController3D.PlaySound(index);
        }

        private void ShowHeartParticles()
        {
            m_AnimalController3D.ShowHeartParticles();
        }

        private void ShowAdditionalParticles()
        {
            m_AnimalController3D.ShowAdditionalParticles();
        }
    }
}
