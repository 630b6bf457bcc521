/*
 * Shows the game controller's screenshot and animates its frame from an offset start into
 * PictureTransform's position and width, keeping the frame's aspect ratio. The Share and No Thanks
 * buttons hand control back to the game controller, and Share passes the picture Image.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace QuateLor.CysaFenSuperAnimals.Photo
{
    public class SharePhotoScreenController : MonoBehaviour
    {
        public Image TakenPictureFrame;
        public Image TakenPicture;

        public RectTransform PictureTransform;

        private GameController _gameController = null;

        private RectTransform _takenPictureFrameTransform = null;


        private void Start()
        {
            _gameController = FindObjectOfType<GameController>();
            _takenPictureFrameTransform = TakenPictureFrame.rectTransform;

            // Equal offsets keep the anchor-defined size but shift the frame 40 units left and
            // down.
            _takenPictureFrameTransform.offsetMin = new Vector2(-40f, -40f);
            _takenPictureFrameTransform.offsetMax = new Vector2(-40f, -40f);

            TakenPicture.sprite = _gameController.ScreenshotSprite;

            StartCoroutine(PlacePicture());

           
        }

        private IEnumerator PlacePicture()
        {
            // Waiting until the end of the frame lets layout give the rects their sizes before
            // they are read.
            yield return new WaitForEndOfFrame();

            // Height over width: a 600×800 frame gives 0.75, so a 400-wide target becomes 300
            // tall.
            float aspectRatio = _takenPictureFrameTransform.rect.height / _takenPictureFrameTransform.rect.width;

            float targetWidth = PictureTransform.rect.width;
            float targetHeight = targetWidth * aspectRatio;

            float lerpValue = 0f;

            while (lerpValue <= 1f)
            {
                // Each step lerps from the current value, which eases the motion out. lerpValue
                // grows by deltaTime, so the loop lasts about one second.
                _takenPictureFrameTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Lerp(_takenPictureFrameTransform.rect.width, targetWidth, lerpValue));
                _takenPictureFrameTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Lerp(_takenPictureFrameTransform.rect.height, targetHeight, lerpValue));

                Vector2 newPosition = new Vector2(Mathf.Lerp(_takenPictureFrameTransform.anchoredPosition.x, PictureTransform.anchoredPosition.x, lerpValue), Mathf.Lerp(_takenPictureFrameTransform.anchoredPosition.y, PictureTransform.anchoredPosition.y, lerpValue));

                _takenPictureFrameTransform.anchoredPosition = newPosition;

                lerpValue += Time.deltaTime;
                yield return null;
            }
        }

        public void ShareClicked()
        {
            _gameController.SharePhotoScreen_Share(TakenPicture);

        }

        public void NoThanksClicked()
        {
            _gameController.SharePhotoScreen_NoThanks();
        }
    }
}
