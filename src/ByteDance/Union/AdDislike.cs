/*
 * Wraps an Android Java ad object so C# code can open its dislike dialog and register a dislike
 * listener, each call forwarded by method name through AndroidJavaObject.Call.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class AdDislike
    {
        private readonly AndroidJavaObject ad;

        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }

        public void ShowDislikeDialog()
        {
            ad.Call("showDislikeDialog");
        }

        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            ad.Call("setDislikeInteractionCallback", new DislikeInteractionCallback(listener));
        }
    }
}
