/*
 * Shows the Zandi first-badge prefab under this object for one badge number and adds that badge to
 * the user's collection as it leaves. ShowSequence plays "Enter", reveals the wood sign after 1.2
 * seconds and calls Dismiss four seconds later. Dismiss does nothing until the sign is up and runs
 * only once, so an early tap is ignored and a later tap cuts the wait short. DismissSequence plays
 * "Exit" and collects the badge after 0.6 s. After another 0.8 s it destroys the instance and
 * re-enables the shared UI buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

namespace QuateLor.CysaFenSuperAnimals.Rewards
{
    public class ZandiFirstBadgeController : MonoBehaviour
    {
        public bool Showing { get; private set; }

        private GameController _gameController;
        private GameObject _zandiFirstBadge;
        private Animator _animator;
        private GameObject _woodSign;

        private int _badgeNumber;
        private bool _waving;
        private bool _dismissed;

        void Start()
        {
            _gameController = FindObjectOfType<GameController>();
        }

        public void Show(int badgeNumber)
        {
            _badgeNumber = badgeNumber;
            

            GameObject zandiFirstBadge = (GameObject)Resources.Load("Prefabs/Rewards/Zandi First Badge");

            _zandiFirstBadge = Instantiate(zandiFirstBadge);
            _animator = _zandiFirstBadge.GetComponent<Animator>();

            RectTransform instantiatedTransform = _zandiFirstBadge.GetComponent<RectTransform>();
            Transform woodSignTransform = instantiatedTransform.FindChild("Wood Sign");

            _woodSign = woodSignTransform.gameObject;

            // Position and scale are saved before SetParent and restored after it, so the instance
            // keeps its prefab layout values rather than ones adjusted to keep its world
            // placement.
            Vector2 currentAnchoredPosition = instantiatedTransform.anchoredPosition;
            Vector3 currentScale = instantiatedTransform.localScale;

            _zandiFirstBadge.transform.SetParent(transform);

            instantiatedTransform.anchoredPosition = currentAnchoredPosition;
            instantiatedTransform.localScale = currentScale;

            StartCoroutine(ShowSequence());
        }

        private IEnumerator ShowSequence()
        {
            
            Showing = true;
            _waving = false;
            _dismissed = false;

            _animator.SetTrigger("Enter");

            yield return new WaitForSeconds(1.2f);

            _waving = true;
            _woodSign.SetActive(true);

            yield return new WaitForSeconds(4f);

            Dismiss();
        }

        public void Dismiss()
        {
            if (_waving && !_dismissed)
            {
                StartCoroutine(DismissSequence());
            }
        }

        private IEnumerator DismissSequence()
        {
            _dismissed = true;
            _woodSign.SetActive(false);

            _animator.SetTrigger("Exit");

            yield return new WaitForSeconds(0.6f);

            _gameController.User.AddBadgeToCollection(_badgeNumber);

            yield return new WaitForSeconds(0.8f);

            Destroy(_zandiFirstBadge);
            Resources.UnloadUnusedAssets();
            Showing = false;
            _gameController.EnableSharedUIButtons();
        }
    }
}
