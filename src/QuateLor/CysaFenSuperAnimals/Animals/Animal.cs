/*
 * Stores one animal's card data as a ScriptableObject asset: identity, classification enums, media
 * for the card and 3D screens, and facts picked at random.
 */
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Animals
{
    //Animal data
    public class Animal : ScriptableObject
    {
        public int Number;
        public string Name;
        public Animals.Category Category;
        public int IndexInCategory;
        public Animals.Status Status;
        public Animals.Class Class;
        public Animals.Habitat Habitat;
        public Animals.Diet Diet;
        public bool IsBigFive;

        //Media files
        public AudioClip Sound;
        public Sprite Sprite;
        public Sprite CardSprite;
        public Sprite DidYouKnowSprite;
        public Color DidYouKnowFontColor;
        public string[] FactList = new string[4];

        public string GetRandomFact()
        {
            // The int overload of Random.Range excludes its maximum, so every index from 0 to
            // Length - 1 can come out; FactList must not be empty.
            return FactList[Random.Range(0, FactList.Length)];
        }
    }
}
