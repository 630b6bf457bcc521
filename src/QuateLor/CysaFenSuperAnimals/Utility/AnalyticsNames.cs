/*
 * Maps the app's screen and event enum values to the fixed English strings used for usage
 * tracking. A caller looks up a screen's title, or an event's category and action, by enum key.
 * The static constructor builds all three tables once, before any of them is first read. Each
 * table is a public mutable field, so entries can be replaced or added at run time. The two event
 * tables share the same fifteen keys, so any event that has a category also has an action.
 */
using System.Collections.Generic;
namespace QuateLor.CysaFenSuperAnimals.Utility
{
    /// <summary>
    /// Holds only lookup data and sends nothing itself.
    /// </summary>
    public static class AnalyticsNames
    {
        /// <summary>
        /// Screen to title, with thirty-three entries, including one category screen and one card
        /// screen for each of the nine categories from Fastest to Showiest.
        /// </summary>
        public static Dictionary<AnalyticsScreen, string> AnalyticsScreenTitles;
        /// <summary>
        /// Event to the group it is reported under: ten scanner events, three collection events and
        /// two rewards events.
        /// </summary>
        public static Dictionary<AnalyticsEvent, string> AnalyticsEventCategories;
        /// <summary>
        /// Event to a readable action name; for every key it is the enum name with spaces between
        /// the words, so Animal3DPictureShared gives Animal 3D Picture Shared.
        /// </summary>
        public static Dictionary<AnalyticsEvent, string> AnalyticsEventActions;



