/*
 * Plain holder of references for one badge prefab's UI, so other code can fill in the progress
 * bar, text, sprite and button for its Badge.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateLor.CysaFenSuperAnimals.Badges
{
    //The object that is part of the badge prefab
    public class BadgeRoot : MonoBehaviour
    {
        //UI elements
        public Image ProgressBar;
        public Image ProgressOverlay;
        public Text ProgressText;
        public Text BadgeName;
        public Image BadgeSprite;
        public Badge Badge;

        public Button Button;

        public bool HasUnlockableContent;
    }
}
