/*
 * Shows a sliding help dialog with typed-out text once the game controller's help text has gone
 * untouched for m_HelpDelay seconds, and while it is up, periodically asks the game controller to
 * show helping hands. Each frame Update polls GetHelpText. An empty text or any touch dismisses
 * the dialog and resets the delay timer; otherwise the timer runs until the dialog shows. A text
 * already shown is not shown again until the help text changes, which clears _lastShownHelpText.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace QuateLor.CysaFenSuperAnimals.Help
{
    public class HelpDialogController : MonoBehaviour
    {
        #region Constants
        #endregion

        #region Public Variables
        [SerializeField]
        private float m_HelpDelay = 5f;

        [SerializeField]
        private Text m_HelpTextBox;

        [SerializeField]
        private GameController m_GameController;

        [SerializeField]
        private float m_HelpingHandsFrequency = 4f;

        [SerializeField]
        private float m_TypeDelay = 0.05f;
        #endregion

        #region Private Variables
        private Image _image;
        private Animator _animator;
        private float _timer = 0f;
        private float _helpingHandsTimer = 0f;
        private bool _showing = false;
        private Animator _helpingHandsAnimator;

        private string _previousHelpText = string.Empty;
        /// <summary>
        /// Blocks re-showing the same text after a dismiss until the help text changes.
        /// </summary>
        private string _lastShownHelpText = string.Empty;
        #endregion

        #region Events
        #endregion

        #region Delegates
        #endregion

        #region Static Methods
        #endregion

        #region Public Methods
        public void Dismiss()
        {
            _timer = 0f;

            if (_helpingHandsAnimator != null)
            {
                // Snaps the hands animation back to its "Default" state instantly.
                _helpingHandsAnimator.CrossFadeInFixedTime("Default", 0f);
            }

            if (_showing)
            {
                StartCoroutine( DismissHelpDialogSequence() );
            }
        }

        public void DismissImmediate()
        {
            _image.enabled = false;

            Dismiss();
        }
        #endregion

        #region Private Methods

        void Start()
        {
            _image = GetComponent<Image>();
            _animator = GetComponent<Animator>();
        }

        void Update()
        {
            string helpText = m_GameController.GetHelpText();

            if (helpText != _previousHelpText)
            {
                _lastShownHelpText = string.Empty;
            }


            _previousHelpText = helpText;


            if (string.IsNullOrEmpty(helpText) || Input.touchCount > 0)
            {
                Dismiss();
            }
            else if (_showing == false)
            {
                _timer += Time.deltaTime;
                if (_timer >= m_HelpDelay && _lastShownHelpText != helpText)
                {
                    _lastShownHelpText = helpText;
                    StartCoroutine(ShowHelpDialogSequence(helpText));
                }
            }
            else
            {
                _helpingHandsTimer += Time.deltaTime;

                if (_helpingHandsTimer >= m_HelpingHandsFrequency)
                {
                    // The negative reset adds 2.5 s, so later hands repeat every
                    // m_HelpingHandsFrequency + 2.5 seconds (6.5 s with the default 4).
                    _helpingHandsTimer = -2.5f;

                    _helpingHandsAnimator = m_GameController.ShowHelpingHands();

                }
            }
        }

        private IEnumerator ShowHelpDialogSequence(string helpText)
        {
            _image.enabled = true;
            _showing = true;

            m_HelpTextBox.text = string.Empty;
            yield return null;

            _animator.SetTrigger("SlideIn");

            yield return new WaitForSeconds(1f);

            // Setting the timer to the frequency makes the next Update show the hands as typing
            // begins.
            _helpingHandsTimer = m_HelpingHandsFrequency;

            foreach (char letter in helpText)
            {
                m_HelpTextBox.text += letter;

                yield return new WaitForSeconds(m_TypeDelay);
            }
        }

        private IEnumerator DismissHelpDialogSequence()
        {
            _showing = false;

            _animator.SetTrigger("SlideOut");

            yield return new WaitForSeconds(1f);

            _image.enabled = false;
        }
        #endregion
    }
}
