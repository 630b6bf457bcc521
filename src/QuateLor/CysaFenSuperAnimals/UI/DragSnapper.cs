/*
 * Pages the ScrollRect it sits on: its content holds itemCount items side by side, one page a
 * step; SetCurrentPage scrolls to an item and a drag that ends snaps to the nearest one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateLor.CysaFenSuperAnimals.UI
{
    [RequireComponent(typeof(ScrollRect))]
    public class DragSnapper : MonoBehaviour, IEndDragHandler
    {
        #region Fields
        public int itemCount;

        private ScrollRect _scrollRect;
        #endregion

        #region Methods
        private void Awake()
        {
            _scrollRect = GetComponent<ScrollRect>();
        }

        /// <summary>The distance between two items: the content's width beyond the viewport, shared
        /// among the steps between items.</summary>
        private float ItemStep
        {
            get
            {
                float scrollable = _scrollRect.content.rect.width - _scrollRect.GetComponent<RectTransform>().rect.width;
                return itemCount > 1 ? scrollable / (itemCount - 1) : 0f;
            }
        }

        public void SetCurrentPage(int page)
        {
            page = Mathf.Clamp(page, 0, Mathf.Max(itemCount - 1, 0));
            RectTransform content = _scrollRect.content;
            content.anchoredPosition = new Vector2(-page * ItemStep, content.anchoredPosition.y);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            float step = ItemStep;
            SetCurrentPage(step > 0f ? Mathf.RoundToInt(-_scrollRect.content.anchoredPosition.x / step) : 0);
        }
        #endregion
    }
}
