// The host's part: the prefabs the game's scripts load by Resources path, built out of the scene
// and registered, as the Unity project's Resources folder would hold them.
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using QuateLor.CysaFenSuperAnimals.Animals;
using QuateLor.CysaFenSuperAnimals.Badges;
using QuateLor.CysaFenSuperAnimals.Collection;
using QuateLor.CysaFenSuperAnimals.Diorama;
using QuateLor.CysaFenSuperAnimals.Help;
using QuateLor.CysaFenSuperAnimals.Photo;
using QuateLor.CysaFenSuperAnimals.Rewards;
using QuateLor.CysaFenSuperAnimals.Scanner;
using QuateLor.CysaFenSuperAnimals.UI;
using QuateLor.CysaFenSuperAnimals.Utility;
using UnityEngine;
using UnityEngine.UI;
using Diorama = QuateLor.CysaFenSuperAnimals.Diorama.Diorama;

namespace Example
{
    public static partial class SceneBuilder
    {
        private static Card _cardPrefab;

        private static void RegisterPrefabs(Badge[] badges, List<Animal> animals)
        {
            Engine.BuildingPrefab = true;
            _cardPrefab = Make("Card", null, typeof(Image), typeof(Card)).GetComponent<Card>();
            _cardPrefab.Image = _cardPrefab.GetComponent<Image>();
            Resources.RegisterPrefab("Prefabs/Scanner Screen/Card Pack", CardPack());
            Resources.RegisterPrefab("Prefabs/Scanner Screen/New Card", NewCard());
            Resources.RegisterPrefab("Prefabs/Scanner Screen/Animals/2D Animal", Animal2D());
            Resources.RegisterPrefab("Prefabs/Scanner Screen/Animals/Lion", BigFive("Lion", null, false));
            Resources.RegisterPrefab("Prefabs/Scanner Screen/Animals/Buffalo", BigFive("Buffalo", null, false));
            Resources.RegisterPrefab("Prefabs/Scanner Screen/Animals/Rhino", BigFive("Rhino", null, true));
            GameObject poster = Picture("Poster", null, "Poster").gameObject;
            BigFive("Buffalo", poster.transform, false);
            Resources.RegisterPrefab("Prefabs/Scanner Screen/Poster", poster);
            Resources.RegisterPrefab("Prefabs/Dioramas/Fastest", FastestDiorama());
            Resources.RegisterPrefab("Prefabs/Dioramas/Toughest", ToughestDiorama());
            Resources.RegisterPrefab("Prefabs/Dioramas/Locked", LockedDisplay());
            Resources.RegisterPrefab("Prefabs/Rewards/Zandi First Badge", Zandi());
            GameObject notification = Picture("Chief Ranger Notification", null, "Chief Ranger Notification").gameObject;
            Picture("OK", notification.transform, "OK").gameObject.AddComponent<Button>();
            Resources.RegisterPrefab("Prefabs/Rewards/Chief Ranger Notification", notification);
            Resources.RegisterPrefab("Prefabs/Rewards/Rewards Page", RewardsPage(badges));
            Resources.RegisterPrefab("Prefabs/Help/Get Cards Screen", HelpScreen("Get Cards", false));
            Resources.RegisterPrefab("Prefabs/Help/Get Book Screen", HelpScreen("Get Book", true));
            Resources.RegisterPrefab("Prefabs/Photo/Share Photo Screen", SharePhoto());
            Resources.RegisterPrefab("Prefabs/Photo/Photo Overlay", PhotoOverlay());
            GameObject cameraDisabled = Make("Camera Disabled Screen", null, typeof(CameraDisabledScreenController));
            Label("Message", cameraDisabled.transform, "Allow the camera in your phone's settings to scan cards.");
            Resources.RegisterPrefab("Prefabs/Photo/Camera Disabled Screen", cameraDisabled);
            Engine.BuildingPrefab = false;
        }

        private static GameObject CardPack()
        {
            var pack = Make("Card Pack", null, typeof(Animator), typeof(CardPackController)).GetComponent<CardPackController>();
            pack.Anim = pack.GetComponent<Animator>();
            pack.CardPackObject = Make("Pack", pack.transform, typeof(Animator), typeof(CardPackAnimationController));
            Transform sounds = pack.CardPackObject.transform;
            var animation = pack.CardPackObject.GetComponent<CardPackAnimationController>();
            Set(animation, "m_EnterAudioSource", Sound("Enter Sound", sounds, "Card Pack Enter"));
            Set(animation, "m_ShuffleAudioSource", Sound("Shuffle Sound", sounds, "Card Pack Shuffle"));
            Set(animation, "m_TapAudioSource", Sound("Tap Sound", sounds, "Card Pack Tap"));
            pack.p1 = Make<ParticleSystem>("Confetti 1", pack.transform);
            pack.p2 = Make<ParticleSystem>("Confetti 2", pack.transform);
            pack.p3 = Make<ParticleSystem>("Confetti 3", pack.transform);
            return pack.gameObject;
        }

