/*
 * Shows one deck per category, nine in all, each summarising how many of its twelve animals the
 * player has collected. OnEnable rebuilds every deck each time the screen turns on, with the last
 * three collected cards on top, the deck's animator enabled when any are new, and a progress bar
 * with an "n /12" label. Tapping a deck creates card copies stacked on it in the transfer layer,
 * switches to that category's screen and hands the copies to CategoryScreenController.Initialize,
 * which flies them into their slots.
 */
using System;
using QuateLor.CysaFenSuperAnimals.Animals;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace QuateLor.CysaFenSuperAnimals.Collection
{
    /// <summary>
    /// Links a category to its deck on this screen and to the screen opened from it.
    /// </summary>
    [Serializable]
    public class CollectionScreenCategory
    {
        public Category Category;
        public CollectionScreenCategoryDeck Deck;
        public CategoryScreenController CategoryScreen;
    }

    public class CollectionScreenCategoryDeck : MonoBehaviour
    {
        public Category Category;
        public Animator Animator;
        public Image Card1;
        public Image Card2;
        public Image Card3;
        public Image ProgressBar;
        public Text ProgressText;
    }

    public class CollectionScreenController : MonoBehaviour
    {
        public GameController GameController;
        public GameObject Content;

        /// <summary>
        /// OnDeckClicked finds an entry by the deck's own Category, so each entry's Category must
        /// agree with that of its Deck.
        /// </summary>
        public List<CollectionScreenCategory> Categories = new List<CollectionScreenCategory>
        {
            new CollectionScreenCategory { Category = Category.Fastest },
            new CollectionScreenCategory { Category = Category.Toughest },
            new CollectionScreenCategory { Category = Category.Deadliest },
            new CollectionScreenCategory { Category = Category.Smartest },
            new CollectionScreenCategory { Category = Category.Fiercest },
            new CollectionScreenCategory { Category = Category.Weirdest },
            new CollectionScreenCategory { Category = Category.Sneakiest },
            new CollectionScreenCategory { Category = Category.Loudest },
            new CollectionScreenCategory { Category = Category.Showiest }
        };

        public Sprite EmptyDeckSprite;

        public Card CardPrefab;

        /// <summary>
        /// Runs on every activation, so returning from another screen picks up newly collected
        /// animals.
        /// </summary>
        private void OnEnable()
        {
            ReadOnlyCollection<Animal> collection = GameController.CollectedAnimals;

            foreach (var categoryInfo in Categories)
            {
                Category category = categoryInfo.Category;
                CollectionScreenCategoryDeck deck = categoryInfo.Deck;
                List<Animal> animals = collection
                    .Where(a => a.Category.Equals(category))
                    .ToList();
                // The deck's animator runs only while the category holds an animal still in the
                // user's new list; CategoryScreenController clears that flag when the category is
                // viewed.
                bool hasNewAnimals = animals.Any(a => GameController.User.NewAnimals.Contains(a.Number));
                deck.Animator.enabled = hasNewAnimals;

                // Card1 takes the last animal in the filtered list, and Card2 and Card3 the two
                // before it; missing cards are hidden, and an empty category shows
                // EmptyDeckSprite.
                deck.Card1.sprite = animals.Count >= 1 ? animals[animals.Count - 1].CardSprite : EmptyDeckSprite;
                deck.Card2.gameObject.SetActive(animals.Count >= 2);
                deck.Card2.sprite = animals.Count >= 2 ? animals[animals.Count - 2].CardSprite : null;
                deck.Card3.gameObject.SetActive(animals.Count >= 3);
                deck.Card3.sprite = animals.Count >= 3 ? animals[animals.Count - 3].CardSprite : null;

                const float maxProgressBarX = -345.0f;
                float percentComplete = animals.Count / 12.0f;
                // The bar slides from x -345 at zero animals to x -10 at twelve: targetX = 335 *
                // count / 12 - 345, so six animals give -177.5.
                float targetX = Mathf.Abs(maxProgressBarX + 10.0f) * percentComplete + maxProgressBarX;
                deck.ProgressBar.GetComponent<RectTransform>().anchoredPosition = new Vector2(targetX, 0.0f);
                deck.ProgressText.text = animals.Count + " /12";
            }
        }

        public void OnDeckClicked(CollectionScreenCategoryDeck deck)
        {
            GameController.DisableSharedUIButtons();
            CollectionScreenCategory categoryScreenCategory = Categories.FirstOrDefault(c => c.Category.Equals(deck.Category));

            if (categoryScreenCategory != null)
            {
                RectTransform deckRectTransform = deck.GetComponent<RectTransform>();
                List<Animal> animals = GameController.CollectedAnimals
                    .Where(a => a.Category.Equals(categoryScreenCategory.Category))
                    .ToList();

                List<Card> transferLayerCards = new List<Card>();
                foreach (Animal animal in animals)
                {
                    // Every copy starts exactly over the deck, with the deck's anchors, pivot,
                    // scale and size; the parent's anchoredPosition is added because the copy
                    // lives on the transfer layer rather than beside the deck.
                    Card card = Instantiate(CardPrefab);
                    card.Animal = animal;

                    RectTransform cardRectTransform = card.GetComponent<RectTransform>();
                    cardRectTransform.SetParent(GameController.TransferLayer.transform);

                    cardRectTransform.anchorMin = deckRectTransform.anchorMin;
                    cardRectTransform.anchorMax = deckRectTransform.anchorMax;
                    cardRectTransform.pivot = deckRectTransform.pivot;
                    cardRectTransform.anchoredPosition = deckRectTransform.anchoredPosition + (deckRectTransform.parent.GetComponent<RectTransform>().anchoredPosition);
                    cardRectTransform.localScale = deckRectTransform.localScale;
                    cardRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, deckRectTransform.rect.width);
                    cardRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, deckRectTransform.rect.height);

                    transferLayerCards.Add(card);
                }

                GameController.SwitchToScreen(categoryScreenCategory.CategoryScreen.gameObject);
                // The next line exists because it's possible the user transitioned pressed this deck's Back button, and we need to update it to open this category screen
                GameController.CurrentCategoryScreen = categoryScreenCategory.CategoryScreen.gameObject;

                categoryScreenCategory.CategoryScreen.Initialize(transferLayerCards);
            }
        }
    }
}
