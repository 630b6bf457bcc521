/*
 * Shows the twelve animal slots of one category, each with its card sprite once collected or an
 * empty card with text otherwise. Initialize clears the slots, then either animates transfer-layer
 * copies from the collection screen into their slots or fills them at once. Both paths end in
 * SetCards, which first runs ReviewNewCards so newly collected animals animate once and are marked
 * viewed. Tapping a collected card builds copies of every collected card in the category over
 * their slots and hands them, with the tapped animal, to CardScreenController.
 */
using System;
using QuateLor.CysaFenSuperAnimals.Animals;
using QuateLor.CysaFenSuperAnimals.Utility;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace QuateLor.CysaFenSuperAnimals.Collection
{
    /// <summary>
    /// One slot on this screen: its animal, the card image, and a text shown only while the animal
    /// is uncollected.
    /// </summary>
    [Serializable]
    public class CategoryScreenCard
    {
        public Animal Animal;
        public Image Card;
        public Text Text;
    }

    public class CategoryScreenController : MonoBehaviour
    {
        public GameController GameController;
        public Sprite EmptyCardSprite;
        public ScrollRect ScrollRect;
        public Category Category;
        public Card CardPrefab;
        public CardScreenController CardScreen;

        /// <summary>
        /// Twelve slots, one per animal; InitializeFromCollectionScreen indexes this list by
        /// Animal.IndexInCategory, so its order must follow that index.
        /// </summary>
        public List<CategoryScreenCard> Cards = new List<CategoryScreenCard>
        {
            new CategoryScreenCard(),
            new CategoryScreenCard(),
            new CategoryScreenCard(),
            new CategoryScreenCard(),
            new CategoryScreenCard(),
            new CategoryScreenCard(),
            new CategoryScreenCard(),
            new CategoryScreenCard(),
            new CategoryScreenCard(),
            new CategoryScreenCard(),
            new CategoryScreenCard(),
            new CategoryScreenCard()
        };

        public void Initialize(List<Card> transferLayerCards = null)
        {
            // Slots are reset first so none shows stale content while cards fly in.
            ClearCards();
            if (transferLayerCards != null)
            {
                StartCoroutine(InitializeFromCollectionScreen(transferLayerCards));
            }
            else
            {
                StartCoroutine(SetCards());
            }
        }

        public void OnCardClicked(Image clickedCard)
        {
            CategoryScreenCard categoryScreenCard = Cards.FirstOrDefault(c => c.Card == clickedCard);
            if (categoryScreenCard != null && GameController.User.IsAnimalCollected(categoryScreenCard.Animal.Number))
            {
                GameController.LogAnalyticsEvent(AnalyticsEvent.CardSelected, categoryScreenCard.Animal.Number);
                // These stay off until CardScreenController.SetCards turns them back on.
                GameController.DisableSharedUIButtons();
                List<Animal> animals = GameController.CollectedAnimals
                    .Where(a => a.Category.Equals(Category))
                    .ToList();

                List<Card> transferLayerCards = new List<Card>();
                foreach (Animal animal in animals)
                {
                    Card card = Instantiate(CardPrefab);
                    card.Animal = animal;

                    RectTransform cardRectTransform = card.GetComponent<RectTransform>();
                    CategoryScreenCard destination = Cards.FirstOrDefault(c => c.Animal.Equals(animal));
                    RectTransform cardScreenCardRectTransform = destination.Card.GetComponent<RectTransform>();

                    cardRectTransform.SetParent(GameController.TransferLayer.transform);

                    cardRectTransform.anchorMin = cardScreenCardRectTransform.anchorMin;
                    cardRectTransform.anchorMax = cardScreenCardRectTransform.anchorMax;
                    cardRectTransform.pivot = cardScreenCardRectTransform.pivot;
                    // The slot's parent anchoredPosition is added so the copy, parented to the
                    // transfer layer, still starts over the slot inside the scrolled content.
                    cardRectTransform.anchoredPosition = cardScreenCardRectTransform.anchoredPosition + (cardScreenCardRectTransform.parent.GetComponent<RectTransform>().anchoredPosition);
                    cardRectTransform.localScale = cardScreenCardRectTransform.localScale;
                    cardRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, cardScreenCardRectTransform.rect.width);
                    cardRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, cardScreenCardRectTransform.rect.height);

                    transferLayerCards.Add(card);
                }

                // Not awaited; this marks any remaining new animals as viewed before the card
                // screen opens.
                StartCoroutine(ReviewNewCards());
                GameController.SwitchToScreen(CardScreen.gameObject);

                CardScreen.Initialize(categoryScreenCard.Animal, transferLayerCards);
            }
            else
            {
                GameController.PlayAudio_ButtonError();
            }
        }

        private void ClearCards()
        {
            foreach (var card in Cards)
            {
                card.Card.sprite = EmptyCardSprite;
                card.Text.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Waits for ReviewNewCards so new-card animators are set before sprites appear, then shows
        /// each collected card and hides its text.
        /// </summary>
        private IEnumerator SetCards()
        {
            yield return StartCoroutine(ReviewNewCards());

            foreach (var card in Cards)
            {
                bool isAnimalCollected = GameController.User.IsAnimalCollected(card.Animal.Number);
                card.Card.sprite = isAnimalCollected ? card.Animal.CardSprite : EmptyCardSprite;
                card.Text.gameObject.SetActive(!isAnimalCollected);
            }

            GameController.EnableSharedUIButtons();
        }

        /// <summary>
        /// Turns off every slot's animator, then turns it back on only for animals still flagged
        /// new and clears that flag, so each new card animates on a single visit.
        /// </summary>
        private IEnumerator ReviewNewCards()
        {
            foreach (var categoryScreenCard in Cards)
            {
                Animator cardAnimator = categoryScreenCard.Card.GetComponent<Animator>();
                cardAnimator.enabled = false;
                if (GameController.User.IsAnimalNew(categoryScreenCard.Animal.Number))
                {
                    cardAnimator.enabled = true;
                    GameController.User.MarkAnimalAsViewed(categoryScreenCard.Animal.Number);
                    yield return null; // Get animator to all cards that need attention at once
                }
            }
        }

        private IEnumerator InitializeFromCollectionScreen(List<Card> transferLayerCards)
        {
            ScrollRect.enabled = false;

            GameController.PlayAudio_PlaceCards();

            // The new flags are read here, before SetCards, since ReviewNewCards clears them; the
            // highest-numbered new animal decides where to scroll.
            int lastNewAnimalNumberCollected = 0;
            float targetScrollPosition = 0.0f;
            foreach (var category in Cards)
            {
                if (GameController.User.IsAnimalNew(category.Animal.Number))
                {
                    lastNewAnimalNumberCollected = Mathf.Max(lastNewAnimalNumberCollected, category.Animal.Number);
                }
            }
            if (lastNewAnimalNumberCollected != 0)
            {
                Image newAnimalCard = Cards.FirstOrDefault(c => c.Animal.Number.Equals(lastNewAnimalNumberCollected)).Card;
                if (newAnimalCard != null)
                {
                    // The slot's y is shifted by 847 and negated to get the content's scroll y; a
                    // slot at y -1200 gives 353.
                    targetScrollPosition = ((newAnimalCard.GetComponent<RectTransform>().anchoredPosition.y + 847.0f)) * -1.0f;
                }
            }

            float lerpValue = 0.0f;
            while (lerpValue <= 1.0f)
            {
                // A zero target, as when no animal is new, leaves the scroll untouched.
                if (Math.Abs(targetScrollPosition) > Mathf.Epsilon)
                {
                    ScrollRect.content.anchoredPosition = new Vector2(ScrollRect.content.anchoredPosition.x, Mathf.Lerp(ScrollRect.content.anchoredPosition.y, targetScrollPosition, lerpValue));
                }

                foreach (var card in transferLayerCards)
                {
                    RectTransform cardRectTransform = card.GetComponent<RectTransform>();
                    // Copies fly toward their slot, with targetScrollPosition added to the y so
                    // they land where the slot will be once the content has scrolled.
                    CategoryScreenCard categoryScreenCard = Cards[card.Animal.IndexInCategory];

                    RectTransform categoryScreenCardTransform = categoryScreenCard.Card.GetComponent<RectTransform>();
                    cardRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Lerp(cardRectTransform.rect.width, categoryScreenCardTransform.rect.width, lerpValue));
                    cardRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Lerp(cardRectTransform.rect.height, categoryScreenCardTransform.rect.height, lerpValue));

                    float x = Mathf.Lerp(cardRectTransform.anchoredPosition.x, categoryScreenCardTransform.anchoredPosition.x, lerpValue);
                    float y = Mathf.Lerp(cardRectTransform.anchoredPosition.y, categoryScreenCardTransform.anchoredPosition.y + targetScrollPosition, lerpValue);
                    cardRectTransform.anchoredPosition = new Vector2(x, y);
                }

                // lerpValue grows with frame time, so the flight lasts about one second and eases
                // out as each frame covers a fraction of the remaining distance.
                lerpValue += Time.deltaTime;
                yield return null;
            }

            // Copies are destroyed only after the real sprites are set, so the slots never show
            // empty underneath.
            yield return StartCoroutine(SetCards());
            foreach (var card in transferLayerCards)
            {
                Destroy(card.gameObject);
            }

            ScrollRect.enabled = true;
        }
    }
}
