/*
 * Fills one animal's card-screen view from its Animal asset and the translator: sprites,
 * translated name, a random translated fact and the sound. Init must run before PerformAction,
 * which replays the twirl animation, plays the sound and shows a new random fact.
 */
using Utility.Translator;
using UnityEngine;
using UnityEngine.UI;

namespace QuateLor.CysaFenSuperAnimals.Animals
{
    //Holds all of the data of an animal on the card screen, like name, did you know and animations
    public class AnimalRoot : MonoBehaviour
    {
        [SerializeField] private Animal Animal;

        //UI Elements

        [SerializeField] private Image DidYouKnowImage;
        [SerializeField] private Text NameText;
        [SerializeField] private Text DidYouKnowText;
        [SerializeField] private Image AnimalSprite;

        //Animations
        [SerializeField] private Animator Animator;

        [SerializeField] private AudioSource m_AudioSource;

        public void Init(Animal animal, Translator translator)
        {
            Animal = animal;

            //Update the ui elements with the correct animal data

            DidYouKnowImage.sprite = Animal.DidYouKnowSprite;
            // Translator lists are indexed from zero and animal numbers from one, so animal 1
            // reads entry 0.
            NameText.text = translator.GetTranslatedAnimalName(animal.Number - 1);

            // Replaces FactList on the shared Animal asset itself, so later GetRandomFact calls
            // anywhere return the translated facts.
            Animal.FactList = translator.GetTranslatedAnimalFacts(animal.Number - 1).ToArray();
            DidYouKnowText.text = Animal.GetRandomFact();

            DidYouKnowText.color = animal.DidYouKnowFontColor;

            AnimalSprite.sprite = Animal.Sprite;

            m_AudioSource.clip = Animal.Sound;
        }

        public void PerformAction()
        {
            //When the animation is clicked, it plays the twirl animation
            Animator.SetTrigger("4");

            m_AudioSource.Play();

            DidYouKnowText.text = Animal.GetRandomFact();
        }
    }
}