        private static GameObject NewCard()
        {
            GameObject card = Make("New Card", null, typeof(Image), typeof(Animator), typeof(NewCardController));
            Set(card.GetComponent<NewCardController>(), "m_AudioSource", Sound("Fly Away Sound", card.transform, "Card Fly Away"));
            Picture("Shine", card.transform, "Shine").gameObject.AddComponent<FadeUI>();
            card.SetActive(false);
            return card;
        }

        private static GameObject Animal2D()
        {
            var root = Make("2D Animal", null, typeof(Animator), typeof(AnimalRoot)).GetComponent<AnimalRoot>();
            Set(root, "Animator", root.GetComponent<Animator>());
            Set(root, "AnimalSprite", Picture("Animal", root.transform, "Animal"));
            Set(root, "NameText", Label("Name", root.transform, ""));
            Image didYouKnow = Picture("Did You Know", root.transform, "Did You Know");
            Set(root, "DidYouKnowImage", didYouKnow);
            Set(root, "DidYouKnowText", Label("Fact", didYouKnow.transform, ""));
            Set(root, "m_AudioSource", Make<AudioSource>("Sound", root.transform));
            return root.gameObject;
        }

        private static GameObject BigFive(string name, Transform parent, bool additionalParticles)
        {
            var animal = Make<AnimalController3D>(name, parent);
            GameObject model = Make("Model", animal.transform, typeof(Animator), typeof(AnimalAnimationController3D));
            animal.Anim = model.GetComponent<Animator>();
            Set(model.GetComponent<AnimalAnimationController3D>(), "m_AnimalController3D", animal);
            animal.HeartParticles = Make<ParticleSystem>("Heart Particles", animal.transform);
            if (additionalParticles)
            {
                animal.AdditionalParticles = Make<ParticleSystem>("Dust", animal.transform);
            }
            Set(animal, "m_AudioClips", new[] { Clip(name + " Call 1"), Clip(name + " Call 2"), Clip(name + " Call 3") });
            Set(animal, "m_HeartsAudioSource", Sound("Heart Sound", animal.transform, "Heart Received"));
            Make("Name Tag", animal.transform, typeof(TextMesh), typeof(Billboard)).GetComponent<TextMesh>().text = name;
            return animal.gameObject;
        }

        private static GameObject DioramaPart(string name, Transform parent, string tag, float x, float y, params System.Type[] components)
        {
            GameObject part = Make(name, parent, components);
            part.tag = tag;
            part.transform.localPosition = new Vector3(x, y, 0f);
            part.transform.localScale = new Vector3(100f, 100f, 100f);
            if (part.GetComponent<AudioSource>() != null)
            {
                part.GetComponent<AudioSource>().clip = Clip(name + " Sound");
            }
            return part;
        }

        private static GameObject FastestDiorama()
        {
            GameObject diorama = Make("Fastest Diorama", null, typeof(Diorama), typeof(AudioSource), typeof(AcornTap));
            Transform animals = Make("Animals", diorama.transform).transform;
            DioramaPart("Cheetah", animals, "DioramaAnimal", -300f, 300f, typeof(Animator), typeof(AudioSource), typeof(BoxCollider));
            DioramaPart("Springbok", animals, "DioramaAnimal", 0f, 300f, typeof(Animator), typeof(AudioSource), typeof(BoxCollider));
            var flying = diorama.GetComponent<Diorama>();
            flying.FlyingAnimals.Add(DioramaPart("Falcon", diorama.transform, "Untagged", -400f, 700f));
            flying.FlyingTargets.Add(DioramaPart("Falcon Target", diorama.transform, "Untagged", 400f, 600f));

            Set(diorama.GetComponent<AcornTap>(), "m_AudioSource", diorama.GetComponent<AudioSource>());
            Set(diorama.GetComponent<AcornTap>(), "m_NutSounds", new[] { Clip("Nut 1"), Clip("Nut 2") });
            DioramaPart("Acorn 1", diorama.transform, "Acorn", -400f, 0f, typeof(BoxCollider));
            DioramaPart("Acorn 2", diorama.transform, "Acorn", -200f, 0f, typeof(BoxCollider));
            GameObject shoes = Make("Shoes", diorama.transform, typeof(AudioSource), typeof(ShoeTap));
            shoes.GetComponent<AudioSource>().clip = Clip("Shoe Sound");
            DioramaPart("Shoe", shoes.transform, "Shoe", 200f, 0f, typeof(BoxCollider));

            var tree = DioramaPart("Tree", diorama.transform, "Untagged", 400f, 0f, typeof(Animator), typeof(AudioSource), typeof(TreeRustler)).GetComponent<TreeRustler>();
            Set(tree, "m_AudioSource", tree.GetComponent<AudioSource>());
            Set(tree, "m_Anim", tree.GetComponent<Animator>());
            Set(tree, "m_RustleSounds", Enumerable.Range(1, 4).Select(n => Clip("Rustle " + n)).ToArray());
            Set(tree, "m_RustleTime", 6f);

            var patrol = DioramaPart("Ranger", diorama.transform, "Untagged", 0f, -400f, typeof(BoxCollider), typeof(PatrolScript)).GetComponent<PatrolScript>();
            patrol.transform.localScale = new Vector3(50f, 50f, 50f);
            patrol.WP1 = DioramaPart("WP1", diorama.transform, "Untagged", -400f, -400f, typeof(BoxCollider)).transform;
            patrol.WP2 = DioramaPart("WP2", diorama.transform, "Untagged", 400f, -400f, typeof(BoxCollider)).transform;
            patrol.WP1.localScale = patrol.WP2.localScale = new Vector3(50f, 50f, 50f);
            return diorama;
        }

