// A plain stand-in for the Pangle ad SDK: no ad service is reached; a rewarded video loads and plays
// at once.
using System;

namespace ByteDance.Union
{
    public sealed class Pangle : PangleBase
    {
        /// <summary>
        /// Calls the callback back with success.
        /// </summary>
        public new static void InitializeSDK(PangleInitializeCallBack callback)
        {
            callback(true, "stand-in");
        }
    }

    public static class SDK
    {
        public static AdNative CreateAdNative()
        {
            return new AdNative();
        }

        /// <summary>
        /// No permissions to ask for here.
        /// </summary>
        public static void RequestPermissionIfNecessary()
        {
        }
    }

    public sealed class AdNative
    {
        /// <summary>
        /// Hands the listener a rewarded video for the slot.
        /// </summary>
        public void LoadRewardVideoAd(AdSlot adSlot, IRewardVideoAdListener listener)
        {
            listener.OnRewardVideoAdLoad(new RewardVideoAd(adSlot));
        }
    }

    public enum AdOrientation
    {
        Vertical,
        Horizontal,
    }

    public sealed class AdSlot
    {
        public string CodeId { get; private set; }
        public bool SupportDeepLink { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public string UserId { get; private set; }
        public string MediaExtra { get; private set; }
        public AdOrientation Orientation { get; private set; }

        public sealed class Builder
        {
            private readonly AdSlot slot = new AdSlot();

            public Builder SetCodeId(string codeId) { slot.CodeId = codeId; return this; }
            public Builder SetSupportDeepLink(bool support) { slot.SupportDeepLink = support; return this; }
            public Builder SetImageAcceptedSize(int width, int height) { slot.Width = width; slot.Height = height; return this; }
            public Builder SetUserID(string userId) { slot.UserId = userId; return this; }
            public Builder SetMediaExtra(string mediaExtra) { slot.MediaExtra = mediaExtra; return this; }
            public Builder SetOrientation(AdOrientation orientation) { slot.Orientation = orientation; return this; }
            public AdSlot Build() { return slot; }
        }
    }

    public sealed class RewardVideoAd : IDisposable
    {
        public readonly AdSlot Slot;
        public IRewardAdInteractionListener InteractionListener { get; private set; }
        public IAppDownloadListener DownloadListener { get; private set; }

        internal RewardVideoAd(AdSlot slot)
        {
            Slot = slot;
        }

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener)
        {
            InteractionListener = listener;
        }

        public void SetDownloadListener(IAppDownloadListener listener)
        {
            DownloadListener = listener;
        }

        /// <summary>
        /// Plays the video at once: it is shown, watched to the end and closed.
        /// </summary>
        public void ShowRewardVideoAd()
        {
            var listener = InteractionListener;
            listener.OnAdShow();
            // OnRewardVerify is never called and the ad never fails or is skipped, unlike the real
            // SDK, which reports reward verification after a watched rewarded video; code that
            // grants its reward in OnRewardVerify gets nothing here.
            listener.OnVideoComplete();
            listener.OnAdClose();
        }

        public void Dispose()
        {
            InteractionListener = null;
            DownloadListener = null;
        }
    }

    public sealed class ExpressRewardVideoAd
    {
    }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad);
        void OnRewardVideoCached();
        void OnRewardVideoCached(RewardVideoAd ad);
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
        void OnVideoSkip();
    }

    public interface IAppDownloadListener
    {
        void OnIdle();
        void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFinished(long totalBytes, string fileName, string appName);
        void OnInstalled(string fileName, string appName);
    }

    public interface IDislikeInteractionListener
    {
    }

    /// <summary>
    /// Carries the C# listener to the native side, which does not exist here.
    /// </summary>
    public sealed class DislikeInteractionCallback
    {
        public readonly IDislikeInteractionListener Listener;

        public DislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            Listener = listener;
        }
    }
}
