/*
 * Lays out a horizontally scrolling strip of one category's twelve cards, showing only collected
 * animals. Initialize starts one of two coroutines. After a tap on the category screen, the
 * transfer-layer copies are flown into their slots; otherwise the strip is simply rebuilt. Both
 * paths run ClearCards to size and place the visible slots, may start ScrollToAnimal alongside,
 * then call SetCards to apply sprites, facts and sounds, with scrolling disabled throughout.
 */
using System;
using QuateLor.CysaFenSuperAnimals.Animals;
using QuateLor.CysaFenSuperAnimals.UI;
using QuateLor.CysaFenSuperAnimals.Utility;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace QuateLor.CysaFenSuperAnimals.Collection
{
    public class CardScreenController : MonoBehaviour
    {
        public GameController GameController;
        public Category Category;
        public Sprite EmptyCardSprite;
        public ScrollRect ScrollRect;
        public RectTransform Content;

        /// <summary>
        /// Slots are found by their Animal field, not by list position.
        /// </summary>
        public List<CardScreenCard> Cards = new List<CardScreenCard>
        {
            new CardScreenCard(),
            new CardScreenCard(),
            new CardScreenCard(),
            new CardScreenCard(),
            new CardScreenCard(),
            new CardScreenCard(),
            new CardScreenCard(),
            new CardScreenCard(),
            new CardScreenCard(),
            new CardScreenCard(),
            new CardScreenCard(),
            new CardScreenCard()
        };

        [SerializeField] private AudioSource m_FactClickedAudioSource;

        /// <summary>
        /// A non-null transferLayerCards means copies already sit on the transfer layer and must be
        /// flown into place; a given animal is scrolled to the centre.
        /// </summary>
        public void Initialize(Animal animal = null, List<Card> transferLayerCards = null)
        {
            if (transferLayerCards != null)
            {
                StartCoroutine(InitializeFromCategoryScreen(transferLayerCards, animal));
            }
            else
            {
                StartCoroutine(InitializeFromAnywhere(animal));
            }
        }

        private IEnumerator InitializeFromCategoryScreen(List<Card> transferLayerCards, Animal animal)
        {
            ScrollRect.enabled = false;

            GameController.PlayAudio_PlaceCards();
            // ClearCards must finish first because it fixes the slot sizes and positions that the
            // flight aims at.
            yield return StartCoroutine(ClearCards());
            if (animal != null)
            {
                // Not awaited, so the strip scrolls while the cards fly; the target below is
                // recomputed each frame, so the copies follow the moving content.
                StartCoroutine(ScrollToAnimal(animal));
            }

            // Each frame moves a copy by the fraction lerpValue of its remaining distance, and
            // lerpValue grows by frame time, so the motion eases out over about one second.
            float lerpValue = 0.0f;
            while (lerpValue <= 1.0f)
            {
                foreach (var transferLayerCard in transferLayerCards)
                {
                    RectTransform transferLayerCardRectTransform = transferLayerCard.Image.rectTransform;
                    CardScreenCard cardScreenCard = Cards.FirstOrDefault(c => c.Animal.Equals(transferLayerCard.Animal));

                    RectTransform rectTransform = cardScreenCard.Card.rectTransform;
                    // The slot fades out as its copy settles over it, so only one card shows;
                    // SetCards restores full alpha.
                    cardScreenCard.Card.color = new Color(cardScreenCard.Card.color.r, cardScreenCard.Card.color.g, cardScreenCard.Card.color.b, Mathf.Lerp(cardScreenCard.Card.color.a, 0.0f, lerpValue));

                    transferLayerCardRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Lerp(transferLayerCardRectTransform.rect.width, rectTransform.rect.width, lerpValue));
                    transferLayerCardRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Lerp(transferLayerCardRectTransform.rect.height, rectTransform.rect.height, lerpValue));

                    // The copy lives under a different parent, so the slot's screen position is
                    // converted into the copy's anchored coordinates.
                    Vector2 translatedAnchoredPosition = TranslateToRectTransform(rectTransform, transferLayerCardRectTransform);
                    float x = Mathf.Lerp(transferLayerCardRectTransform.anchoredPosition.x, translatedAnchoredPosition.x, lerpValue);
                    float y = Mathf.Lerp(transferLayerCardRectTransform.anchoredPosition.y, translatedAnchoredPosition.y, lerpValue);
                    transferLayerCardRectTransform.anchoredPosition = new Vector2(x, y);
                }

                lerpValue += Time.deltaTime;
                yield return null;
            }

            // Real sprites go in before the copies are destroyed, so no empty slot shows between
            // them.
            SetCards();
            foreach (var transferLayerCard in transferLayerCards)
            {
                Destroy(transferLayerCard.gameObject);
            }

            ScrollRect.enabled = true;
        }

        private IEnumerator InitializeFromAnywhere(Animal animal)
        {
            ScrollRect.enabled = false;

            yield return StartCoroutine(ClearCards());
            if (animal != null)
            {
                StartCoroutine(ScrollToAnimal(animal));
            }
            SetCards();

            ScrollRect.enabled = true;
        }

        /// <summary>
        /// Resets every slot to the empty sprite and places only collected cards in a row starting
        /// at the viewport centre; uncollected slots are hidden and take no place in the row.
        /// </summary>
        private IEnumerator ClearCards()
        {
            yield return null; // This is necessary so that cards get placed in the correct position

            // Width follows the empty sprite's aspect: a 300 by 400 sprite gives 0.75, so an
            // 800-high slot becomes 600 wide.
            float cardAspectRatio = EmptyCardSprite.rect.width / EmptyCardSprite.rect.height;
            float viewportWidth = ScrollRect.GetComponent<RectTransform>().rect.width;
            float startX = viewportWidth / 2;
            int collectedCardIndex = 0;
            foreach (var card in Cards)
            {
                RectTransform cardRectTransform = card.Card.GetComponent<RectTransform>();
                cardRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, cardRectTransform.rect.height * cardAspectRatio);

                // The fact panel is a square whose side is the card width divided by 1.8,
                // truncated (600 gives 333); the text area is a fixed fraction of the panel.
                card.DidYouKnow.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, (int)(cardRectTransform.rect.width / 1.8));
                card.DidYouKnow.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (int)(cardRectTransform.rect.width / 1.8));
                card.DidYouKnow.rectTransform.anchoredPosition = new Vector2(0.0f, cardRectTransform.rect.height * 0.136f);
                card.Text.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, card.DidYouKnow.rectTransform.rect.width * 0.8740741f);
                card.Text.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, card.DidYouKnow.rectTransform.rect.height * 0.43703705f);

                card.Card.sprite = EmptyCardSprite;
                card.DidYouKnow.gameObject.SetActive(false);

                var isAnimalCollected = GameController.User.IsAnimalCollected(card.Animal.Number);
                card.Card.gameObject.SetActive(isAnimalCollected);
                if (isAnimalCollected)
                {
                    // With a 1000-wide viewport (startX 500) and 600-wide cards spaced at width
                    // plus 100, the cards sit at x 500, 1200 and 1900.
                    float x = startX + collectedCardIndex * (cardRectTransform.rect.width + 100);
                    cardRectTransform.anchoredPosition = new Vector2(x, cardRectTransform.anchoredPosition.y);
                    collectedCardIndex++;
                    // Content ends half a viewport past the last card so that card too can reach
                    // the centre; with no collected card, its width is left as is.
                    Content.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, x + startX);
                }
            }

            Content.anchoredPosition = new Vector2(0.0f, Content.anchoredPosition.y);

            // The snapper's item count matches the row just built.
            ScrollRect.GetComponent<DragSnapper>().itemCount = collectedCardIndex;
        }

        /// <summary>
        /// Collected slots get their card sprite, fact panel and sound, and the others get the
        /// empty sprite; alpha returns to 1, undoing the flight's fade.
        /// </summary>
        private void SetCards()
        {
            foreach (var card in Cards)
            {
                bool isAnimalCollected = GameController.User.IsAnimalCollected(card.Animal.Number);
                card.Card.sprite = isAnimalCollected ? card.Animal.CardSprite : EmptyCardSprite;
                card.DidYouKnow.gameObject.SetActive(isAnimalCollected);
                card.Text.text = GameController.GetTranslator().GetTranslatedAnimalFact(card.Animal.Number - 1, card.NextFactIndex);
                card.AudioSource.clip = card.Animal.Sound;
                card.Card.color = new Color(card.Card.color.r, card.Card.color.g, card.Card.color.b, 1.0f);
            }

            // Re-enables the shared buttons that CategoryScreenController turned off when the card
            // was tapped.
            GameController.EnableSharedUIButtons();
        }

        private IEnumerator ScrollToAnimal(Animal animal)
        {
            float viewportWidth = ScrollRect.GetComponent<RectTransform>().rect.width;
            float startX = viewportWidth / 2.0f;
            CardScreenCard cardScreenCard = Cards.FirstOrDefault(c => c.Animal == animal);
            // Shifts Content left by the card's distance from the centre: a card at x 1900 with
            // startX 500 gives -1400.
            float targetX = -(cardScreenCard.Card.rectTransform.anchoredPosition.x - startX);

            float lerpValue = 0.0f;
            while (lerpValue <= 1.0f)
            {
                Content.anchoredPosition = new Vector2(Mathf.Lerp(Content.anchoredPosition.x, targetX, lerpValue), Content.anchoredPosition.y);

                lerpValue += Time.deltaTime;
                yield return null;
            }
        }

        /// <summary>
        /// Returns an anchoredPosition for to that places it over from on screen. The null camera
        /// is RectTransformUtility's screen-space overlay case, and pivot offsets are added on the
        /// source side and removed on the target side.
        /// </summary>
        private Vector2 TranslateToRectTransform(RectTransform from, RectTransform to)
        {
            Vector2 localPoint;
            Vector2 fromPivotDerivedOffset = new Vector2(from.rect.width * from.pivot.x + from.rect.xMin, from.rect.height * from.pivot.y + from.rect.yMin);
            Vector2 screenP = RectTransformUtility.WorldToScreenPoint(null, from.position);
            screenP += fromPivotDerivedOffset;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(to, screenP, null, out localPoint);
            Vector2 pivotDerivedOffset = new Vector2(to.rect.width * to.pivot.x + to.rect.xMin, to.rect.height * to.pivot.y + to.rect.yMin);
            return to.anchoredPosition + localPoint - pivotDerivedOffset;
        }

        /// <summary>
        /// Ignores slots that are not in the list or not yet collected; otherwise logs the tap and
        /// plays the animal sound set in SetCards.
        /// </summary>
        public void OnCardClicked(Image card)
        {
            CardScreenCard cardScreenCard = Cards.FirstOrDefault(c => c.Card == card);
            if (cardScreenCard != null && GameController.User.IsAnimalCollected(cardScreenCard.Animal.Number))
            {
                GameController.LogAnalyticsEvent(AnalyticsEvent.CardTapped, cardScreenCard.Animal.Number);
                cardScreenCard.AudioSource.Play();
            }
        }

        public void OnFactClicked(Image card)
        {
            CardScreenCard cardScreenCard = Cards.FirstOrDefault(c => c.Card == card);
            if (cardScreenCard != null && GameController.User.IsAnimalCollected(cardScreenCard.Animal.Number))
            {
                GameController.LogAnalyticsEvent(AnalyticsEvent.FactTapped, cardScreenCard.Animal.Number);
                m_FactClickedAudioSource.Play();
                Debug.Log("Getting fact for " + cardScreenCard.Animal.Name + ", number " + cardScreenCard.Animal.Number);
                cardScreenCard.Text.text = GameController.GetTranslator().GetTranslatedAnimalFact(cardScreenCard.Animal.Number - 1, cardScreenCard.NextFactIndex);
            }
        }
    }
}