        private static GameObject ToughestDiorama()
        {
            GameObject diorama = Make("Toughest Diorama", null, typeof(Diorama));
            Transform animals = Make("Animals", diorama.transform).transform;
            DioramaPart("Honey Badger", animals, "DioramaAnimal", -300f, 300f, typeof(Animator), typeof(AudioSource), typeof(BoxCollider));
            DioramaPart("Buffalo", animals, "DioramaAnimal", 0f, 300f, typeof(Animator), typeof(AudioSource), typeof(BoxCollider));
            DioramaPart("Hyena", diorama.transform, "Hyena", 300f, 300f, typeof(Animator), typeof(AudioSource), typeof(BoxCollider), typeof(HyenaHider));

            var rhino = DioramaPart("Rhino", diorama.transform, "RhinoJump", -300f, 0f, typeof(Animator), typeof(AudioSource), typeof(BoxCollider), typeof(RhinoJump)).GetComponent<RhinoJump>();
            Set(rhino, "m_Anim", rhino.GetComponent<Animator>());
            Set(rhino, "m_AudioSource", rhino.GetComponent<AudioSource>());
            Set(rhino, "m_JumpSounds", new[] { Clip("Rhino Jump 1"), Clip("Rhino Jump 2") });

            var volcano = Make<VolcanoController>("Volcano", diorama.transform);
            Set(volcano, "m_Lava", Make<ParticleSystem>("Lava", volcano.transform));
            Set(volcano, "m_Smoke", Make<ParticleSystem>("Smoke", volcano.transform));
            Set(volcano, "m_ExplodeSound", Sound("Eruption", volcano.transform, "Eruption"));
            Set(volcano, "m_TimeToExplode", 10f);
            return diorama;
        }

        private static GameObject LockedDisplay()
        {
            var locked = Make<LockedDisplayController>("Locked Display", null);
            locked.Background = Make<SpriteRenderer>("Background", locked.transform);
            locked.Background.sprite = Sprite.Placeholder("Locked Page");
            locked.ProgressText = Make<TextMesh>("Progress", locked.transform);
            var glow = Make("Lock Glow", locked.transform, typeof(SpriteRenderer), typeof(FadeInOut)).GetComponent<FadeInOut>();
            glow.FadeInTime = 1f;
            return locked.gameObject;
        }

        private static GameObject Zandi()
        {
            GameObject zandi = Picture("Zandi First Badge", null, "Zandi").gameObject;
            zandi.AddComponent<Animator>();
            GameObject sign = Picture("Wood Sign", zandi.transform, "Rookie Ranger Sign").gameObject;
            sign.AddComponent<ScaleOut>();
            sign.SetActive(false);
            return zandi;
        }