        /// <summary>
        /// Runs once, before the first access to any static member; if it threw, every later access
        /// to the class would raise TypeInitializationException.
        /// </summary>
        static AnalyticsNames()
        {
            // Indexing with a screen value not listed here throws KeyNotFoundException, while
            // TryGetValue returns false instead.
            AnalyticsScreenTitles = new Dictionary<AnalyticsScreen, string>
            {
                { AnalyticsScreen.StartScreen, "Start Screen" },
                { AnalyticsScreen.ScanScreenLookingForCard, "Scan Screen - Looking For Card" },
                { AnalyticsScreen.ScanScreenLookingForDiorama, "Scan Screen - Looking For Diorama" },
                { AnalyticsScreen.ScanScreenViewingCardPack, "Scan Screen - Viewing Card Pack" },
                { AnalyticsScreen.ScanScreenViewing2DAnimal, "Scan Screen - Viewing 2D Animal" },
                { AnalyticsScreen.ScanScreenViewing3DAnimal, "Scan Screen - Viewing 3D Animal" },
                { AnalyticsScreen.ScanScreenViewingDiorama, "Scan Screen - Viewing Diorama" },
                { AnalyticsScreen.ScanScreenViewingPoster, "Scan Screen - Viewing Poster" },
                { AnalyticsScreen.CollectionScreen, "Collection Screen" },
                { AnalyticsScreen.CategoryScreenFastest, "Category Screen - Fastest" },
                { AnalyticsScreen.CategoryScreenToughest, "Category Screen - Toughest" },
                { AnalyticsScreen.CategoryScreenDeadliest, "Category Screen - Deadliest" },
                { AnalyticsScreen.CategoryScreenSmartest, "Category Screen - Smartest" },
                { AnalyticsScreen.CategoryScreenFiercest, "Category Screen - Fiercest" },
                { AnalyticsScreen.CategoryScreenWeirdest, "Category Screen - Weirdest" },
                { AnalyticsScreen.CategoryScreenSneakiest, "Category Screen - Sneakiest" },
                { AnalyticsScreen.CategoryScreenLoudest, "Category Screen - Loudest" },
                { AnalyticsScreen.CategoryScreenShowiest, "Category Screen - Showiest" },
                { AnalyticsScreen.CardScreenFastest, "Card Screen - Fastest" },
                { AnalyticsScreen.CardScreenToughest, "Card Screen - Toughest" },
                { AnalyticsScreen.CardScreenDeadliest, "Card Screen - Deadliest" },
                { AnalyticsScreen.CardScreenSmartest, "Card Screen - Smartest" },
                { AnalyticsScreen.CardScreenFiercest, "Card Screen - Fiercest" },
                { AnalyticsScreen.CardScreenWeirdest, "Card Screen - Weirdest" },
                { AnalyticsScreen.CardScreenSneakiest, "Card Screen - Sneakiest" },
                { AnalyticsScreen.CardScreenLoudest, "Card Screen - Loudest" },
                { AnalyticsScreen.CardScreenShowiest, "Card Screen - Showiest" },
                { AnalyticsScreen.RewardsScreen, "Rewards Screen" },
                { AnalyticsScreen.GetCardsHelpScreen, "Get Cards Help Screen" },
                { AnalyticsScreen.BuyBookHelpScreen, "Buy Book Help Screen" },
                { AnalyticsScreen.SharePhotoScreen, "Share Photo Screen" },
                { AnalyticsScreen.FinalBadgeScreen, "Final Badge Screen" },
                { AnalyticsScreen.CameraDisabledScreen, "Camera Disabled Screen" }
            };

            // The same category string repeats across many events, so the category alone cannot
            // tell events apart and the action is needed with it.
            AnalyticsEventCategories = new Dictionary<AnalyticsEvent, string>
            {
                { AnalyticsEvent.CardScanned, "Scanner Events" },
                { AnalyticsEvent.CardPackTapped, "Scanner Events" },
                { AnalyticsEvent.Animal2DTapped, "Scanner Events" },
                { AnalyticsEvent.Animal3DTapped, "Scanner Events" },
                { AnalyticsEvent.Buffalo3DPosterTapped, "Scanner Events" },
                { AnalyticsEvent.Animal3DPictureTaken, "Scanner Events" },
                { AnalyticsEvent.Animal3DPictureShared, "Scanner Events" },
                { AnalyticsEvent.DioramaScanned, "Scanner Events" },
                { AnalyticsEvent.DioramaLockedTapped, "Scanner Events" },
                { AnalyticsEvent.DioramaAnimalTapped, "Scanner Events" },
                { AnalyticsEvent.CardSelected, "Collection Events" },
                { AnalyticsEvent.CardTapped, "Collection Events" },
                { AnalyticsEvent.FactTapped, "Collection Events" },
                { AnalyticsEvent.BadgeEarned, "Rewards Events" },
                { AnalyticsEvent.RewardButtonTapped, "Rewards Events" }
            };

            // Keyed by exactly the same events as AnalyticsEventCategories; add a new event to
            // both tables, or one of the two lookups will fail for it.
            AnalyticsEventActions = new Dictionary<AnalyticsEvent, string>
            {
                { AnalyticsEvent.CardScanned, "Card Scanned" },
                { AnalyticsEvent.CardPackTapped, "Card Pack Tapped" },
                { AnalyticsEvent.Animal2DTapped, "Animal 2D Tapped" },
                { AnalyticsEvent.Animal3DTapped, "Animal 3D Tapped" },
                { AnalyticsEvent.Buffalo3DPosterTapped, "Buffalo 3D Poster Tapped" },
                { AnalyticsEvent.Animal3DPictureTaken, "Animal 3D Picture Taken" },
                { AnalyticsEvent.Animal3DPictureShared, "Animal 3D Picture Shared" },
                { AnalyticsEvent.DioramaScanned, "Diorama Scanned" },
                { AnalyticsEvent.DioramaLockedTapped, "Diorama Locked Tapped" },
                { AnalyticsEvent.DioramaAnimalTapped, "Diorama Animal Tapped" },
                { AnalyticsEvent.CardSelected, "Card Selected" },
                { AnalyticsEvent.CardTapped, "Card Tapped" },
                { AnalyticsEvent.FactTapped, "Fact Tapped" },
                { AnalyticsEvent.BadgeEarned, "Badge Earned" },
                { AnalyticsEvent.RewardButtonTapped, "Reward Button Tapped" },
            };
        }
    }
}
