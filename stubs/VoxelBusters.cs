// Stand-in for the VoxelBusters native plug-in: the share sheet reports the text and the attached
// image's size, then completes; the demo base types hold nothing.
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eShareResult
    {
        CLOSED
    }

    public delegate void SharingCompletion(eShareResult result);

    public class SocialShareSheet
    {
        public string Text { get; set; }
        public Texture2D Image { get; private set; }

        public void AttachImage(Texture2D texture) { Image = texture; }
    }

    public class NPUserInterface
    {
        public void SetPopoverPointAtLastTouchPosition() { }
    }

    public class NPSharing
    {
        /// <summary>
        /// Unlike the plug-in, which opens a native share sheet, this stub prints the text and
        /// image size and at once reports CLOSED.
        /// </summary>
        public void ShowView(SocialShareSheet shareSheet, SharingCompletion onCompletion)
        {
            Engine.Report("share sheet: " + shareSheet.Text +
                          (shareSheet.Image == null ? "" : " with image " + shareSheet.Image.width + "x" + shareSheet.Image.height));
            onCompletion(eShareResult.CLOSED);
        }
    }

    public static class NPBinding
    {
        public static readonly NPUserInterface UI = new NPUserInterface();
        public static readonly NPSharing Sharing = new NPSharing();
    }

    public class NPDisabledFeatureDemo : MonoBehaviour
    {
    }

    public class AddressBookContact
    {
    }
}

namespace VoxelBusters.Utility
{
    public class GUIScrollView : MonoBehaviour
    {
    }
}
