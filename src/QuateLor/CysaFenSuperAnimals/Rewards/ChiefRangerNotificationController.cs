/*
 * Loads and shows the chief ranger notification prefab under this object and suppresses the game's
 * help dialog while it is up. Its button plays the tap sound and dismisses it. Dismiss destroys
 * the instance, unloads unused assets and lifts the suppression.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;



namespace QuateLor.CysaFenSuperAnimals.Rewards
{
    public class ChiefRangerNotificationController : MonoBehaviour
    {

        [SerializeField]
        private GameController m_GameController = null;

        private GameObject _chiefRangerNotification = null;

        public bool Showing { get; private set; }

        void Start()
        {
            if (m_GameController == null)
            {
                m_GameController = FindObjectOfType<GameController>();
            }
        }

        public void Show()
        {
            m_GameController.SuppressHelpDialog = true;

            Showing = true;
            GameObject notification = (GameObject)Resources.Load("Prefabs/Rewards/Chief Ranger Notification");

            _chiefRangerNotification = Instantiate(notification);
            Transform instantiatedTransform = _chiefRangerNotification.GetComponent<Transform>();
            // Scale is saved before SetParent and restored after it, so the instance keeps its
            // prefab scale rather than one adjusted to preserve its world size.
            Vector3 currentScale = instantiatedTransform.localScale;
            instantiatedTransform.SetParent(transform);
            instantiatedTransform.localScale = currentScale;

            // Only the first Button among the instance's children gets the dismiss listener.
            Button popupButton = _chiefRangerNotification.GetComponentInChildren<Button>();
            popupButton.onClick.AddListener(() => DismissButtonClicked());
        }

        private void DismissButtonClicked()
        {
            m_GameController.PlayAudio_ButtonTap();

            Dismiss();
        }

        public void Dismiss()
        {
            

            Destroy(_chiefRangerNotification);
            Resources.UnloadUnusedAssets();
            Showing = false;

            m_GameController.SuppressHelpDialog = false;

        }


    }
}
