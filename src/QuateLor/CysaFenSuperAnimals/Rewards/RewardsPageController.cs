/*
 * Fills in each badge display when the rewards page is enabled, then animates any newly earned
 * badges into place. OnEnable sets the translated names and a progress bar positioned by collected
 * versus required animals. Uncollected or new badges get locked green or grey styling; collected,
 * viewed badges get UpdateBadgeObject's unlocked styling. If the user has new badges,
 * PlaceNewBadges blocks scrolling, shared buttons, help and reward viewing. It flies a NewBadge
 * copy to each new badge in turn, scrolls to it, unlocks it and marks it viewed. If badge 21 was
 * among them, the chief ranger notification is shown afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateLor.CysaFenSuperAnimals.Badges;
using Utility.Translator;
using System;
namespace QuateLor.CysaFenSuperAnimals.Rewards
{
    public class RewardsPageController : MonoBehaviour
    {
        public GameController GC;

        [SerializeField]
        private NewBadge m_NewBadgePrefab;

        [SerializeField]
        private ScrollRect m_ScrollRect;

        [SerializeField]
        private RectTransform m_Content;

        [SerializeField]
        private AudioSource m_PlaceNewBadgeAudioSource;

        public List<BadgeRoot> BadgeDisplays = new List<BadgeRoot>();
        public Sprite RedProgressBar;
        public Sprite RedOverlay;
        public Sprite GreenProgressBar;
        public Sprite GreenOverlay;
        public Sprite GreyProgressBar;
        public Sprite GreyOverlay;

        public ChiefRangerNotificationController ChiefRangerNotificationController { get; set; }

        private Translator _translator;
        /// <summary>
        /// True while new badges are being placed; ViewReward ignores taps during that time.
        /// </summary>
        private bool _placingNewBadges = false;

        void OnEnable()
        {
            if (GC == null)
            {
                GC = FindObjectOfType<GameController>();
            }

            _translator = GC.GetTranslator();

            foreach (BadgeRoot badgeObject in BadgeDisplays)
            {
                badgeObject.BadgeName.text = GetTranslatedBadgeName(badgeObject.Badge.Caption);
                badgeObject.BadgeName.fontSize = 36;

                float currentCount = badgeObject.Badge.CollectedAnimalCount(GC.User);
                float requiredCount = badgeObject.Badge.RequiredAnimalCount();

                // Clamping keeps the bar and text from going past full, so 7 of 5 collected shows
                // as 5 of 5.
                if (currentCount >= requiredCount)
                {
                    currentCount = requiredCount;
                }

                float percentage = currentCount / requiredCount;

                //set the position of the bar itself:
                float anchoredPosition = (Mathf.Abs(-180) * percentage) + (-190);
                // The x position is 180 × percentage − 190, so the bar runs from −190 when empty
                // to −10 when full; 3 of 6 gives −100.
                badgeObject.ProgressBar.GetComponent<RectTransform>().anchoredPosition = new Vector2(anchoredPosition, 0);

                badgeObject.ProgressText.text = currentCount + " / " + requiredCount;

                // Badges that are uncollected, or collected but still new, show the locked sprite
                // here; PlaceNewBadges unlocks the new ones later.
                if (!GC.User.IsBadgeCollected(badgeObject.Badge.Number) || GC.User.IsBadgeNew(badgeObject.Badge.Number))
                {
                    if (Math.Abs(currentCount) > Mathf.Epsilon)
                    {
                        badgeObject.ProgressBar.sprite = GreenProgressBar;
                        badgeObject.ProgressOverlay.sprite = GreenOverlay;
                    }
                    else if (Math.Abs(currentCount) <= Mathf.Epsilon)
                    {
                        badgeObject.ProgressBar.sprite = GreyProgressBar;
                        badgeObject.ProgressOverlay.sprite = GreyOverlay;

                        // Evaluates to −10, the same x a full bar gets from the formula above.
                        float badgeZeroPos = Mathf.Abs(-180) + (-190);
                        badgeObject.ProgressBar.GetComponent<RectTransform>().anchoredPosition = new Vector2(badgeZeroPos, 0);
                    }

                    badgeObject.BadgeSprite.sprite = badgeObject.Badge.LockedSprite;
                }
                else if (!GC.User.IsBadgeNew(badgeObject.Badge.Number))
                {
                    UpdateBadgeObject(badgeObject);
                }
            }

            StartCoroutine(PlaceNewBadges());

        }

        /// <summary>
        /// Gives a badge display its unlocked look: unlocked sprite, red bar and translated name.
        /// With unlockable content it shows the "Reward" prompt and enables its button, raycasts
        /// and animator; otherwise it hides the overlay's parent.
        /// </summary>
        void UpdateBadgeObject(BadgeRoot badgeObject)
        {
            badgeObject.BadgeName.text = badgeObject.Badge.Name;
            badgeObject.BadgeSprite.sprite = badgeObject.Badge.UnlockedSprite;
            badgeObject.ProgressBar.sprite = RedProgressBar;
            badgeObject.ProgressOverlay.sprite = RedOverlay;
            // Uses the caption as the translation key when it contains "_Badge", otherwise the
            // badge's Name.
            badgeObject.BadgeName.text = GetTranslatedBadgeName(badgeObject.Badge.Caption.Contains("_Badge") ? badgeObject.Badge.Caption : badgeObject.Badge.Name);

            if (badgeObject.HasUnlockableContent)
            {
                badgeObject.ProgressText.text = _translator.GetTranslatedAppText("Reward");
                badgeObject.Button.enabled = true;
                badgeObject.ProgressBar.raycastTarget = true;
                badgeObject.GetComponentInChildren<Animator>().enabled = true;
            }
            else
            {
                //For the non-clickables:
                badgeObject.ProgressOverlay.transform.parent.gameObject.SetActive(false);
            }
        }

        public void ViewReward(Sprite dioramaSprite)
        {
            if (!_placingNewBadges)
            {
                GC.PlayAudio_ButtonTap();
                GC.ViewReward(dioramaSprite);
            }
        }

        IEnumerator PlaceNewBadges()
        {
            bool rewardedChiefRangerBadge = false;

            _placingNewBadges = GC.User.NewBadges.Any();

            if (_placingNewBadges)
            {
                GC.DisableSharedUIButtons();
                GC.SuppressHelpDialog = true;
                m_ScrollRect.enabled = false;

                foreach (BadgeRoot badgeObject in BadgeDisplays)
                {
                    if (GC.User.IsBadgeNew(badgeObject.Badge.Number))
                    {
                        //if the badge is the chief ranger diorama, set the flag
                        if(badgeObject.Badge.Number.Equals(21))
                        {
                            // Remembered so the chief ranger notification shows only after all new
                            // badges are placed.
                            rewardedChiefRangerBadge = true;
                        
                        }

                        NewBadge newBadge = Instantiate<NewBadge>(m_NewBadgePrefab);

                        newBadge.Init(badgeObject.Badge.UnlockedSprite);
                     
                        RectTransform newBadgeTransform = newBadge.GetComponent<RectTransform>();


                        newBadgeTransform.SetParent(GetComponent<RectTransform>());

                        newBadgeTransform.anchoredPosition3D = new Vector3(0f, -698f, 0);
                        newBadgeTransform.localRotation = Quaternion.identity;

                        float targetBadgePosition = badgeObject.GetComponent<RectTransform>().anchoredPosition.x;
                        // Scroll target is −(y + 698): a badge display at y −1200 gives a content
                        // y of 502.
                        float targetScrollPosition = (badgeObject.GetComponent<RectTransform>().anchoredPosition.y + 698) * -1;

                        m_PlaceNewBadgeAudioSource.Play();

                        //make it appear on top of the current page (and the middle of the screen)

                        float lerpValue = 0f;

                        // Each frame lerps from the current values toward the targets. lerpValue
                        // grows by deltaTime / 2, so the fly-in takes about two seconds and eases
                        // out.
                        while (lerpValue <= 1f)
                        {
                            //scale it to be bigger
                            newBadgeTransform.localScale = new Vector3(Mathf.Lerp(newBadgeTransform.localScale.x, 1.5f, lerpValue), Mathf.Lerp(newBadgeTransform.localScale.y, 1.5f, lerpValue), 1f);

                            newBadgeTransform.anchoredPosition = new Vector2(Mathf.Lerp(newBadgeTransform.anchoredPosition.x, targetBadgePosition, lerpValue), newBadgeTransform.anchoredPosition.y);

                            m_Content.anchoredPosition = new Vector2(m_Content.anchoredPosition.x, Mathf.Lerp(m_Content.anchoredPosition.y, targetScrollPosition, lerpValue));

                            lerpValue += Time.deltaTime / 2f;
                            yield return null;
                        }

                        // The display is unlocked and marked viewed only after the fly-in
                        // finishes.
                        UpdateBadgeObject(badgeObject);
                        GC.User.MarkBadgeAsViewed(badgeObject.Badge.Number);

                        //resize it back to scale 1
                        lerpValue = 0f;

                        // Shrinks back toward scale 1 over about a third of a second. On the step
                        // where lerpValue passes 1, it waits for the NewBadge's SlamDown coroutine
                        // before the loop ends.
                        while (lerpValue <= 1f)
                        {
                            newBadgeTransform.localScale = new Vector3(Mathf.Lerp(newBadgeTransform.localScale.x, 1f, lerpValue), Mathf.Lerp(newBadgeTransform.localScale.y, 1f, lerpValue), 1f);

                            lerpValue += Time.deltaTime * 3;

                            if (lerpValue > 1)
                            {
                                yield return StartCoroutine(newBadge.SlamDown());

                            }
                            else
                            {
                                yield return null;
                            }

                        }

                    }
                }

                //Everything is done, re-enable scrolling, sizing, and UI.
                if(rewardedChiefRangerBadge)
                {
                    // The help dialog stays suppressed on this path; the notification lifts that
                    // suppression when it is dismissed. The ChiefRangerNotificationController
                    // property must have been assigned.
                    yield return new WaitForSeconds(1);
                    this.ChiefRangerNotificationController.Show();
                }
                else
                {
                    GC.SuppressHelpDialog = false;
                }

                _placingNewBadges = false;
                m_ScrollRect.enabled = true;
                GC.EnableSharedUIButtons();


            }
        }

        /// <summary>
        /// Logs the lookup, then returns the translator's text for the given key.
        /// </summary>
        private string GetTranslatedBadgeName(string eng)
        {

            Debug.Log("Getting badge translation for " + eng + "= \n" + _translator.GetTranslatedAppText(eng));

            return _translator.GetTranslatedAppText(eng);
        }
    }
}
