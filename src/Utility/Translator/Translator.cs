/*
 * Loads interface text and animal facts for one chosen language from two tab-separated text
 * resources, then writes the interface text into scene Text components. TranslateOnStartup fixes
 * the order. First the language list is read from the header of TranslationCopyText, because the
 * selected index and both loaders depend on it. Next, animal names and facts come from
 * AnimalFactsCopyText, and interface strings and category names from TranslationCopyText. Last,
 * the Text boxes are filled from those strings. The public getters only read the tables built
 * there, so before it runs they find empty lists.
 */
namespace Utility.Translator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    [Serializable]
    public class Translator : MonoBehaviour
    {
        /// <summary>
        /// One column of the interface text table. LanguageIndex is that column in the header row,
        /// so with ID in column 0 the first language has index 1. The lists are references, so
        /// copies of this struct made by foreach still fill the same lists.
        /// </summary>
        [Serializable]
        public struct Language
        {
            public string LanguageName;
            public int LanguageIndex;
            public List<KeyValuePair<int, string>> IdPhrase;
            public List<AnimalFactTranslation> AnimalFacts;

            public Language (String name, int index)
            {
                this.LanguageName = name;
                this.LanguageIndex = index;
                this.IdPhrase = new List<KeyValuePair<int, string>>();
                this.AnimalFacts = new List<AnimalFactTranslation>();
            }
        }

        [Serializable]
        public struct IdTextRef
        {
            // ID for referring to the text
            public int Id;

            // Original text in English
            public String OriginalEnglish;

            // New translated text
            public String TranslatedText;

            // Pointer to the text box gameObject
            public GameObject TextRef;

            public Text GetText()
            {
                return TextRef.GetComponent<Text>();
            }
        }

        /// <summary>
        /// One animal in one language, with the English name and facts from the first-language
        /// columns beside the translated ones, in matching order.
        /// </summary>
        [Serializable]
        public struct AnimalFactTranslation
        {
            public string EnglishName;
            public string TranslatedName;
            public int CardId;
            public List<string> EnglishFacts;
            public List<string> TranslatedFacts;
        }

        [Serializable]
        public struct CategoryTranslation
        {
            public string OriginalCategoryEnglish;
            public string TranslatedCategoryText;
        }

        [Serializable]
        public struct IdGameObjReference
        {
            public int TextId;
            public GameObject TextRefObj;
        }

        // Following variable is SOLELY used for the public editor to manage objects in scene that have text boxes that need to be translated
        [SerializeField]
        public List<IdGameObjReference> GameObjTextReferences = new List<IdGameObjReference>();

        [SerializeField]
        public List<IdTextRef> AppTextReferences = new List<IdTextRef>();

        [SerializeField]
        public List<AnimalFactTranslation> AnimalTranslations = new List<AnimalFactTranslation>();

        /// <summary>
        /// Rebuilt from the category ids each time interface text is loaded.
        /// </summary>
        public List<CategoryTranslation> TranslatedCategoryNames;

        public string AnimalFactsTranslationsPath;
        public string AppTextTranslationsPath;

        [SerializeField]
        public List<Language> Languages;

        /// <summary>
        /// Holds the language names in the same order as Languages.
        /// </summary>
        private string[] _languagesStr;
        private int _selected;

        private List<KeyValuePair<string, int>> _animalFactIndices = new List<KeyValuePair<string, int>>();

        /// <summary>
        /// Returns the selected-language string for textId. An unknown id gives null without a
        /// category; with a category it throws, as does a string without parentheses, while an
        /// unknown category only drops the bracketed part.
        /// </summary>
        public string GetTranslatedAppTextFromId(int textId, string category = "")
        {
            if (category != String.Empty)
            {
                Debug.Log("Category = " + category);
                Debug.Log("Translated category: " +
                          TranslatedCategoryNames.FirstOrDefault(obj => obj.OriginalCategoryEnglish == category).TranslatedCategoryText);

                var translatedText = AppTextReferences.FirstOrDefault(obj => obj.Id == textId).TranslatedText;
                // The first '(' through the first ')' is swapped for the translated category: for
                // "Find the (Category) cards", '(' is at 9 and ')' at 18 of 25 characters, giving
                // "Find the " + category + " cards".
                var beforeText = translatedText.Substring(0, translatedText.IndexOf('('));
                var middleText = TranslatedCategoryNames.FirstOrDefault(obj => obj.OriginalCategoryEnglish == category).TranslatedCategoryText;
                var afterText = translatedText.Substring(translatedText.IndexOf(')')+1, translatedText.Length - translatedText.IndexOf(')')- 1);
                return beforeText + middleText + afterText;
            }
            return AppTextReferences.FirstOrDefault(obj => obj.Id == textId).TranslatedText;
        }

        /// <summary>
        /// Case-insensitive match on the English original; it returns null when nothing matches,
        /// because FirstOrDefault yields a default struct.
        /// </summary>
        public string GetTranslatedAppText(string english)
        {
            return AppTextReferences.FirstOrDefault(obj => obj.OriginalEnglish.ToLower().Equals(english.ToLower())).TranslatedText;
        }

        /// <summary>
        /// cardId is a position in AnimalTranslations and is not compared with the CardId field;
        /// the first data row sits at position 0 and carries CardId 1.
        /// </summary>
        public List<string> GetTranslatedAnimalFacts(int cardId)
        {
            return AnimalTranslations[cardId].TranslatedFacts;
        }

        public string GetTranslatedAnimalFact(int cardId, int factIndex)
        {
            return AnimalTranslations[cardId].TranslatedFacts[factIndex];
        }

        public string GetTranslatedAnimalFactRandom(int cardId)
        {
            // Random.Range with ints excludes its upper bound, so the index runs from 0 to
            // Count-1; an animal with no facts gets index 0 and throws.
            return AnimalTranslations[cardId].TranslatedFacts[UnityEngine.Random.Range(0, AnimalTranslations[cardId].TranslatedFacts.Count)];
        }

        public string GetTranslatedAnimalName(int cardId)
        {
            return AnimalTranslations[cardId].TranslatedName;
        }

        public string CategoryPlaceholderString = "(Category)";

        public string Hashtag = "#CysaFenSuperAnimals";

        public void TranslateOnStartup(string language)
        {
            // populate the available languages
            GetAvailableAppLanguages();

            try
            {
                // Header columns start after ID, so LanguageIndex minus one is the position in
                // Languages: with ID, English, German, German has index 2 and becomes 1. A name
                // with no case-insensitive match makes First throw, and the first language is
                // used.
                _selected = Languages.First(obj => obj.LanguageName.ToLower().Equals(language.ToLower())).LanguageIndex - 1;
            }
            catch(Exception)
            {
                _selected = 0;
                Debug.Log("Default language to 0");
            }


            //load animalnames/facts
            PopulateAnimalFactsTranslations();

            // Load Text in app
            PopulateAppTextTranslations();

            // Set any text in scene that needs to be translated
            SetReferencedTextBoxes();
        }

        /// <summary>
        /// Rebuilds Languages from the header row of TranslationCopyText, taking every cell except
        /// ID; names are stored untrimmed and in column order. The resource needs at least two
        /// rows, because the second one is logged.
        /// </summary>
        private void GetAvailableAppLanguages()
        {
            Languages = new List<Language>();
            TextAsset textAsset = Resources.Load<TextAsset>("TranslationCopyText");
            Debug.Log(textAsset.text);
            string[] Rows = textAsset.text.Split('\n');
            Debug.Log("0: " + Rows[0]);
            Debug.Log("1: " + Rows[1]);
            string[] spl = Rows[0].Split('\t');

            for (int i = 0; i < spl.Count(); i++)
            {
                if (!spl[i].Equals("ID"))
                {
                    Languages.Add(new Language(spl[i], i));
                }
            }

            _languagesStr = new string[Languages.Count];
            for (int i = 0; i < Languages.Count; i++)
            {
                _languagesStr[i] = Languages[i].LanguageName;
            }
        }

        /// <summary>
        /// Reads AnimalFactsCopyText, whose columns come in sections of one cell per language:
        /// section 0 holds the animal's name and each later section holds one fact. Row 0 names the
        /// language of each column and row 1 is skipped.
        /// </summary>
        private void PopulateAnimalFactsTranslations ()
        {
            List<string> availableLanguages = new List<string>();
            List<KeyValuePair<int, string>> availableLangPositions = new List<KeyValuePair<int, string>>();
            List<List<AnimalFactTranslation>> translatedFactsPerLanguage = new List<List<AnimalFactTranslation>>();

            TextAsset temp = Resources.Load("AnimalFactsCopyText") as TextAsset;
            string[] rows = temp.text.Split('\n');
            string[] spl = rows[0].Split('\t');

            // Keeps each trimmed header name once, in first-seen order, so the count equals the
            // number of languages, L.
            for (int i = 0; i < spl.Count(); i++)
            {
                if (!availableLanguages.Contains(spl[i].Trim()))
                {
                    availableLanguages.Add(spl[i].Trim());
                }
            }

            foreach (String lang in availableLanguages)
            {
                try
                {
                    // FirstOrDefault does not throw when nothing matches; it gives a default
                    // Language with a null name, and that null entry is skipped later when
                    // storing.
                    Language lan = Languages.FirstOrDefault(obj => obj.LanguageName == lang);
                    availableLangPositions.Add(new KeyValuePair<int, String>(lan.LanguageIndex-1, lan.LanguageName));
                }
                catch (Exception)
                {
                    Debug.Log("Defaulting to English");
                    availableLangPositions.Add(new KeyValuePair<int, string>(0, "English"));   
                }
            }

            // This is integer division, so any columns past the last full section are ignored. For
            // a header A B A B A B, L is 2 with three sections; the row a0 b0 a1 b1 a2 b2 then
            // yields, for j = 1, the name b0 and the facts b1 and b2 from columns 3 and 5.
            int sectionsPerLanguage = (spl.Length / availableLangPositions.Count);
            for (int i = 2; i < rows.Length; i++)
            {
                spl = rows[i].Split('\t');
                for (int j = 0; j < availableLangPositions.Count; j++)
                {
                    if (translatedFactsPerLanguage.Count < (j + 1))
                    {
                        translatedFactsPerLanguage.Add(new List<AnimalFactTranslation>());
                    }
                    
                    AnimalFactTranslation afts = new AnimalFactTranslation();
                    // Row 2 is the first animal, so CardIds start at 1. Every data row needs L
                    // times the number of sections cells, or indexing throws; a blank last line is
                    // such a row.
                    afts.CardId = i - 1;
                    afts.EnglishName = spl[0];
                    afts.TranslatedName = spl[j];
                    afts.EnglishFacts = new List<string>();
                    afts.TranslatedFacts = new List<string>();
                    for (int z = 1; z < sectionsPerLanguage; z++)
                    {
                        afts.EnglishFacts.Add(spl[z * availableLangPositions.Count + 0]);
                        afts.TranslatedFacts.Add(spl[z * availableLangPositions.Count + j]);
                    }
                    translatedFactsPerLanguage[j].Add(afts);
                    
                }
            }
            // Add it to the storage repository
            foreach (Language l in Languages)
            {
                for (int i = 0; i < availableLangPositions.Count; i++)
                {
                    if (availableLangPositions[i].Value == null)
                    {
                        continue;
                    }
                    if (l.LanguageName.ToLower().Equals(availableLangPositions[i].Value.ToLower()))
                    {
                        for (int j = 0; j < translatedFactsPerLanguage[i].Count; j++)
                        {
                            l.AnimalFacts.Add(translatedFactsPerLanguage[i][j]);
                        }
                    }
                }
            }
            Debug.Log("Setting animal language to " + Languages[_selected].LanguageName);
            // AnimalTranslations shares the selected language's list rather than copying it.
            AnimalTranslations = Languages[_selected].AnimalFacts;
        }

        /// <summary>
        /// Rebuilds AppTextReferences from TranslationCopyText. Every row with an ID gives each
        /// language an id and text pair. The selected language's column also yields one reference
        /// that pairs the first language's text with the selected text and the scene object
        /// registered for that id.
        /// </summary>
        private void PopulateAppTextTranslations()
        {
            if (Languages == null)
            {
                GetAvailableAppLanguages();
            }

            TranslatedCategoryNames = new List<CategoryTranslation>();

            AppTextReferences = new List<IdTextRef>();

            TextAsset temp = Resources.Load("TranslationCopyText") as TextAsset;
            string[] rows = temp.text.Split('\n');
            for (int i = 1; i < rows.Length; i++)
            {
                string[] spl = rows[i].Split('\t');
                // Skips rows whose ID cell is empty; a non-numeric ID makes Convert.ToInt32 throw.
                if (spl[0] == null || spl[0].Length == 0)
                {
                    continue;
                }

                for (int j = 0; j < spl.Count(); j++) 
                {
                    foreach (Language l in Languages)
                    {
                        if (l.LanguageIndex == j)
                        {
                            l.IdPhrase.Add(new KeyValuePair<int, string>(Convert.ToInt32(spl[0]), spl[j]));
                        }
                    }
                    // By the time j reaches the selected column, columns 1 to j of this row have
                    // been appended, so Last() on the first and the selected language gives this
                    // row's pair. With _selected = 1 this is reached at j = 2, and rows too short
                    // to reach that column add no reference.
                    if (j == _selected + 1)
                    {
                        // SingleOrDefault throws if two entries share a TextId; if there is none,
                        // TextRefObj is null and the text is kept but fills no box.
                        AppTextReferences.Add(ReplaceTextRef(GameObjTextReferences.SingleOrDefault(obj => obj.TextId == Languages[0].IdPhrase.Last().Key).TextRefObj, Languages[0].IdPhrase.Last().Key, Languages[0].IdPhrase.Last().Value, Languages[_selected].IdPhrase.Last().Value));
                    }
                }
            }

            TranslatedCategoryNames = new List<CategoryTranslation>();
            foreach (IdTextRef tr in AppTextReferences)
            {
                // These are nine ids, 1014 to 1022 inclusive; their first-language text becomes
                // the key that GetTranslatedAppTextFromId matches a category against.
                if (tr.Id >= 1014 && tr.Id <= 1022) // This is the ID range for the categories
                {
                    CategoryTranslation newCt = new CategoryTranslation();
                    newCt.OriginalCategoryEnglish = tr.OriginalEnglish;
                    newCt.TranslatedCategoryText = tr.TranslatedText;
                    TranslatedCategoryNames.Add(newCt);
                }
            }
        }

        /// <summary>
        /// Writes each selected-language string into its registered Text box, skipping entries that
        /// have no box.
        /// </summary>
        private void SetReferencedTextBoxes()
        {
            foreach (IdTextRef temp in AppTextReferences)
            {
                if (temp.TextRef != null)
                {
                    var temptext = temp.TranslatedText;
                    // Where that prefix is followed by a space, the space becomes a platform line
                    // break so the word wraps after the hyphen.
                    if (temptext.Contains("Naj- "))
                    {
                        temptext = temptext.Replace("Naj- ", "Naj-" + Environment.NewLine);
                    }
                    temp.TextRef.GetComponent<Text>().text = temptext;                    
                }
            }
        }

        /// <summary>
        /// Only packs the four values into a new IdTextRef.
        /// </summary>
        private IdTextRef ReplaceTextRef(GameObject goRef, int id, string eng, string newLang)
        {
            IdTextRef tempIdTextRef = new IdTextRef
            {
                Id = id,
                OriginalEnglish = eng,
                TranslatedText = newLang,
                TextRef = goRef
            };
            return tempIdTextRef;
        }
    }
}