        private static GameObject RewardsPage(Badge[] badges)
        {
            var page = Make("Rewards Page", null, typeof(Canvas), typeof(RewardsPageController)).GetComponent<RewardsPageController>();
            ScrollRect scroll = ScrollView(page.transform);
            Set(page, "m_ScrollRect", scroll);
            Set(page, "m_Content", scroll.content);
            Set(page, "m_PlaceNewBadgeAudioSource", Sound("Place Badge Sound", page.transform, "Place Badge"));
            var newBadge = Make("New Badge", null, typeof(NewBadge)).GetComponent<NewBadge>();
            Set(newBadge, "m_ParticleSystem", Make<ParticleSystem>("Particles", newBadge.transform));
            Set(newBadge, "m_Image", Picture("Image", newBadge.transform, "New Badge"));
            Set(page, "m_NewBadgePrefab", newBadge);
            page.RedProgressBar = Sprite.Placeholder("Red Progress Bar");
            page.RedOverlay = Sprite.Placeholder("Red Overlay");
            page.GreenProgressBar = Sprite.Placeholder("Green Progress Bar");
            page.GreenOverlay = Sprite.Placeholder("Green Overlay");
            page.GreyProgressBar = Sprite.Placeholder("Grey Progress Bar");
            page.GreyOverlay = Sprite.Placeholder("Grey Overlay");

            for (int i = 0; i < badges.Length; i++)
            {
                var display = Make<BadgeRoot>("Badge " + badges[i].Number, scroll.content);
                display.transform.localPosition = new Vector3(-250f + 500f * (i % 2), -300f - 500f * (i / 2), 0f);
                display.Badge = badges[i];
                display.BadgeSprite = Picture("Badge", display.transform, badges[i].LockedSprite.name);
                display.BadgeName = Label("Name", display.transform, "");
                Transform progress = Make("Progress", display.transform).transform;
                display.ProgressBar = Picture("Progress Bar", progress, "Grey Progress Bar");
                display.ProgressOverlay = Picture("Progress Overlay", progress, "Grey Overlay");
                display.ProgressText = Label("Progress Text", progress, "");
                display.HasUnlockableContent = badges[i] is SpecificAnimalsBadge;
                if (display.HasUnlockableContent)
                {
                    display.Button = MakeButton("Reward", display.transform, page, "ViewReward", Sprite.Placeholder(badges[i].Name));
                    display.Button.enabled = false;
                    display.Button.gameObject.AddComponent<Animator>().enabled = false;
                }
                page.BadgeDisplays.Add(display);
            }
            return page.gameObject;
        }

        private static GameObject HelpScreen(string name, bool getBookButton)
        {
            var screen = Make<HelpScreenController>(name + " Screen", null);
            ScrollRect pages = ScrollView(screen.transform, typeof(DragSnapper));
            pages.content.sizeDelta = new Vector2(3 * 1080f, 1920f);
            pages.GetComponent<DragSnapper>().itemCount = 3;
            for (int page = 0; page < 3; page++)
            {
                Picture("Page " + (page + 1), pages.content, name + " Page " + (page + 1)).transform.localPosition = new Vector3(1080f * page, 0f, 0f);
                Picture("Page " + (page + 1) + " Button", screen.transform, "Page Dot").gameObject
                    .AddComponent<Button>().onClick.AddPersistentListener(screen, "GoToPage", page);
            }
            MakeButton("Exit", screen.transform, screen, "ExitButtonClicked");
            if (getBookButton)
            {
                var appSwitch = Make<AppSwitchingController>("Get The Book", screen.transform);
                Set(appSwitch, "_androidBundleId", "com.example.animalbook");
                Set(appSwitch, "_androidPageFallback", "https://www.example.com/animal-book");
                Set(appSwitch, "_iosUrlScheme", "animalbook://");
                Set(appSwitch, "_iosPageFallback", "https://www.example.com/animal-book");
                appSwitch.gameObject.AddComponent<Image>().sprite = Sprite.Placeholder("Get The Book");
                appSwitch.gameObject.AddComponent<Button>().onClick.AddPersistentListener(appSwitch, "OnAppSwitch");
            }
            return screen.gameObject;
        }

        private static GameObject SharePhoto()
        {
            var screen = Make<SharePhotoScreenController>("Share Photo Screen", null);
            screen.TakenPictureFrame = Picture("Frame", screen.transform, "Photo Frame");
            screen.TakenPicture = Picture("Photo", screen.TakenPictureFrame.transform, "Photo");
            screen.PictureTransform = (RectTransform)Make("Picture Place", screen.transform).transform;
            screen.PictureTransform.sizeDelta = new Vector2(800f, 1000f);
            screen.PictureTransform.anchoredPosition = new Vector2(0f, 200f);
            MakeButton("Share", screen.transform, screen, "ShareClicked");
            MakeButton("No Thanks", screen.transform, screen, "NoThanksClicked");
            return screen.gameObject;
        }

        private static GameObject PhotoOverlay()
        {
            var overlay = Make<PhotoOverlayController>("Photo Overlay", null);
            Image flash = Picture("Flash", overlay.transform, "Flash");
            flash.color = new Color(1f, 1f, 1f, 0f);
            Set(overlay, "m_Flash", flash);
            Set(overlay, "m_AudioSource", Sound("Shutter", overlay.transform, "Camera Shutter"));
            return overlay.gameObject;
        }
    }
}
