/*
 * Runs the app's top-level flow: it switches between the splash, start, scanner, collection,
 * category, card and rewards screens, and it drives the Vuforia scan loop that adds and removes
 * augmentations under tracked targets. Update runs every frame. It logs the current analytics
 * screen, handles Escape, and then either tears down all AR content (when off the scanner or
 * behind an overlay) or spawns content for newly tracked targets and clears it from lost ones. The
 * private ScannerStatus is the shared state: spawn methods and SwitchToScreen write it, and the
 * frame loop, help text, helping hands, analytics and the action button read it. Collecting a card
 * and taking a Big Five photo are coroutine sequences; the photo result comes back through the
 * screenshot callback registered in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuateLor.CysaFenSuperAnimals.Animals;
using QuateLor.CysaFenSuperAnimals.Badges;
using QuateLor.CysaFenSuperAnimals.Collection;
using QuateLor.CysaFenSuperAnimals.Diorama;
using QuateLor.CysaFenSuperAnimals.Help;
using QuateLor.CysaFenSuperAnimals.Photo;
using QuateLor.CysaFenSuperAnimals.Rewards;
using QuateLor.CysaFenSuperAnimals.Scanner;
using QuateLor.CysaFenSuperAnimals.UI;
using QuateLor.CysaFenSuperAnimals.User;
using QuateLor.CysaFenSuperAnimals.Utility;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Utility.Translator;
using VoxelBusters.NativePlugins;


namespace QuateLor.CysaFenSuperAnimals
{
    public class GameController : MonoBehaviour
    {
        /// <summary>
        /// Badge definitions that CheckBadges tests against the user and that GetBadges exposes;
        /// ViewReward matches these by Name against a sprite's name.
        /// </summary>
        [Header("-------Settings-------")]
        [SerializeField] private Badge[] m_BadgeObjects;

        /// <summary>
        /// DrumLoopAudioSource is destroyed and set to null once Lets Go is tapped, so later code
        /// has to check it for null.
        /// </summary>
        [Header("-------Audio-------")]
        public AudioSource ButtonTapAudioSource;
        public AudioSource ButtonErrorAudioSource;
        public AudioSource PlaceCardsAudioSource;
        public AudioSource DrumLoopAudioSource;
        public AudioSource MusicAudioSource;
        public AudioSource ScanModeLoopAudioSource;

        [Header("-------Cameras-------")]
        public Camera UICamera;
        public Camera ARCamera;

        [Header("-------Scanner Screen-------")]
        public GameObject ScannerScreenObject;
        public GameObject CardScannerFrame;
        public GameObject PageScannerFrame;
        public Image PageScannerFrameGhostImage;
        public Button Big5TakePhotoButton;
        public Button AugmentationActionButton;
        public GameObject Big5Heart;

        [Header("-------UI Screens-------")]
        public Canvas SplashScreen;
        public Canvas StartScreen;
        public Canvas CollectionsScreen;
        /// <summary>
        /// The rewards screen is a PrefabParent that is shown and dismissed rather than toggled
        /// with SetActive, so SwitchToScreen handles it as a special case.
        /// </summary>
        public PrefabParent RewardsScreen;

        [Header("-------Shared UI-------")]
        public GameObject SharedUI;
        public GameObject TransferLayer;
        public HelpDialogController HelpDialog;
        public Animator AugmentedSceneHelpingHands;
        public ZandiFirstBadgeController m_ZandiFirstBadge;
        public Button SharedUI_BackButton;
        public Button SharedUI_ScanButton;
        public Sprite SharedUI_ScanButtonInactiveSprite;
        public Sprite SharedUI_ScanButtonActiveSprite;
        public Button SharedUI_CollectionButton;
        public Sprite SharedUI_CollectionButtonInactiveSprite;
        public Sprite SharedUI_CollectionButtonActiveSprite;
        public NotificationBubble SharedUI_CollectionNotification;
        public Button SharedUI_RewardsButton;
        public Sprite SharedUI_RewardsButtonInactiveSprite;
        public Sprite SharedUI_RewardsButtonActiveSprite;
        public NotificationBubble SharedUI_RewardsNotification;
        public Button SharedUI_HelpButton;

        [Header("-------Overlay UI Screens-------")]
        public PrefabParent CameraDisabledScreen;
        public PrefabParent GetCardsScreen;
        public PrefabParent GetBookScreen;
        public PrefabParent SharePhotoScreen;
        public PrefabParent PhotoOverlay;

        [Header("------Big Five Prefabs------")]
        [SerializeField] private string m_LionPrefabResourcePath;
        [SerializeField] private string m_BuffaloPrefabResourcePath;
        [SerializeField] private string m_RhinoPrefabResourcePath;
        [SerializeField] private string m_LeopardPrefabResourcePath;
        [SerializeField] private string m_ElephantPrefabResourcePath;

        [Header("------Localisation------")]
        [SerializeField] private string m_AppLanguage;

        private StateManager _vuforiaStateManager;
        /// <summary>
        /// Loaded Animal assets for the user's collected numbers; SpawnNewCardSequence adds to it
        /// whenever it adds to the user's collection, so both stay in step.
        /// </summary>
        private List<Animal> _collectedAnimals;
        /// <summary>
        /// Most recently spawned 2D or 3D animal instance; InitializeAnimal reads it straight after
        /// SpawnAnimal sets it.
        /// </summary>
        private GameObject _currentAnimal;
        private Translator _translator;

        public User.User User { get; private set; }

        public ReadOnlyCollection<Animal> CollectedAnimals
        {
            // Returns a read-only wrapper over the live list, so callers see later additions but
            // cannot change the list themselves.
            get { return _collectedAnimals.AsReadOnly(); }
        }

        //Lifecycle Methods
        private void Start()
        {
            // Order matters here: User must exist before the notification and sparkle Init calls
            // below, which are given its methods.
            _vuforiaStateManager = TrackerManager.Instance.GetStateManager();
            ScreenshotManager.OnScreenshotTaken += OnScreenShotTaken;
            VuforiaARController.Instance.RegisterVuforiaInitErrorCallback(OnVuforiaInitError);
            User = new User.User(false);

            // The count methods themselves are passed, not their current values.
            SharedUI_CollectionNotification.Init(User.GetNewAnimalCount);
            SharedUI_RewardsNotification.Init(User.GetNewBadgeCount);
            SharedUI_CollectionButton.GetComponentInChildren<ButtonSparkleController>().Init(User.GetNewAnimalCount);
            SharedUI_RewardsButton.GetComponentInChildren<ButtonSparkleController>().Init(User.GetNewBadgeCount);

            // Turns each stored animal number into its asset through RetrieveAnimalData; a number
            // with no asset gives a null entry, because Resources.Load returns null when nothing
            // is found.
            _collectedAnimals = User.CollectedAnimals.Select(RetrieveAnimalData).ToList();
            // The start screen is treated as current, so the first SwitchToScreen call deactivates
            // it.
            _currentScreen = StartScreen.gameObject;

            // Requires a scene object named exactly "Language Controller" that carries a
            // Translator.
            _translator = GameObject.Find("Language Controller").GetComponent<Translator>();
            if (m_AppLanguage == null || m_AppLanguage.Length == 0)
            {
                m_AppLanguage = "English"; 
            }
            _translator.TranslateOnStartup(m_AppLanguage);

            // The splash screen stays up for a fixed delay, after which the drum loop starts.
            StartCoroutine(FakeSplashScreenLoading());
        }

        private void OnVuforiaInitError(VuforiaUnity.InitError error)
        {
            // Only a missing camera permission is handled here; every other init error is ignored
            // by this callback.
            if (error == VuforiaUnity.InitError.INIT_NO_CAMERA_ACCESS)
            {
                CameraDisabledScreen.Show();
            }
        }

        private ScannerScreenStatus _scannerStatus;
        /// <summary>
        /// Remembers the last scanning mode, so the scanner can go back to it when a tracked target
        /// is lost.
        /// </summary>
        private ScannerScreenStatus _lastScanningStatus;
        private bool _dioramaUnlocked;

        /// <summary>
        /// Assigning a scanning mode also records it in _lastScanningStatus. For example,
        /// ScanningForDiorama becomes Diorama when a page is found, and when tracking stops Update
        /// restores ScanningForDiorama rather than card scanning.
        /// </summary>
        private ScannerScreenStatus ScannerStatus
        {
            get { return _scannerStatus; }
            set
            {
                _scannerStatus = value;

                if (_scannerStatus.Equals(ScannerScreenStatus.ScanningForCard) ||
                    _scannerStatus.Equals(ScannerScreenStatus.ScanningForDiorama))
                {
                    _lastScanningStatus = _scannerStatus;
                }
            }
        }

        /// <summary>
        /// Last analytics screen recorded; LogScreen only logs when the screen it computes differs
        /// from this.
        /// </summary>
        private AnalyticsScreen _screen;
        private int _currentDioramaNumber;
        private GameObject _currentScreen;

        /// <summary>
        /// Builds the analytics screen from a priority chain in which the first matching branch
        /// wins. While the start screen object still exists (StartScreen is not null), every branch
        /// after it is skipped, whatever else is visible.
        /// </summary>
        private void LogScreen()
        {
            var toLog = AnalyticsScreen.None;
            if (CameraDisabledScreen.IsActive)
            {
                toLog = AnalyticsScreen.CameraDisabledScreen;
            }
            else if (GetCardsScreen.IsActive)
            {
                toLog = AnalyticsScreen.GetCardsHelpScreen;
            }
            else if (StartScreen != null)
            {
                toLog = AnalyticsScreen.StartScreen;
            }
            else if (GetBookScreen.IsActive)
            {
                toLog = AnalyticsScreen.BuyBookHelpScreen;
            }
            else if (SharePhotoScreen.IsActive)
            {
                toLog = AnalyticsScreen.SharePhotoScreen;
            }
            else if (FindObjectOfType<ChiefRangerNotificationController>().Showing)
            {
                toLog = AnalyticsScreen.FinalBadgeScreen;
            }
            else if (_currentScreen == ScannerScreenObject)
            {
                // Each scanner status maps to its own analytics screen; a status not listed leaves
                // None.
                switch (ScannerStatus)
                {
                    case ScannerScreenStatus.ScanningForCard:
                        toLog = AnalyticsScreen.ScanScreenLookingForCard;
                        break;
                    case ScannerScreenStatus.ScanningForDiorama:
                        toLog = AnalyticsScreen.ScanScreenLookingForDiorama;
                        break;
                    case ScannerScreenStatus.CardPack:
                        toLog = AnalyticsScreen.ScanScreenViewingCardPack;
                        break;
                    case ScannerScreenStatus.Animal2D:
                        toLog = AnalyticsScreen.ScanScreenViewing2DAnimal;
                        break;
                    case ScannerScreenStatus.Animal3D:
                        toLog = AnalyticsScreen.ScanScreenViewing3DAnimal;
                        break;
                    case ScannerScreenStatus.Diorama:
                        toLog = AnalyticsScreen.ScanScreenViewingDiorama;
                        break;
                    case ScannerScreenStatus.Poster:
                        toLog = AnalyticsScreen.ScanScreenViewingPoster;
                        break;
                }
            }
            else if (_currentScreen == CollectionsScreen.gameObject)
            {
                toLog = AnalyticsScreen.CollectionScreen;
            }
            else if (RewardsScreen.IsActive)
            {
                toLog = AnalyticsScreen.RewardsScreen;
            }
            else if (_currentScreen.GetComponent<CategoryScreenController>() != null)
            {
                CategoryScreenController controller = _currentScreen.GetComponent<CategoryScreenController>();
                switch (controller.Category)
                {
                    case Animals.Category.Fastest:
                        toLog = AnalyticsScreen.CategoryScreenFastest;
                        break;
                    case Animals.Category.Toughest:
                        toLog = AnalyticsScreen.CategoryScreenToughest;
                        break;
                    case Animals.Category.Deadliest:
                        toLog = AnalyticsScreen.CategoryScreenDeadliest;
                        break;
                    case Animals.Category.Smartest:
                        toLog = AnalyticsScreen.CategoryScreenSmartest;
                        break;
                    case Animals.Category.Fiercest:
                        toLog = AnalyticsScreen.CategoryScreenFiercest;
                        break;
                    case Animals.Category.Weirdest:
                        toLog = AnalyticsScreen.CategoryScreenWeirdest;
                        break;
                    case Animals.Category.Sneakiest:
                        toLog = AnalyticsScreen.CategoryScreenSneakiest;
                        break;
                    case Animals.Category.Loudest:
                        toLog = AnalyticsScreen.CategoryScreenLoudest;
                        break;
                    case Animals.Category.Showiest:
                        toLog = AnalyticsScreen.CategoryScreenShowiest;
                        break;
                }
            }
            else if (_currentScreen.GetComponent<CardScreenController>() != null)
            {
                CardScreenController controller = _currentScreen.GetComponent<CardScreenController>();
                switch (controller.Category)
                {
                    case Animals.Category.Fastest:
                        toLog = AnalyticsScreen.CardScreenFastest;
                        break;
                    case Animals.Category.Toughest:
                        toLog = AnalyticsScreen.CardScreenToughest;
                        break;
                    case Animals.Category.Deadliest:
                        toLog = AnalyticsScreen.CardScreenDeadliest;
                        break;
                    case Animals.Category.Smartest:
                        toLog = AnalyticsScreen.CardScreenSmartest;
                        break;
                    case Animals.Category.Fiercest:
                        toLog = AnalyticsScreen.CardScreenFiercest;
                        break;
                    case Animals.Category.Weirdest:
                        toLog = AnalyticsScreen.CardScreenWeirdest;
                        break;
                    case Animals.Category.Sneakiest:
                        toLog = AnalyticsScreen.CardScreenSneakiest;
                        break;
                    case Animals.Category.Loudest:
                        toLog = AnalyticsScreen.CardScreenLoudest;
                        break;
                    case Animals.Category.Showiest:
                        toLog = AnalyticsScreen.CardScreenShowiest;
                        break;
                }
            }

            // A move to None is recorded but not sent, so going Collection, then None, then
            // Collection logs the collection screen twice.
            if (toLog != _screen)
            {
                if (!toLog.Equals(AnalyticsScreen.None))
                {
                    // Dictionary lookup, so an analytics screen without a title entry throws
                    // KeyNotFoundException.
                    GoogleAnalyticsV4.instance.LogScreen(AnalyticsNames.AnalyticsScreenTitles[toLog]);
                }
                _screen = toLog;
            }
        }
        
        //Vuforia Special Methods
        void Update()
        {
            // Runs every frame: analytics first, then Escape handling, then either the AR teardown
            // branch or the AR scan branch.
            LogScreen();
            // On Android the back button arrives as Escape. On the start screen it only dismisses
            // help; elsewhere the first matching case wins, and the app quits from the camera
            // disabled screen or from card scanning on the scanner.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                HelpDialog.Dismiss();

                if (StartScreen == null || _currentScreen != StartScreen.gameObject)
                {
                    if (CameraDisabledScreen.IsActive)
                    {
                        Application.Quit();
                    }
                    else if (SharePhotoScreen.IsActive)
                    {
                        SharePhotoScreen_NoThanks();
                    }
                    else if (GetCardsScreen.IsActive)
                    {
                        GetCardsScreen.Dismiss();
                    }
                    else if (GetBookScreen.IsActive)
                    {
                        GetBookScreen.Dismiss();
                    }
                    else if (SharedUI_BackButton.isActiveAndEnabled && SharedUI_BackButton.interactable)
                    {
                        Back();
                    }
                    else if (SharedUI_ScanButton.interactable)
                    {
                        if (_currentScreen == ScannerScreenObject && ScannerStatus == ScannerScreenStatus.ScanningForCard)
                        {
                            Application.Quit();
                        }
                        else
                        {
                            ScanButtonClicked();
                        }
                    }
                }
            }

            // Off the scanner or behind an overlay: all AR content and scanner UI are removed
            // every frame, and the AR camera is switched off.
            if (_currentScreen != ScannerScreenObject || OverlayScreenActive)
            {
                if (ScanModeLoopAudioSource.isPlaying)
                {
                    ScanModeLoopAudioSource.Stop();
                }

                if (MusicAudioSource.gameObject.activeInHierarchy)
                {
                    // Music plays on every non-scanner screen except card screens, where it is
                    // stopped.
                    if (!MusicAudioSource.isPlaying && _currentScreen.GetComponent<CardScreenController>() == null)
                    {
                        MusicAudioSource.Play();
                    }
                    else if (MusicAudioSource.isPlaying && _currentScreen.GetComponent<CardScreenController>() != null)
                    {
                        MusicAudioSource.Stop();
                    }
                }

                // Every augmentation is destroyed, tracked or not, so trackables have no children
                // when the scanner returns and their content spawns afresh.
                var trackables = _vuforiaStateManager.GetTrackableBehaviours();
                foreach (TrackableBehaviour trackableBehavior in trackables)
                {
                    DestroyAugmentation(trackableBehavior);
                }

                CardScannerFrame.SetActive(false);
                PageScannerFrame.SetActive(false);
                AugmentationActionButton.gameObject.SetActive(false);
                Big5TakePhotoButton.gameObject.SetActive(false);
                ARCamera.gameObject.SetActive(false);
            }
            else
            {
                // Scanner branch: the AR camera is on and the menu music is stopped.
                ARCamera.gameObject.SetActive(true);

                if (MusicAudioSource.isPlaying)
                {
                    MusicAudioSource.Stop();
                }

                List<TrackableBehaviour> activeTrackables = _vuforiaStateManager.GetActiveTrackableBehaviours().ToList();

                // When nothing is tracked, any viewing status falls back to the remembered
                // scanning mode and all leftover content is cleared.
                if (activeTrackables.Count == 0)
                {
                    if (ScannerStatus.Equals(ScannerScreenStatus.CardPack) ||
                        ScannerStatus.Equals(ScannerScreenStatus.Animal2D) ||
                        ScannerStatus.Equals(ScannerScreenStatus.Animal3D) ||
                        ScannerStatus.Equals(ScannerScreenStatus.Diorama) ||
                        ScannerStatus.Equals(ScannerScreenStatus.Poster) )
                    {
                        ScannerStatus = _lastScanningStatus;
                    }

                    var trackables = _vuforiaStateManager.GetTrackableBehaviours();
                    foreach (TrackableBehaviour trackableBehavior in trackables)
                    {
                        DestroyAugmentation(trackableBehavior);
                    }
                }

                //Map/Diorama Logic
                var activeTrackablesWithoutAugmentations =
                    from at in activeTrackables
                    where at.transform.childCount == 0
                    select at;

                foreach (TrackableBehaviour activatedTrackable in activeTrackablesWithoutAugmentations)
                {
                    HelpDialog.Dismiss();
                    Debug.Log("Active tracable info: ");
                    Debug.Log("tag: " + activatedTrackable.tag);
                    Debug.Log("name: " + activatedTrackable.name);
                    Debug.Log("trackable name: " + activatedTrackable.TrackableName);

                    // The target's tag chooses the content: poster, blocked (nothing), diorama, or
                    // an animal card as the default.
                    if (activatedTrackable.tag == "Poster")
                    {
                        GameObject posterPrefab = Resources.Load<GameObject>("Prefabs/Scanner Screen/Poster");
                        var poster = Instantiate(posterPrefab);
                        // The prefab's local scale is saved before SetParent and set again
                        // afterwards, because SetParent keeps world scale by default and would
                        // change it under the target.
                        var scale = poster.transform.localScale;
                        poster.transform.SetParent(activatedTrackable.transform);
                        poster.transform.localScale = scale;

                        poster.GetComponentInChildren<AnimalController3D>().Init(this);
                        ScannerStatus = ScannerScreenStatus.Poster;
                    }
                    else if (activatedTrackable.tag == "Blocked Target")
                    {
                        //Do nothing.
                    }
                    else if (activatedTrackable.tag == "Diorama")
                    {
                        // The DioramaController sits on the trackable itself; its badge number is
                        // kept for analytics and for DioramaAnimalTapped.
                        var controller = activatedTrackable.gameObject.GetComponent<DioramaController>();
                        _currentDioramaNumber = controller.Badge.Number;

                        LogAnalyticsEvent(AnalyticsEvent.DioramaScanned, _currentDioramaNumber);

                        controller.Activate();
                        _dioramaUnlocked = controller.Unlocked;

                        ScannerStatus = ScannerScreenStatus.Diorama;
                    }
                    else //ANIMAL SCANNED
                    {
                        // Any other tag is treated as an animal card whose trackable name is the
                        // animal number.
                        SpawnSequence(activatedTrackable);
                    }
                }

                // Targets that are no longer tracked but still hold content have that content
                // removed.
                var trackablesWithAugmentations = from x in _vuforiaStateManager.GetTrackableBehaviours()
                                                  where !activeTrackables.Contains(x)
                                                  where x.transform.childCount > 0
                                                  select x;

                foreach (TrackableBehaviour activatedTrackable in trackablesWithAugmentations)
                {
                    DestroyAugmentation(activatedTrackable);
                }
                // Scanner frame, action button, photo button and heart visibility are recomputed
                // from ScannerStatus every frame.
                CardScannerFrame.SetActive(ScannerStatus.Equals(ScannerScreenStatus.ScanningForCard));
                PageScannerFrame.SetActive(ScannerStatus.Equals(ScannerScreenStatus.ScanningForDiorama));
                AugmentationActionButton.gameObject.SetActive(
                    ScannerStatus.Equals(ScannerScreenStatus.CardPack) || 
                    ScannerStatus.Equals(ScannerScreenStatus.Animal2D) ||
                    ScannerStatus.Equals(ScannerScreenStatus.Animal3D) ||
                    ScannerStatus.Equals(ScannerScreenStatus.Diorama) ||
                    ScannerStatus.Equals(ScannerScreenStatus.Poster));

                // The photo button appears only for a 3D animal and only after the user has
                // interacted with a 3D animal.
                Big5TakePhotoButton.gameObject.SetActive(ScannerStatus.Equals(ScannerScreenStatus.Animal3D) &&
                                                         User.HasInteractedWith3DAnimal);

                // The heart shows while the user holds a Big Five heart for the animal currently
                // on screen.
                Big5Heart.SetActive(ScannerStatus.Equals(ScannerScreenStatus.Animal3D) &&
                                                           User.HasBig5Heart(_currentAnimalNumber));

                StartStopScannerScreenAmbientSound();
            }
        }      
        // End of Vuforia Special Methods

        private void StartStopScannerScreenAmbientSound()
        {
            // The ambient loop plays while scanning and for 3D animals and posters, and stops for
            // card packs, 2D animals and dioramas.
            switch (ScannerStatus)
            {
                case ScannerScreenStatus.ScanningForCard:
                case ScannerScreenStatus.ScanningForDiorama:
                case ScannerScreenStatus.Animal3D:
                case ScannerScreenStatus.Poster:
                    if (!ScanModeLoopAudioSource.isPlaying)
                    {
                        ScanModeLoopAudioSource.Play();
                    }
                    break;
                default:
                    if (ScanModeLoopAudioSource.isPlaying)
                    {
                        ScanModeLoopAudioSource.Stop();
                    }
                    break;
            }
        }

        public void AugmentationActionButtonClicked()
        {
            // If the first-badge popup is up, the tap only dismisses it.
            if (m_ZandiFirstBadge.Showing)
            {
                m_ZandiFirstBadge.Dismiss();
            }
            else
            {
                // The tap goes to whichever controller for the current status exists in the scene;
                // if none is found, nothing happens.
                switch (ScannerStatus)
                {
                    case ScannerScreenStatus.CardPack:
                        var cardPackController = FindObjectOfType<CardPackController>();
                        if (cardPackController != null)
                        {
                            LogAnalyticsEvent(AnalyticsEvent.CardPackTapped, _currentAnimalNumber);
                            cardPackController.PerformAction();
                        }
                        break;
                    case ScannerScreenStatus.Animal2D:
                        var animalRoot = FindObjectOfType<AnimalRoot>();
                        if (animalRoot != null)
                        {
                            LogAnalyticsEvent(AnalyticsEvent.Animal2DTapped, _currentAnimalNumber);
                            animalRoot.PerformAction();
                        }
                        break;
                    case ScannerScreenStatus.Animal3D:
                    case ScannerScreenStatus.Poster:
                        var animalController3d = FindObjectOfType<AnimalController3D>();
                        if (animalController3d != null)
                        {
                            if (ScannerStatus.Equals(ScannerScreenStatus.Poster))
                            {
                                // Poster taps are logged with the fixed number 13, the same number
                                // SpawnBigFive maps to the buffalo prefab path.
                                LogAnalyticsEvent(AnalyticsEvent.Buffalo3DPosterTapped, 13);
                            }
                            else
                            {
                                LogAnalyticsEvent(AnalyticsEvent.Animal3DTapped, _currentAnimalNumber);
                            }

                            animalController3d.PerformAction();
                        }
                        break;
                    case ScannerScreenStatus.Diorama:
                        // For a diorama, a tap only does something when a locked display is
                        // present: it logs the badge number and plays the error sound.
                        var lockedDisplayController = FindObjectOfType<LockedDisplayController>();

                        if (lockedDisplayController != null)
                        {
                            LogAnalyticsEvent(AnalyticsEvent.DioramaLockedTapped, lockedDisplayController.BadgeNumber);

                            PlayAudio_ButtonError();
                        }
                        break;
                }
            }
        }


        // Shared UI Buttons
        public GameObject CurrentCategoryScreen { get; set; }

        /// <summary>
        /// The Chief Ranger notification is closed first. Otherwise the back path runs card screen
        /// to CurrentCategoryScreen, category screen to collection, and anything else to the
        /// scanner. CurrentCategoryScreen must hold the category screen whenever a card screen is
        /// current.
        /// </summary>
        public void Back()
        {
            PlayAudio_ButtonTap();
            ChiefRangerNotificationController controller = FindObjectOfType<ChiefRangerNotificationController>();
            if (controller.Showing)
            {
                controller.Dismiss();
            }
            else if (_currentScreen.GetComponent<CardScreenController>() != null)
            {
                SwitchToScreen(CurrentCategoryScreen);
            }
            else if (_currentScreen.GetComponent<CategoryScreenController>() != null)
            {
                SwitchToScreen(CollectionsScreen.gameObject);
            }
            else
            {
                SwitchToScreen(ScannerScreenObject);
            }
        }
        public void Help()
        {
            PlayAudio_ButtonTap();

            ChiefRangerNotificationController controller = FindObjectOfType<ChiefRangerNotificationController>();
            if (controller.Showing)
            {
                controller.Dismiss();
            }

            // Also marks Lets Go as clicked, so the first-run help in StartScreen_LetsGoClicked is
            // not shown again after help was opened this way.
            User.ClickedLetsGo();
            // Shows the book help if the user was last scanning for a diorama page, and the card
            // help otherwise.
            if (_lastScanningStatus.Equals(ScannerScreenStatus.ScanningForDiorama))
            {
                GetBookScreen.Show();
            }
            else
            {
                GetCardsScreen.Show();
            }
        }

        public void ViewReward(Sprite dioramaSprite)
        {
            // Badges are matched by name against the sprite's name; an unmatched sprite skips only
            // the analytics event.
            Badge foundBadge = GetBadges().FirstOrDefault(b => b.Name == dioramaSprite.name);
            if (foundBadge != null)
            {
                LogAnalyticsEvent(AnalyticsEvent.RewardButtonTapped, foundBadge.Number);
            }
            

            // The help overlay appears only the first time a reward is viewed.
            bool showHelp = !User.HasClickedReward;
            User.ClickedReward();
            SwitchToScreen(ScannerScreenObject);

            
            // Set after SwitchToScreen, because switching screens resets the status to
            // ScanningForCard.
            ScannerStatus = ScannerScreenStatus.ScanningForDiorama;
            // The ghost image sprite's name is also passed to the diorama help text in
            // GetHelpText.
            PageScannerFrameGhostImage.sprite = dioramaSprite;

            if (showHelp)
            {
                GetBookScreen.Show();
            }
        }

        //Start UI Button Actions
        public void StartScreen_LetsGoClicked()
        {
            // The drum loop component is destroyed and the reference set to null;
            // StartScreen_ClosedHelpScreen checks for that null to avoid restarting it.
            DrumLoopAudioSource.Stop();
            Destroy(DrumLoopAudioSource);
            DrumLoopAudioSource = null;
            MusicAudioSource.gameObject.SetActive(true);
            
            PlayAudio_ButtonTap();
            bool showHelp = !User.HasClickedLetsGo;
            User.ClickedLetsGo();
            // Switching first deactivates the start screen, and only then is it destroyed; from
            // then on StartScreen is null, which LogScreen and Update test.
            SwitchToScreen(ScannerScreenObject);
            Destroy(StartScreen.gameObject);
            StartScreen = null;
            Resources.UnloadUnusedAssets();

            if (showHelp)
            {
                GetCardsScreen.Show();
            }
        }

        public void StartScreen_HowToGetCardsClicked()
        {
            // The drum loop is stopped but kept, so closing the help screen can resume it.
            DrumLoopAudioSource.Stop();
            MusicAudioSource.gameObject.SetActive(true);
            
            Help();
        }

        public void StartScreen_ClosedHelpScreen(PrefabParent helpScreenPrefabParent)
        {
            PlayAudio_ButtonTap();
            helpScreenPrefabParent.Dismiss();

            // The drum loop still exists only while the start screen flow has not passed Lets Go;
            // in that case the music is turned off again.
            if (DrumLoopAudioSource != null)
            {
                MusicAudioSource.gameObject.SetActive(false);
                DrumLoopAudioSource.Play();
            }
        }

        public void ScanButtonClicked()
        {
            PlayAudio_ButtonTap();
            // Set directly because SwitchToScreen does nothing when the scanner is already
            // current, so this alone resets diorama scanning to card scanning.
            ScannerStatus = ScannerScreenStatus.ScanningForCard;
            SwitchToScreen(ScannerScreenObject);
        }
        
        public void CollectionButtonClicked()
        {
            PlayAudio_ButtonTap();
            SwitchToScreen(CollectionsScreen.gameObject);
        }

        public void RewardsButtonClicked()
        {
            PlayAudio_ButtonTap();
            SwitchToScreen(RewardsScreen.gameObject);
        }

        /// <summary>
        /// Does nothing when newScreen is already current. Otherwise it closes the old screen,
        /// updates the shared buttons, opens the new screen and records it as current last.
        /// </summary>
        public void SwitchToScreen(GameObject newScreen)
        {
            ChiefRangerNotificationController controller = FindObjectOfType<ChiefRangerNotificationController>();
            if (controller.Showing)
            {
                controller.Dismiss();
            }

            if (_currentScreen != newScreen)
            {
                // Every real screen change resets the scanner to card scanning.
                ScannerStatus = ScannerScreenStatus.ScanningForCard;

                if (_currentScreen == RewardsScreen.gameObject)
                {
                    RewardsScreen.Dismiss();
                }
                else
                {
                    _currentScreen.SetActive(false);
                }

                // There is no back button on the scanner; it is the root screen.
                SharedUI_BackButton.gameObject.SetActive(newScreen != ScannerScreenObject);

                if (newScreen != ScannerScreenObject)
                {
                    SharedUI_ScanButton.GetComponent<Image>().sprite = SharedUI_ScanButtonInactiveSprite;
                }
                else
                {
                    SharedUI_ScanButton.GetComponent<Image>().sprite = SharedUI_ScanButtonActiveSprite;
                }

                // The collection button uses its active sprite on every screen except the scanner
                // and rewards, so category and card screens also count as collection.
                if (newScreen == ScannerScreenObject || newScreen == RewardsScreen.gameObject)
                {
                    SharedUI_CollectionButton.GetComponent<Image>().sprite = SharedUI_CollectionButtonInactiveSprite;
                }
                else
                {
                    SharedUI_CollectionButton.GetComponent<Image>().sprite = SharedUI_CollectionButtonActiveSprite;
                }

                if (newScreen != RewardsScreen.gameObject)
                {
                    SharedUI_RewardsButton.GetComponent<Image>().sprite = SharedUI_RewardsButtonInactiveSprite;
                }
                else
                {
                    SharedUI_RewardsButton.GetComponent<Image>().sprite = SharedUI_RewardsButtonActiveSprite;
                }

                if (!SharedUI.activeSelf)
                {
                    SharedUI.SetActive(true);
                }

                if (newScreen == RewardsScreen.gameObject)
                {
                    RewardsScreen.Show();
                    // The rewards prefab's first child must carry both the Canvas and the
                    // RewardsPageController; it gets the UI camera and the same notification
                    // controller found above.
                    var roomCanvas = RewardsScreen.transform.GetChild(0).GetComponent<Canvas>();
                    roomCanvas.worldCamera = UICamera;
                    RewardsPageController rewardsPageController =
                        RewardsScreen.transform.GetChild(0).GetComponent<RewardsPageController>();
                    rewardsPageController.ChiefRangerNotificationController = controller;
                }
                else
                {
                    newScreen.SetActive(true);
                }
                _currentScreen = newScreen;
            }
        }

        /// <summary>
        /// Locks all five shared buttons; the new card sequence calls this and CheckBadges unlocks
        /// them again.
        /// </summary>
        public void DisableSharedUIButtons()
        {
            SharedUI_BackButton.interactable = false;
            SharedUI_ScanButton.interactable = false;
            SharedUI_CollectionButton.interactable = false;
            SharedUI_RewardsButton.interactable = false;
            SharedUI_HelpButton.interactable = false;
        }

        public void EnableSharedUIButtons()
        {
            SharedUI_BackButton.interactable = true;
            SharedUI_ScanButton.interactable = true;
            SharedUI_CollectionButton.interactable = true;
            SharedUI_RewardsButton.interactable = true;
            SharedUI_HelpButton.interactable = true;
        }

        public Badge[] GetBadges()
        {
            return m_BadgeObjects;
        }

        // Loading Animation
        public IEnumerator FakeSplashScreenLoading()
        {
            // A fixed wait of 4.5 seconds, not tied to any loading work.
            yield return new WaitForSeconds(4.5f);
            Destroy(SplashScreen.gameObject);
            Resources.UnloadUnusedAssets();
            DrumLoopAudioSource.Play();
        }

        /// <summary>
        /// Animal number of the current augmentation; DestroyAugmentation resets it to 0 when
        /// content is removed.
        /// </summary>
        private int _currentAnimalNumber;

        /// <summary>
        /// The badge number that CheckBadges shows through the first-badge popup instead of adding
        /// to the collection directly.
        /// </summary>
        private const int RookieRangerBadgeNumber = 16;


        public void SpawnSequence(TrackableBehaviour activatedTrackable)
        {
            // int.Parse throws if the trackable name is not numeric.
            _currentAnimalNumber = int.Parse(activatedTrackable.TrackableName);

            LogAnalyticsEvent(AnalyticsEvent.CardScanned, _currentAnimalNumber);

            var animal = RetrieveAnimalData(_currentAnimalNumber);
            // An uncollected animal first appears as a card pack, and a collected one appears as
            // the animal itself.
            if (!User.IsAnimalCollected(_currentAnimalNumber))
            {
                SpawnCardPack(activatedTrackable, animal, _currentAnimalNumber);
            }
            else
            {
                SpawnAnimal(activatedTrackable, animal, _currentAnimalNumber);
            }
        }

        public void SpawnAnimal(TrackableBehaviour at, Animal animal, int id)
        {
            if (animal.IsBigFive)
            {
                SpawnBigFive(at, animal);

            }
            else //Scans and displays a 2D  animal
            {
                // Non-Big-Five animals share one 2D prefab, named with the zero-padded number (7
                // becomes "007") and scaled to 0.75 under the target.
                GameObject animalPrefab = Resources.Load<GameObject>("Prefabs/Scanner Screen/Animals/2D Animal");
                _currentAnimal = Instantiate(animalPrefab, Vector3.zero, Quaternion.identity);
                _currentAnimal.name = id.ToString("D3");
                _currentAnimal.transform.SetParent(at.transform);
                _currentAnimal.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);

                InitializeAnimal(animal);

                ScannerStatus = ScannerScreenStatus.Animal2D;
            }
        }

        public void SpawnBigFive(TrackableBehaviour at, Animal animal)
        {
            string large3DAnimalResourcesPath = null;
            // Only these five numbers have 3D prefabs; any other number leaves the path null, so
            // nothing is spawned and the status is left unchanged.
            switch (animal.Number)
            {
                case 4:
                    large3DAnimalResourcesPath = m_LionPrefabResourcePath;
                    break;
                case 13:
                    large3DAnimalResourcesPath = m_BuffaloPrefabResourcePath;
                    break;
                case 15:
                    large3DAnimalResourcesPath = m_RhinoPrefabResourcePath;
                    break;
                case 78:
                    large3DAnimalResourcesPath = m_LeopardPrefabResourcePath;
                    break;
                case 86:
                    large3DAnimalResourcesPath = m_ElephantPrefabResourcePath;
                    break;
            }

            if (large3DAnimalResourcesPath != null)
            {
                GameObject bigFivePrefab = Resources.Load<GameObject>(large3DAnimalResourcesPath);

                _currentAnimal = Instantiate(bigFivePrefab);
                // Same scale save and restore as for the poster, so SetParent does not change the
                // prefab's local scale.
                var scale = _currentAnimal.transform.localScale;

                _currentAnimal.transform.SetParent(at.transform);
                _currentAnimal.transform.localScale = scale;

                _currentAnimal.GetComponent<AnimalController3D>().Init(this);

                ScannerStatus = ScannerScreenStatus.Animal3D;
            }
        }

        public void SpawnCardPack(TrackableBehaviour at, Animal animal, int id)
        {
            GameObject prefab = Resources.Load<GameObject>("Prefabs/Scanner Screen/Card Pack");
            // The card pack is parented to the target at four times scale and given the trackable,
            // animal and number it needs.
            GameObject cardGO = Instantiate(prefab, Vector3.zero, new Quaternion(0, 180, 0, 0));
            cardGO.transform.SetParent(at.transform);
            cardGO.transform.localScale = new Vector3(4, 4, 4);
            cardGO.GetComponent<CardPackController>().Init(at, animal, id);
            
            ScannerStatus = ScannerScreenStatus.CardPack;
        }

        public void TriggerNewCardSequence(TrackableBehaviour at, Animal animal, int id)
        {
            // Public entry point that runs the collection coroutine on this MonoBehaviour.
            StartCoroutine(SpawnNewCardSequence(at, animal, id));
        }

        public void CheckBadges()
        {
            bool addZandiFirstBadge = false;

            // Earned badges are those whose award rule now passes and that the user has not yet
            // collected. For example, if badges 3 and 16 both qualify, 3 is added at once while 16
            // is shown through the popup, and the shared buttons stay locked.
            Badge[] earnedBadges = m_BadgeObjects.Where(x => x.IsBadgeAwarded(User) && !User.IsBadgeCollected(x.Number)).ToArray();
            foreach (var badge in earnedBadges)
            {
                LogAnalyticsEvent(AnalyticsEvent.BadgeEarned, badge.Number);
                if (badge.Number.Equals(RookieRangerBadgeNumber))
                {
                    addZandiFirstBadge = true;
                    m_ZandiFirstBadge.Show(RookieRangerBadgeNumber);
                }
                else
                {
                    User.AddBadgeToCollection(badge.Number);
                }
            }

            // Buttons stay disabled while the first-badge popup is up.
            if (!addZandiFirstBadge)
            {
                EnableSharedUIButtons();
            }
        }

        public IEnumerator SpawnNewCardSequence(TrackableBehaviour at, Animal animal, int id)
        {
            // Shared buttons are locked for the whole sequence and unlocked by CheckBadges at the
            // end, unless the first-badge popup is shown.
            DisableSharedUIButtons();

            GameObject newCardPrefab = Resources.Load<GameObject>("Prefabs/Scanner Screen/New Card");
            GameObject card = Instantiate(newCardPrefab, Vector3.zero, Quaternion.identity);
            card.SetActive(true);
            // The new card is shown as UI under SharedUI at four times scale, not in the AR scene.
            card.transform.SetParent(SharedUI.transform);
            card.transform.localPosition = Vector3.zero;
            card.transform.localScale = new Vector3(4, 4, 4);

            var cardPack = FindObjectOfType<CardPackController>();
            if (cardPack != null)
            {
                // Only the pack's model is hidden here; the pack object is destroyed after the
                // delay.
                cardPack.CardPackObject.SetActive(false);
            }

            // The animal is spawned under the target only if the target is still tracked.
            if (at.CurrentStatus == TrackableBehaviour.Status.TRACKED)
            {
                SpawnAnimal(at, animal, id);
            }

            card.GetComponent<Image>().sprite = animal.CardSprite;
            card.GetComponent<Animator>().SetTrigger("Start");

            yield return new WaitForSeconds(4);
            Destroy(card);
            // Collection is recorded after the animation delay, and before CheckBadges so that
            // badge rules see the new animal.
            User.AddAnimalToCollection(id);
            _collectedAnimals.Add(animal);
            CheckBadges();
            // Looked up again because the pack may already have been destroyed while the coroutine
            // waited.
            cardPack = FindObjectOfType<CardPackController>();
            if (cardPack != null)
            {
                Destroy(cardPack.gameObject);
            }

            Resources.UnloadUnusedAssets();
        }

        private void InitializeAnimal(Animal animal)
        {
            // Requires _currentAnimal to be set and to carry an AnimalRoot on its root object.
            AnimalRoot animalRoot = _currentAnimal.GetComponent<AnimalRoot>();
            animalRoot.Init(animal, _translator);
        }

        public Animal RetrieveAnimalData(int id)
        {
            // Loads by zero-padded number, so 42 loads "Animals/042"; returns null when no asset
            // exists.
            return Resources.Load<Animal>("Animals/" + id.ToString("D3"));
        }

        private void DestroyAugmentation(TrackableBehaviour trackable)
        {
            // The photo button is hidden on every call, even when the target has no content.
            Big5TakePhotoButton.gameObject.SetActive(false);

            // Only the first child is destroyed, and the current animal and diorama numbers are
            // reset to 0.
            if (trackable.transform.childCount > 0)
            {
                _currentAnimalNumber = 0;
                _currentDioramaNumber = 0;

                HelpDialog.Dismiss();
                Destroy(trackable.transform.GetChild(0).gameObject);
                Resources.UnloadUnusedAssets();
            }
        }

        private bool OverlayScreenActive
        {
            get
            {
                // True while any of the four blocking overlays is up; Update then suspends AR, and
                // GetHelpText returns no help.
                return (CameraDisabledScreen.IsActive ||
                        SharePhotoScreen.IsActive ||
                        GetCardsScreen.IsActive ||
                        GetBookScreen.IsActive);
            }
        }

        public bool SuppressHelpDialog { get; set; }

        /// <summary>
        /// Returns the translated help text for the current screen and status, or null when help is
        /// suppressed, an overlay is up, the first-badge popup is showing, or no case matches.
        /// </summary>
        public string GetHelpText()
        {
            string helpText = null;

            if (!SuppressHelpDialog && !OverlayScreenActive)
            {
                if (_currentScreen == ScannerScreenObject)
                {
                    if (!m_ZandiFirstBadge.Showing)
                    {
                        switch (ScannerStatus)
                        {
                            case ScannerScreenStatus.ScanningForCard:
                                helpText = _translator.GetTranslatedAppTextFromId(1009, string.Empty);
                                break;
                            case ScannerScreenStatus.ScanningForDiorama:
                                helpText = _translator.GetTranslatedAppTextFromId(1047, PageScannerFrameGhostImage.sprite.name);
                                break;
                            case ScannerScreenStatus.CardPack:
                                helpText = _translator.GetTranslatedAppTextFromId(1010, string.Empty);
                                break;
                            case ScannerScreenStatus.Animal2D:
                                helpText = _translator.GetTranslatedAppTextFromId(1025, string.Empty);
                                break;
                            case ScannerScreenStatus.Animal3D:
                                // Order of checks: no 3D interaction yet gives one text; after
                                // that, holding a heart for this animal gives another; otherwise a
                                // third.
                                helpText = !User.HasInteractedWith3DAnimal ? 
                                    _translator.GetTranslatedAppTextFromId(1049, string.Empty) : 
                                       User.HasBig5Heart(_currentAnimalNumber) ?
                                        _translator.GetTranslatedAppTextFromId(1055, string.Empty) :
                                         _translator.GetTranslatedAppTextFromId(1050, string.Empty);
                                break;
                            case ScannerScreenStatus.Diorama:
                                // An unlocked diorama uses the same text id as 2D animals and card
                                // screens.
                                helpText = _dioramaUnlocked ? _translator.GetTranslatedAppTextFromId(1025, string.Empty) : _translator.GetTranslatedAppTextFromId(1048, string.Empty);
                                break;
                        }
                    }
                }
                else if (_currentScreen == CollectionsScreen.gameObject)
                {
                    helpText = _translator.GetTranslatedAppTextFromId(1023, string.Empty);
                }
                else if (_currentScreen == RewardsScreen.gameObject)
                {
                    helpText = _translator.GetTranslatedAppTextFromId(1026, string.Empty);
                }
                else if (_currentScreen.GetComponent<CategoryScreenController>() != null)
                {
                    helpText = _translator.GetTranslatedAppTextFromId(1024, string.Empty);
                }
                else if (_currentScreen.GetComponent<CardScreenController>() != null)
                {
                    helpText = _translator.GetTranslatedAppTextFromId(1025, string.Empty);
                }
            }

            return helpText;
        }

        private bool _takenPicture;
        private int _picturedAnimalNumber;
        private Texture2D _photo;

        public void TakePicture()
        {
            // _takenPicture blocks repeat taps until CloseSharePhotoScreen clears it; the animal
            // number is copied because removing the augmentation resets _currentAnimalNumber
            // before the screenshot callback runs.
            if (!_takenPicture)
            {
                LogAnalyticsEvent(AnalyticsEvent.Animal3DPictureTaken, _currentAnimalNumber);
                _picturedAnimalNumber = _currentAnimalNumber;
                _takenPicture = true;
                StartCoroutine(TakePictureSequence());
            }
        }

        public void SharePhotoScreen_Share(Image photo)
        {
            PlayAudio_ButtonTap();
            SocialShareSheet shareSheet = new SocialShareSheet();
            shareSheet.Text = _translator.Hashtag;
            // The share sheet carries the translator's hashtag as text and the shown photo's
            // texture as the image.
            shareSheet.AttachImage(photo.sprite.texture);
            NPBinding.UI.SetPopoverPointAtLastTouchPosition();

            // The callback logs a share and closes the screen whatever the share result.
            NPBinding.Sharing.ShowView(shareSheet, result =>
                {
                    LogAnalyticsEvent(AnalyticsEvent.Animal3DPictureShared, _picturedAnimalNumber);
                    CloseSharePhotoScreen();
                }
            );
        }

        public void SharePhotoScreen_NoThanks()
        {
            PlayAudio_ButtonTap();
            CloseSharePhotoScreen();
        }

        private void CloseSharePhotoScreen()
        {
            // Clears the photo guard and the pictured animal so the next picture can be taken.
            _takenPicture = false;
            _picturedAnimalNumber = 0;
            SharePhotoScreen.Dismiss();
        }

        public Sprite ScreenshotSprite { get; private set; }

        private IEnumerator TakePictureSequence()
        {
            // The scanner UI and shared UI are hidden so they stay out of the screenshot;
            // _currentScreen is unchanged and PhotoOverlay is not a blocking overlay, so Update
            // keeps AR running.
            HelpDialog.DismissImmediate();
            ScannerScreenObject.SetActive(false);
            SharedUI.SetActive(false);
            PhotoOverlay.Show();
            // Waits one frame so the overlay is shown before its controller is looked up.
            yield return null;

            var photoOverlayController = PhotoOverlay.GetComponentInChildren<PhotoOverlayController>();
            photoOverlayController.PlayShutterSound();

            // Shutter sound, then 0.4 s, then the flash on for 0.1 s, then one more frame before
            // the capture.
            yield return new WaitForSeconds(.4f);
            photoOverlayController.FlashOn();

            yield return new WaitForSeconds(.1f);
            photoOverlayController.FlashOff();

            yield return null;
            
            // The capture result arrives later through OnScreenShotTaken, which Start subscribed.
            ScreenshotManager.SaveScreenshot("Big5", "CysaFen Super Animals");

            yield return null;
        }

        private void OnScreenShotTaken(Texture2D screenshot)
        {
            // The sprite covers the whole screenshot with its pivot at the centre.
            ScreenshotSprite = Sprite.Create(screenshot,
                new Rect(0, 0, screenshot.width, screenshot.height), new Vector2(0.5f, 0.5f));

            PhotoOverlay.Dismiss();
            SharedUI.SetActive(true);
            ScannerScreenObject.SetActive(true);

            // Taking the photo grants a Big Five heart for the animal that was pictured.
            User.ReceivedBig5Heart(_picturedAnimalNumber);

            SharePhotoScreen.Show();
        }

        public void GiveHeart()
        {
            // The heart is spent only if a 3D animal controller is present in the scene.
            var animalController3D = FindObjectOfType<AnimalController3D>();

            if (animalController3D != null)
            {
                animalController3D.ReceiveHeart();
                User.UsedBig5Heart(_currentAnimalNumber);
            }
        }

        /// <summary>
        /// Starts the matching hint animation and returns its animator, or returns null when the
        /// current screen or status has no hint.
        /// </summary>
        public Animator ShowHelpingHands()
        {
            Animator animator = null;
            if (_currentScreen == ScannerScreenObject)
            {
                switch (ScannerStatus)
                {
                    case ScannerScreenStatus.CardPack:
                        animator = AugmentedSceneHelpingHands;
                        AugmentedSceneHelpingHands.SetTrigger("Tap");
                        break;

                    case ScannerScreenStatus.Animal2D:
                        animator = AugmentedSceneHelpingHands;
                        AugmentedSceneHelpingHands.SetTrigger("Tap");
                        break;

                    // Same order as the 3D help text: tap until the user has interacted, then
                    // heart if one is held, otherwise camera.
                    case ScannerScreenStatus.Animal3D:

                        if (!User.HasInteractedWith3DAnimal)
                        {
                            animator = AugmentedSceneHelpingHands;
                            AugmentedSceneHelpingHands.SetTrigger("Tap");
                        }
                        else if (User.HasBig5Heart(_currentAnimalNumber))
                        {
                            animator = AugmentedSceneHelpingHands;
                            AugmentedSceneHelpingHands.SetTrigger("Heart");
                        }
                        else
                        {
                            animator = AugmentedSceneHelpingHands;
                            AugmentedSceneHelpingHands.SetTrigger("Camera");
                        }

                        break;
                }
            }
            else if (_currentScreen.GetComponent<CardScreenController>() != null)
            {
                animator = AugmentedSceneHelpingHands;
                AugmentedSceneHelpingHands.SetTrigger("Card Screen");
            }
            return animator;
        }

        public void LogAnalyticsEvent(AnalyticsEvent analyticsEvent, long value)
        {
            // The value is sent as a three-digit label (7 becomes "007", 13 becomes "013") with an
            // event value of 1.
            GoogleAnalyticsV4.instance.LogEvent(
                AnalyticsNames.AnalyticsEventCategories[analyticsEvent],
                AnalyticsNames.AnalyticsEventActions[analyticsEvent],
                value.ToString("D3"),
                1L);
        }

        public void DioramaAnimalTapped()
        {
            // Logs 0 when no diorama is on screen, because DestroyAugmentation resets the number.
            LogAnalyticsEvent(AnalyticsEvent.DioramaAnimalTapped, _currentDioramaNumber);
        }

        public void PlayAudio_ButtonTap()
        {
            ButtonTapAudioSource.Play();
        }

        public void PlayAudio_ButtonError()
        {
            ButtonErrorAudioSource.Play();
        }

        public void PlayAudio_PlaceCards()
        {
            PlaceCardsAudioSource.Play();
        }

        public Translator GetTranslator()
        {
            return _translator;
        }

        /// <summary>
        /// The first two values are scanning modes that ScannerStatus remembers; the others are
        /// viewing states that fall back to the remembered mode when tracking is lost.
        /// </summary>
        private enum ScannerScreenStatus
        {
            ScanningForCard,
            ScanningForDiorama,
            CardPack,
            Animal2D,
            Animal3D,
            Diorama,
            Poster
        }
    }
}
