/*
 * A card view whose Animal property swaps the shown image to that animal's card sprite whenever it
 * is assigned.
 */
using UnityEngine.UI;
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Collection
{
    //Card object, that can be used in the collectionscreen or cardscreen
    public class Card : MonoBehaviour
    {
        //The image that will be changed to the correct animal sprite
        public Image Image;

        private Animals.Animal _animal;

        //Update the image when the animal is changed
        public Animals.Animal Animal
        {
            get { return _animal; }
            set
            {
                _animal = value;
                // Needs Image assigned and a non-null value, or the setter throws; the getter
                // never touches the image.
                Image.sprite = _animal.CardSprite;
            }
        }
    }
}
