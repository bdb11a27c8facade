using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// Sharing of link/image through the native share dialog.
    /// </summary>
    public class NativeShare {

        /// <summary>
        /// Share an url.
        /// </summary>
        public static void PostUrl(string url, string message) {
            AndroidNativeShare.PostUrl(url, message);
        }

        /// <summary>
        /// Share an image.
        /// </summary>
        public static void PostImage(string url, Texture2D image) {
            // The texture must be CPU-readable for EncodeToJPG; JPEG keeps no alpha channel.
            byte[] textureBytes = image.EncodeToJPG();
            AndroidNativeShare.PostImage(url, textureBytes);
        }
    }
}
