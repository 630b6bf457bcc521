/*
 * Relays help-screen buttons. Page selection goes to the child DragSnapper, and exit tells the
 * scene's GameController the help screen closed, passing the PrefabParent on this object's parent.
 */
using QuateLor.CysaFenSuperAnimals.UI;
using QuateLor.CysaFenSuperAnimals.Utility;
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Help
{
    public class HelpScreenController : MonoBehaviour
    {
        private GameController _gameController = null;
        private DragSnapper _dragSnapper = null;

        /// <summary>
        /// References are looked up here, so GoToPage and ExitButtonClicked depend on Start having
        /// run.
        /// </summary>
        void Start()
        {
            _gameController = FindObjectOfType<GameController>();
            _dragSnapper = GetComponentInChildren<DragSnapper>();
        }
        #region Public Methods

        public void GoToPage(int pageNumber)
        {
            _dragSnapper.SetCurrentPage(pageNumber);
        }

        public void ExitButtonClicked()
        {
            _gameController.StartScreen_ClosedHelpScreen(this.transform.parent.GetComponent<PrefabParent>());
        }

        #endregion
    }
}
