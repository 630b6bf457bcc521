/*
 * The events reported to analytics, each with a category and an action in AnalyticsNames.
 */
namespace QuateLor.CysaFenSuperAnimals.Utility
{
    public enum AnalyticsEvent
    {
        CardScanned,
        CardPackTapped,
        Animal2DTapped,
        Animal3DTapped,
        Buffalo3DPosterTapped,
        Animal3DPictureTaken,
        Animal3DPictureShared,
        DioramaScanned,
        DioramaLockedTapped,
        DioramaAnimalTapped,
        CardSelected,
        CardTapped,
        FactTapped,
        BadgeEarned,
        RewardButtonTapped
    }
}
