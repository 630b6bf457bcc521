/*
 * Serializable bundle of one card-screen entry's references, set in the inspector. NextFact and
 * NextFactIndex both read and advance the same private counter, cycling through the animal's
 * facts.
 */
using QuateLor.CysaFenSuperAnimals.Animals;
using UnityEngine.UI;

namespace QuateLor.CysaFenSuperAnimals.Collection
{
    //Holding all the data that is needed on the card screen
    [System.Serializable]
    public class CardScreenCard
    {
        public Animal Animal;
        public Text Text;

        public Image Card;
        public Image DidYouKnow;

        public string NextFact
        {
            get
            {
                int index = _nextFactIndex;

                // Wraps after the last fact. Example with four facts: successive reads return 0,
                // 1, 2, 3, then 0 again.
                if (_nextFactIndex >= Animal.FactList.Length - 1)
                {
                    _nextFactIndex = 0;
                }
                else
                {
                    _nextFactIndex++;
                }

                return Animal.FactList[index];
            }
        }

        public int NextFactIndex
        {
            get
            {
                // Shares the counter with NextFact, so reading both properties in turn skips a
                // fact.
                int index = _nextFactIndex;

                if (_nextFactIndex >= Animal.FactList.Length - 1)
                {
                    _nextFactIndex = 0;
                }
                else
                {
                    _nextFactIndex++;
                }

                return index;
            }
        }

        public UnityEngine.AudioSource AudioSource;

        /// <summary>
        /// Starts at 0; an empty FactList still resets it to 0, and the read then throws.
        /// </summary>
        private int _nextFactIndex;
    }
}
