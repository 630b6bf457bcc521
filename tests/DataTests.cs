/*
 * Checks the game data directly, without a Session: the Polish translator's lookups and the animal
 * and badge assets loaded from Resources.
 */
using System.Linq;
using QuateLor.CysaFenSuperAnimals.Animals;
using QuateLor.CysaFenSuperAnimals.Badges;
using UnityEngine;
using Utility.Translator;
using Xunit;

namespace Tests
{
    public class DataTests
    {
        public DataTests()
        {
            // xUnit builds a new instance for each test, so the engine is reset before every test.
            Engine.Reset();
        }

        [Fact]
        public void TheTranslatorReadsPolishCategoriesNamesAndFacts()
        {
            var translator = new GameObject("Language Controller").AddComponent<Translator>();
            translator.TranslateOnStartup("Polish");

            // The stored name keeps a hyphen and a space; StartTests expects a line break in its
            // place on screen.
            Assert.Equal("Naj- szybsze", translator.TranslatedCategoryNames.Single(c => c.OriginalCategoryEnglish == "Fastest").TranslatedCategoryText);
            // Text 1047 takes the category as an argument and comes back with the Polish category
            // name filled in.
            Assert.Equal("Skieruj aparat na stronę Naj- twardsze w swojej książce.", translator.GetTranslatedAppTextFromId(1047, "Toughest"));
            Assert.Equal("Lew", translator.GetTranslatedAnimalName(3));
            Assert.Equal(15, translator.AnimalTranslations.Count);
            Assert.Equal(4, translator.GetTranslatedAnimalFacts(14).Count);
            Assert.Equal("Jego ryk słychać z odległości 8 km.", translator.GetTranslatedAnimalFact(3, 0));
            Assert.Equal("Nagroda", translator.GetTranslatedAppText("reward"));
        }

        [Fact]
        public void EveryAnimalAndBadgeLoads()
        {
            // D3 pads to three digits, so 7 loads Animals/007; the list keeps the numbers' order,
            // which the asserts by index rely on.
            var animals = Enumerable.Range(1, 15).Select(n => Resources.Load<Animal>("Animals/" + n.ToString("D3"))).ToList();

            Assert.Equal(Enumerable.Range(1, 15), animals.Select(a => a.Number));
            Assert.Equal(9, animals.Select(a => a.Category).Distinct().Count());
            // Exactly animals 4, 13 and 15 are Big Five.
            Assert.Equal(new[] { 4, 13, 15 }, animals.Where(a => a.IsBigFive).Select(a => a.Number));
            Assert.Equal("Cheetah Card", animals[0].CardSprite.name);

            var fastest = Resources.Load<Badge>("Badges/17");
            Assert.IsType<SpecificAnimalsBadge>(fastest);
            // Badge 17 lists exactly the Fastest animals, in the same order as the animal numbers.
            Assert.Equal(animals.Where(a => a.Category == Category.Fastest).Select(a => a.Number), ((SpecificAnimalsBadge)fastest).SpecificAnimals);
            Assert.Equal(15, Resources.Load<Badge>("Badges/21").RequiredAnimalCount());
        }
    }
}
