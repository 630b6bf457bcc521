/*
 * Lets the player drag a UI heart onto the 3D animal. Pressing pauses the idle animation, dragging
 * moves the heart by the pointer delta, and releasing after a drag flies it to the anchor centre
 * while shrinking it, then calls GiveHeart. A tap with no drag just resumes the idle animation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

namespace QuateLor.CysaFenSuperAnimals.Animals
{
    [RequireComponent(typeof(RectTransform), typeof(Animator))]
    public class AnimalHeartController : MonoBehaviour
    {
        [SerializeField] private GameController m_GameController;
        private RectTransform _rectTransform;
        private Animator _animator;

        private bool _dragged;

        private void Awake()
        {
            if (m_GameController == null)
            {
                m_GameController = FindObjectOfType<GameController>();
            }

            _rectTransform = GetComponent<RectTransform>();
            _animator = GetComponent<Animator>();
        }

        private void OnEnable()
        {
            // Resets the scale to one and clears the drag flag, because a finished fly-in leaves
            // the heart at zero scale with _dragged still true.
            _rectTransform.localScale = Vector3.one;
            _animator.enabled = true;

            _dragged = false;
        }

        public void OnPointerDown()
        {
            //When the user touches the heart, the idle animation stops
            _animator.enabled = false;
        }

        public void OnDrag(BaseEventData eventData)
        {
            // Set before the cast check, so any drag event counts as a drag even if it carries no
            // pointer data.
            _dragged = true;

            //When the user drags, the heart performs a drag movement
            var pointerEventData = eventData as PointerEventData;
            if (pointerEventData == null)
            {
                return;
            }

            Vector3 position = _rectTransform.position;
            position.x += pointerEventData.delta.x;
            position.y += pointerEventData.delta.y;
            _rectTransform.position = position;
        }

        public void OnPointerUp()
        {
            //Check if the heart got dragged
            if (_dragged)
            {
                StartCoroutine(GiveHeartToAnimal());
            }
            else
            {
                _animator.enabled = true;
            }
        }

        /// <summary>
        /// Each frame moves a lerpValue fraction of the remaining distance toward zero; lerpValue
        /// grows by deltaTime, so the loop runs for about one second. Example at 60 fps: the first
        /// frames cover 0%, then about 1.7%, then 3.3% of what is left.
        /// </summary>
        private IEnumerator GiveHeartToAnimal()
        {
            //Send the heart flying into the animal 

            float lerpValue = 0f;

            while (lerpValue <= 1f)
            {
                float newX = Mathf.Lerp(_rectTransform.anchoredPosition.x, 0f, lerpValue);
                float newY = Mathf.Lerp(_rectTransform.anchoredPosition.y, 0f, lerpValue);
                _rectTransform.anchoredPosition = new Vector2(newX, newY);

                newX = Mathf.Lerp(_rectTransform.localScale.x, 0f, lerpValue);
                newY = Mathf.Lerp(_rectTransform.localScale.y, 0f, lerpValue);
                _rectTransform.localScale = new Vector3(newX, newY, 1f);

                lerpValue += Time.deltaTime;
                yield return null;
            }

            // Called only once the loop has ended, so the heart reaches the animal before the game
            // registers it.
            m_GameController.GiveHeart();
        }
    }
}
