/*
 * Lets the player raise the selected member's 级别 by watching a rewarded video, with a
 * per-calendar-day limit kept in PlayerPrefs under "day" and "广告次数". Pressing the upgrade button
 * captures the selected Text and index from panel个人, opens the confirm popup and requests an ad.
 * The request is asynchronous, and RewardVideoAdListener stores the loaded ad in rewardAd.
 * Confirming hides the popup and plays that ad. When the video completes or is skipped, 奖励内容
 * grants the reward, counts it and saves the count. The ad must have loaded before confirm is
 * pressed, or ShowRewardAd plays nothing.
 */
using System;
using ByteDance.Union;
using UnityEngine;
using UnityEngine.UI;

public class 广告Manager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later instance destroys its own GameObject in Awake.
    /// </summary>
    public static 广告Manager 单例;

    public 个人Panel panel个人;
    private AdNative adNative;
    private RewardVideoAd rewardAd;
    public GameObject go视频升级;
    public Button button视频升级;
    public Button button视频升级确认;
    /// <summary>
    /// Captured when the upgrade button is pressed, so the reward goes to the member selected at
    /// that moment even if the panel selection changes while the video plays.
    /// </summary>
    private Text 当前Text;
    private int 当前索引;
    /// <summary>
    /// Rewards granted today, restored in Start only when the stored day is today. The button hides
    /// once this exceeds 10, for example when the 11th reward takes it from 10 to 11.
    /// </summary>
    private int 广告限制次数;

    void Awake()
    {
        if (单例 == null)
        {
            单例 = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        button视频升级.onClick.AddListener(OnButton视频升级);
        button视频升级确认.onClick.AddListener(OnButton视频升级确认);
        // The initialization result is not used, because callbackmethod has an empty body.
        Pangle.InitializeSDK(callbackmethod);

        // 策略为：如果跨越了一天，这会这一天的广告次数归0
        if (PlayerPrefs.HasKey("day"))
        {
            // The day is stored as days since 1 January of year 1, so each date has its own number.
            int tempDay = PlayerPrefs.GetInt("day");
            int tempDayNow = (DateTime.Today - DateTime.MinValue).Days;
            // PlayerPrefs.GetInt returns 0 when the key has never been written.
            int tempAgainCount = PlayerPrefs.GetInt("广告次数");
            if (tempDay == tempDayNow)
            {
                广告限制次数 = tempAgainCount;
                if (tempAgainCount > 10)
                {
                    button视频升级.gameObject.SetActive(false);
                }
            }
            else
            {
                // On a new day the saved count and day are rewritten, and the field keeps its
                // default 0.
                tempAgainCount = 0;
                PlayerPrefs.SetInt("广告次数", tempAgainCount);
                PlayerPrefs.SetInt("day", tempDayNow);
                PlayerPrefs.Save();
            }
        }
        else
        {
            // First run: only the day is stored, and 广告次数 is first written when a reward is saved.
            int tempDayNow = (DateTime.Today - DateTime.MinValue).Days;
            PlayerPrefs.SetInt("day", tempDayNow);
            PlayerPrefs.Save();
        }
    }

    private static void callbackmethod(bool success, string message)
    {
    }

    /// <summary>
    /// Creates the native loader once and reuses it, but asks for permissions on every access.
    /// </summary>
    private AdNative AdNative
    {
        get
        {
            if (null == adNative)
            {
                adNative = SDK.CreateAdNative();
            }
            SDK.RequestPermissionIfNecessary();
            return adNative;
        }
    }

    public void LoadRewardAd()
    {
        // The previous ad is released before a new request; rewardAd stays null until
        // OnRewardVideoAdLoad delivers the new one.
        if (rewardAd != null)
        {
            rewardAd.Dispose();
            rewardAd = null;
        }
        string codeId = "947057162";
        AdSlot adSlot = new AdSlot.Builder()
            .SetCodeId(codeId)
            .SetSupportDeepLink(true)
            .SetImageAcceptedSize(1080, 1920)
            .SetUserID("user123") // 用户id，必传参数
            .SetMediaExtra("media_extra") // 附加参数，可选
            .SetOrientation(AdOrientation.Horizontal) // 必填参数，期望视频的播放方向：横屏、竖屏
            .Build();

        // The load result arrives later in RewardVideoAdListener, not as a return value.
        AdNative.LoadRewardVideoAd(adSlot, new RewardVideoAdListener(this));
    }


    /// <summary>
    /// Only a successful load acts; on OnError rewardAd stays null, so a later confirm shows
    /// nothing.
    /// </summary>
    sealed class RewardVideoAdListener : IRewardVideoAdListener
    {
        private 广告Manager example;
        public RewardVideoAdListener(广告Manager example)
        {
            this.example = example;
        }

        public void OnError(int code, string message)
        {

        }

        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
            // Both listeners are attached before the ad is published to rewardAd, so callbacks
            // from playback reach this manager.
            ad.SetRewardAdInteractionListener(new RewardAdInteractionListener(example));
            ad.SetDownloadListener(new AppDownloadListener(example));
            example.rewardAd = ad;
        }

        public void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad)
        {

        }

        public void OnRewardVideoCached()
        {
        }

        public void OnRewardVideoCached(RewardVideoAd ad)
        {
        }
    }


    sealed class RewardAdInteractionListener : IRewardAdInteractionListener
    {
        private 广告Manager example;
        public RewardAdInteractionListener(广告Manager example)
        {
            this.example = example;
        }

        public void OnAdShow()
        {
        }

        public void OnAdVideoBarClick()
        {
        }

        /// <summary>
        /// The closed ad is released, so the next upgrade needs a fresh load.
        /// </summary>
        public void OnAdClose()
        {
            example.rewardAd.Dispose();
            example.rewardAd = null;
        }

        public void OnVideoComplete()
        {
            // Skipping grants the same reward as completing, since OnVideoSkip calls the same
            // method.
            example.奖励内容();
        }

        public void OnVideoError()
        {
        }

        public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
        {
        
        }

        public void OnVideoSkip()
        {
            example.奖励内容();
        }
    }


    /// <summary>
    /// Every download callback is empty; the object exists only to satisfy SetDownloadListener.
    /// </summary>
    sealed class AppDownloadListener : IAppDownloadListener
    {
        private 广告Manager example;
        public AppDownloadListener(广告Manager example)
        {
            this.example = example;
        }

        public void OnIdle()
        {

        }

        public void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName)
        {

        }

        public void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName)
        {

        }

        public void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName)
        {

        }

        public void OnDownloadFinished(long totalBytes, string fileName, string appName)
        {
        }

        public void OnInstalled(string fileName, string appName)
        {

        }
    }

    #region 功能区
    /// <summary>
    /// Plays the loaded video; when it ends or is skipped, 奖励内容 grants the reward and counts it
    /// toward the daily limit.
    /// </summary>
    public void ShowRewardAd()
    {
        // 播放广告
        rewardAd?.ShowRewardVideoAd();

        // The count is not raised here. This check and save use the current value, and 奖励内容 is
        // where it grows.
        if (广告限制次数 > 10)
        {
            button视频升级.gameObject.SetActive(false);
        }

        PlayerPrefs.SetInt("广告次数", 广告限制次数);
        PlayerPrefs.Save();
    }
    #endregion

    #region Button功能
    private void OnButton视频升级()
    {
        当前Text = panel个人.当前Text;
        当前索引 = panel个人.当前索引;
        go视频升级.SetActive(true);
        // The load starts when the popup opens, which gives the ad time to arrive before the
        // player confirms.
        LoadRewardAd();
        GameManager.instance.audio按键音.Play();
    }

    private void OnButton视频升级确认()
    {
        go视频升级.SetActive(false);
        ShowRewardAd();
    }

    private void 奖励内容()
    {
        // 发放奖励
        GameManager.instance.list个人[当前索引].级别++;
        GameManager.instance.list基础信息[0].玉币 += 20;
        当前Text.text = GameManager.instance.list个人[当前索引].级别 + "";
        GameManager.instance.text玉币.text = GameManager.instance.list基础信息[0].玉币 + "";

        // Counted after the reward so the limit check below sees today's new total.
        广告限制次数++;
        if (广告限制次数 > 10)
        {
            button视频升级.gameObject.SetActive(false);
        }

        PlayerPrefs.SetInt("广告次数", 广告限制次数);
        PlayerPrefs.Save();
    }
    #endregion
}
