/*
 * Holds the tracked target, animal and id for a card pack. PerformAction plays the three confetti
 * particle systems and has the pack's animation controller play the tap sounds. It then asks the
 * GameController to start the new-card sequence with the stored values.
 */
using UnityEngine;
using QuateLor.CysaFenSuperAnimals.Animals;
using Vuforia;

namespace QuateLor.CysaFenSuperAnimals.Scanner
{
    public class CardPackController : MonoBehaviour
    {
        #region Public Variables
        public Animator Anim;
        public GameObject CardPackObject;

        public ParticleSystem p1;
        public ParticleSystem p2;
        public ParticleSystem p3;
        #endregion

        #region Private Variables
        private TrackableBehaviour _at;
        private Animal _animal;

        private int _id;
        private GameController _gc;
        #endregion



        #region Public Methods

        public void Awake()
        {
            _gc = FindObjectOfType<GameController>();
        }

        /// <summary>
        /// Must run before PerformAction, or the game controller receives unset values.
        /// </summary>
        public void Init(TrackableBehaviour at, Animal animal, int id)
        {
            _at = at;
            _animal = animal;
            _id = id;
        }

        public void PerformAction()
        {
            //Play Confetti Explosion
            p1.Play();
            p2.Play();
            p3.Play();

            //Play Pack Animation
            CardPackObject.GetComponent<CardPackAnimationController>().Tap();


            //Prepare new card for displaying post-animation(After a Delay)
            _gc.TriggerNewCardSequence(_at, _animal, _id);
        }
        #endregion
    }

}
