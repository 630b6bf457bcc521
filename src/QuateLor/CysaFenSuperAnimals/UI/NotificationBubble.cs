/*
 * A bubble on a shared button that shows a count (new cards or new badges), read each frame from
 * the method given to Init; the bubble is hidden while the count is zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateLor.CysaFenSuperAnimals.UI
{
    public class NotificationBubble : MonoBehaviour
    {
        #region Fields
        [SerializeField] private GameObject m_Bubble;
        [SerializeField] private Text m_CountText;

        private Func<int> _getCountMethod;
        #endregion

        #region Methods
        public void Init(Func<int> getCountMethod)
        {
            _getCountMethod = getCountMethod;
        }

        private void Update()
        {
            int count = _getCountMethod == null ? 0 : _getCountMethod();

            m_Bubble.SetActive(count > 0);
            m_CountText.text = count.ToString();
        }
        #endregion
    }
}
