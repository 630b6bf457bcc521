// The host's part: the collection screen's decks, and each category's screen and card screen.
// A category screen has twelve places; those that no animal of the data fills hold a blank animal
// that can't be collected.
using System;
using System.Collections.Generic;
using System.Linq;
using QuateLor.CysaFenSuperAnimals;
using QuateLor.CysaFenSuperAnimals.Animals;
using QuateLor.CysaFenSuperAnimals.Collection;
using QuateLor.CysaFenSuperAnimals.UI;
using UnityEngine;
using UnityEngine.UI;
using Utility.Translator;

namespace Example
{
    public static partial class SceneBuilder
    {
        private static void BuildCollection(GameController game, Transform canvas, List<Animal> animals, List<Translator.IdGameObjReference> textReferences)
        {
            game.CollectionsScreen = Make("Collection Screen", canvas, typeof(Canvas), typeof(CollectionScreenController)).GetComponent<Canvas>();
            var collection = game.CollectionsScreen.GetComponent<CollectionScreenController>();
            collection.GameController = game;
            collection.EmptyDeckSprite = Sprite.Placeholder("Empty Deck");
            collection.CardPrefab = _cardPrefab;
            collection.Content = Make("Content", game.CollectionsScreen.transform);

            var categories = (Category[])Enum.GetValues(typeof(Category));
            for (int i = 0; i < categories.Length; i++)
            {
                Category category = categories[i];
                var deck = Make(category + " Deck", collection.Content.transform, typeof(Image), typeof(Animator), typeof(CollectionScreenCategoryDeck), typeof(Button))
                    .GetComponent<CollectionScreenCategoryDeck>();
                deck.transform.localPosition = new Vector3(-300f + 300f * (i % 3), 600f - 400f * (i / 3), 0f);
                deck.GetComponent<Button>().onClick.AddPersistentListener(collection, "OnDeckClicked", deck);
                deck.Category = category;
                deck.Animator = deck.GetComponent<Animator>();
                deck.Animator.enabled = false;
                deck.Card1 = Picture("Card 1", deck.transform, "Empty Deck");
                deck.Card2 = Picture("Card 2", deck.transform, "Empty Deck");
                deck.Card3 = Picture("Card 3", deck.transform, "Empty Deck");
                deck.ProgressBar = Picture("Progress Bar", deck.transform, "Progress Bar");
                deck.ProgressText = Label("Progress", deck.transform, "");
                textReferences.Add(new Translator.IdGameObjReference { TextId = 1014 + i, TextRefObj = Label("Name", deck.transform, "").gameObject });

                List<Animal> cards = animals.Where(a => a.Category == category).ToList();
                CardScreenController cardScreen = BuildCardScreen(game, canvas, category, cards);
                collection.Categories[i].Deck = deck;
                collection.Categories[i].CategoryScreen = BuildCategoryScreen(game, canvas, category, cards, cardScreen);
            }
            game.CollectionsScreen.gameObject.SetActive(false);
        }

        private static CategoryScreenController BuildCategoryScreen(GameController game, Transform canvas, Category category, List<Animal> animals, CardScreenController cardScreen)
        {
            var screen = Make<CategoryScreenController>(category + " Category", canvas);
            screen.GameController = game;
            screen.EmptyCardSprite = Sprite.Placeholder("Empty Card");
            screen.Category = category;
            screen.CardPrefab = _cardPrefab;
            screen.CardScreen = cardScreen;
            screen.ScrollRect = ScrollView(screen.transform);
            for (int place = 0; place < screen.Cards.Count; place++)
            {
                Animal animal = animals.FirstOrDefault(a => a.IndexInCategory == place) ??
                                new Animal { Number = 1000 + 12 * (int)category + place, Name = "Empty", Category = category, IndexInCategory = place };
                Image card = Picture("Place " + (place + 1), screen.ScrollRect.content, "Empty Card");
                card.transform.localPosition = new Vector3(-300f + 300f * (place % 3), -200f - 400f * (place / 3), 0f);
                card.gameObject.AddComponent<Animator>();
                card.gameObject.AddComponent<Button>().onClick.AddPersistentListener(screen, "OnCardClicked", card);
                screen.Cards[place] = new CategoryScreenCard { Animal = animal, Card = card, Text = Label("Number", card.transform, (place + 1).ToString()) };
            }
            screen.gameObject.SetActive(false);
            return screen;
        }

        private static CardScreenController BuildCardScreen(GameController game, Transform canvas, Category category, List<Animal> animals)
        {
            var screen = Make<CardScreenController>(category + " Cards", canvas);
            screen.GameController = game;
            screen.Category = category;
            screen.EmptyCardSprite = Sprite.Placeholder("Empty Card");
            Set(screen, "m_FactClickedAudioSource", Sound("Fact Sound", screen.transform, "Fact Tap"));
            screen.ScrollRect = ScrollView(screen.transform, typeof(DragSnapper));
            screen.Content = screen.ScrollRect.content;
            screen.Cards = animals.Select(animal =>
            {
                Image card = Picture(animal.Name, screen.Content, "Empty Card");
                ((RectTransform)card.transform).sizeDelta = new Vector2(600f, 840f);
                card.gameObject.AddComponent<Button>().onClick.AddPersistentListener(screen, "OnCardClicked", card);
                Image didYouKnow = Picture("Did You Know", card.transform, "Did You Know");
                didYouKnow.gameObject.AddComponent<Button>().onClick.AddPersistentListener(screen, "OnFactClicked", card);
                return new CardScreenCard
                {
                    Animal = animal,
                    Card = card,
                    DidYouKnow = didYouKnow,
                    Text = Label("Fact", didYouKnow.transform, ""),
                    AudioSource = Sound("Sound", card.transform, animal.Sound.name)
                };
            }).ToList();
            screen.gameObject.SetActive(false);
            return screen;
        }

        /// <summary>A screen-sized scroll view with its content, and the components given.</summary>
        private static ScrollRect ScrollView(Transform parent, params Type[] components)
        {
            GameObject scroll = Make("Scroll", parent, typeof(ScrollRect));
            foreach (Type type in components)
            {
                scroll.AddComponent(type);
            }
            ((RectTransform)scroll.transform).sizeDelta = new Vector2(1080f, 1920f);
            var content = (RectTransform)Make("Content", scroll.transform).transform;
            content.sizeDelta = new Vector2(1080f, 1920f);
            var scrollRect = scroll.GetComponent<ScrollRect>();
            scrollRect.content = content;
            return scrollRect;
        }
    }
}
