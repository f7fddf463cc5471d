/*
 * Runs the live stats screen of the player's game. Start wires the four feature buttons and fills
 * the stats and any earned trophies from GameManager. 实时数据 is a coroutine that, once started with
 * StartCoroutine, ticks once per second. Each tick it checks trophies, works out the scores with
 * any active boosts, and rolls random views, downloads and ad income. It then posts one comment
 * and writes the totals back into GameManager.instance.list游戏[0]. The feature buttons open a
 * confirm popup. 更新游戏 costs 100 总资金, and the other three cost 1 玉币 and start a timed boost through
 * GameManager.小功能开通.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 游戏Panel : MonoBehaviour
{
    #region 数据界面组件
    public Text text游戏评分;
    public Text text玩家评分;
    public Text text浏览量;
    public Text text下载量;
    public Text text广告收入;

    /// <summary>
    /// Working copies for one tick; 实时数据 reloads the totals from list游戏[0] and writes them back at
    /// the end of each tick.
    /// </summary>
    private int 游戏评分;
    private int 玩家评分;
    private int 最高浏览量;
    private int 总浏览量;
    private int 总下载量;
    private int 总广告收入;
    #endregion

    #region 界面组件
    [Header("Button功能")]
    public GameObject go确认;
    public Text text提示内容;
    public Button button确认;
    public Button button更新游戏;
    public Button button买通评委;
    public Button button来波水军;
    public Button button宣传造势;

    /// <summary>
    /// Records which feature opened the confirm popup, so OnButton确认 knows what to apply.
    /// </summary>
    private string 当前小功能;
    #endregion

    #region 动态界面组件
    /// <summary>
    /// Indexed in step with GameManager.list奖杯; each entry needs children named 时间 and 奖杯 that
    /// carry a Text.
    /// </summary>
    public List<GameObject> list奖杯 = new List<GameObject>();
    [Header("弹幕")]
    public GameObject item弹幕;
    public Transform transform弹幕;
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        button确认.onClick.AddListener(OnButton确认);
        button更新游戏.onClick.AddListener(() => OnButton小功能("更新游戏"));
        button买通评委.onClick.AddListener(() => OnButton小功能("买通评委"));
        button来波水军.onClick.AddListener(() => OnButton小功能("来波水军"));
        button宣传造势.onClick.AddListener(() => OnButton小功能("宣传造势"));

        初始化界面();
        初始化奖杯();
    }

    #region 界面初始化
    private void 初始化界面()
    {
        text游戏评分.text = GameManager.instance.list游戏[0].游戏评分 + "";
        text玩家评分.text = GameManager.instance.list游戏[0].玩家评分 + "";
        text浏览量.text = GameManager.instance.list游戏[0].浏览量 + "";
        text下载量.text = GameManager.instance.list游戏[0].下载量 + "";
        text广告收入.text = GameManager.instance.list游戏[0].广告收入 + "";
    }

    private void 初始化奖杯()
    {
        for (int i = 0; i < GameManager.instance.list奖杯.Count; i++)
        {
            if (GameManager.instance.list奖杯[i].是否达成)
            {
                // Trophies loaded at start show the day followed by "天", while trophies earned
                // live show only the number.
                list奖杯[i].transform.Find("时间").GetComponent<Text>().text = GameManager.instance.list奖杯[i].时间 + "天";
                list奖杯[i].transform.Find("奖杯").GetComponent<Text>().text = GameManager.instance.list奖杯[i].奖杯;
            }
        }
    }
    #endregion

    #region 实时奖杯获取
    private void 实时判断奖杯()
    {
        // Drops the last character of the day label. int.Parse needs the rest to be digits, but it
        // runs only when a trophy is actually earned.
        string tempDay = GameManager.instance.textDay.text.Substring(0, GameManager.instance.textDay.text.Length - 1);
        // Download trophies 0 and 1 unlock at 500 and 1000 downloads.
        奖杯资格检测_下载量(0, 500, tempDay);
        奖杯资格检测_下载量(1, 1000, tempDay);

        // Members 0 to 5 map to trophies 2 to 7, with thresholds rising by 2 from 80 to 90.
        奖杯资格检测_能力(0, 80, 2, tempDay);
        奖杯资格检测_能力(1, 82, 3, tempDay);
        奖杯资格检测_能力(2, 84, 4, tempDay);
        奖杯资格检测_能力(3, 86, 5, tempDay);
        奖杯资格检测_能力(4, 88, 6, tempDay);
        奖杯资格检测_能力(5, 90, 7, tempDay);
    }

    private void 奖杯资格检测_下载量(int index, int 下载量, string tempDay)
    {
        // The 是否达成 guard makes each trophy fire once, with its sound, even though it is checked
        // every tick.
        if (GameManager.instance.list游戏[0].下载量 >= 下载量 && GameManager.instance.list奖杯[index].是否达成 == false)
        {
            int day = int.Parse(tempDay);
            GameManager.instance.list奖杯[index].是否达成 = true;
            GameManager.instance.list奖杯[index].时间 = day;
            list奖杯[index].transform.Find("时间").GetComponent<Text>().text = day + "";
            list奖杯[index].transform.Find("奖杯").GetComponent<Text>().text = GameManager.instance.list奖杯[index].奖杯;
            GameManager.instance.audio奖杯音.Play();
        }
    }

    private void 奖杯资格检测_能力(int index能力, int 达标级别, int index奖杯, string tempDay)
    {
        if (GameManager.instance.list个人[index能力].级别 >= 达标级别 && GameManager.instance.list奖杯[index奖杯].是否达成 == false)
        {
            int day = int.Parse(tempDay);
            GameManager.instance.list奖杯[index奖杯].是否达成 = true;
            GameManager.instance.list奖杯[index奖杯].时间 = day;
            list奖杯[index奖杯].transform.Find("时间").GetComponent<Text>().text = day + "";
            list奖杯[index奖杯].transform.Find("奖杯").GetComponent<Text>().text = GameManager.instance.list奖杯[index奖杯].奖杯;
            GameManager.instance.audio奖杯音.Play();
        }
    }
    #endregion

    #region 数据实时变化
    public IEnumerator 实时数据()
    {
        while (true)
        {
            实时判断奖杯();

            // A boost needs both its flag and time left above 0; while active, 游戏评分 is forced to
            // 60 and shown in red.
            if (GameManager.instance.是否买通评委 && GameManager.instance.买通评委加成时间 > 0)
            {
                游戏评分 = 60;
                text游戏评分.color = Color.red;
            }
            else
            {
                游戏评分 = GameManager.instance.list游戏[0].游戏评分;
                text游戏评分.color = Color.white;
            }
            text游戏评分.text = 游戏评分 + "";

            if (GameManager.instance.是否来波水军 && GameManager.instance.来波水军加成时间 > 0)
            {
                // While boosted, the score starts from the number on screen and adds 1, so it
                // climbs by 1 per second; the stored 玩家评分 is left unchanged.
                玩家评分 = int.Parse(text玩家评分.text);
                玩家评分 += 1;
            }
            else
            {
                玩家评分 = GameManager.instance.list游戏[0].玩家评分;
            }

            总浏览量 = GameManager.instance.list游戏[0].浏览量;
            总下载量 = GameManager.instance.list游戏[0].下载量;
            总广告收入 = GameManager.instance.list游戏[0].广告收入;

            // 在此基础上加，宣传造势时可以达到1-60
            if (GameManager.instance.是否宣传造势 && GameManager.instance.宣传造势加成时间 > 0)
            {
                // Example: 游戏评分 40, 玩家评分 30 and member 4 at 级别 10 give 80, or 140 with the boost.
                最高浏览量 = 游戏评分 + 玩家评分 + GameManager.instance.list个人[4].级别 + 60;
                text浏览量.color = Color.red;
            }
            else
            {
                最高浏览量 = 游戏评分 + 玩家评分 + GameManager.instance.list个人[4].级别;
                text浏览量.color = Color.white;
            }
            // The int overload excludes the upper bound, so a cap of 80 gives 1 to 79 views this
            // tick.
            int temp浏览量 = Random.Range(1, 最高浏览量);
            总浏览量 += temp浏览量;
            text浏览量.text = 总浏览量 + "";

            // Download chance in percent is the average of the two scores, floored at 10.
            // Random.Range(1, 101) yields 1 to 100, so power 55 succeeds 55 times in 100, and on
            // success every view this tick becomes a download.
            int power = (游戏评分 + 玩家评分) / 2;
            if (power < 10)
            {
                power = 10;
            }

            if (Random.Range(1, 101) <= power)
            {
                总下载量 += temp浏览量;
                text下载量.text = 总下载量 + "";
            }

            // The unit price is member 5's 级别 divided by 10 with integer division, and at least 1.
            // For example, 级别 25 gives 2, and 37 views then earn 74, added on a 50% roll to both
            // 总广告收入 and 总资金.
            int temp广告单价 = GameManager.instance.list个人[5].级别 / 10;
            if (temp广告单价 < 1)
            {
                temp广告单价 = 1;
            }
            if (Random.Range(1, 101) <= 50)
            {
                // 广告收入临时变量
                总广告收入 += temp广告单价 * temp浏览量;
                text广告收入.text = 总广告收入 + "";

                GameManager.instance.list基础信息[0].总资金 += temp广告单价 * temp浏览量;
                GameManager.instance.text资金.text = GameManager.instance.list基础信息[0].总资金 + "";
            }

            // 发弹幕
            发弹幕();

            GameManager.instance.list游戏[0].浏览量 = 总浏览量;
            GameManager.instance.list游戏[0].下载量 = 总下载量;
            GameManager.instance.list游戏[0].广告收入 = 总广告收入;

            // The loop has no exit; it ends only when the coroutine is stopped or its object is
            // deactivated.
            yield return new WaitForSeconds(1);
        }
    }
    #endregion

    #region 实时弹幕操作
    private void 发弹幕()
    {
        // One new comment item is created each tick, parented under transform弹幕.
        GameObject go弹幕 = Instantiate(item弹幕, transform弹幕);

        // 随机人物进行实时弹幕输出
        int tempIndex = Random.Range(0, GameManager.instance.list个人.Count);
        int tempLevel = GameManager.instance.list个人[tempIndex].级别;

        int tempRandom = Random.Range(1, 101);

        // With 来波水军 active, every comment is good and shown in green; it does not change the
        // stored score.
        if (GameManager.instance.是否来波水军 && GameManager.instance.来波水军加成时间 > 0)
        {
            int tempIndex1 = Random.Range(0, GameManager.instance.list弹幕_好评.Count);
            go弹幕.GetComponent<Item弹幕>().SetData(GameManager.instance.list弹幕_好评[tempIndex1] + "   水军来袭");
            go弹幕.GetComponent<Text>().color = Color.green;
            text玩家评分.color = Color.red;
        }
        else
        {
            // Example: at 级别 30, a 1 to 100 roll of 30 or less, 30% of the time, gives a good
            // comment and adds 1 to the stored 玩家评分.
            if (tempRandom <= tempLevel)
            {
                int tempIndex1 = Random.Range(0, GameManager.instance.list弹幕_好评.Count);
                go弹幕.GetComponent<Item弹幕>().SetData(GameManager.instance.list弹幕_好评[tempIndex1] + "   评分+1");
                go弹幕.GetComponent<Text>().color = Color.green;
                GameManager.instance.list游戏[0].玩家评分++;
                text玩家评分.color = Color.white;
            }
            else
            {
                // The remaining rolls split evenly between a bad comment that lowers the stored
                // score by 1 and a neutral white one.
                if (Random.Range(0, 100) < 50)
                {
                    int tempIndex2 = Random.Range(0, GameManager.instance.list弹幕_差评.Count);
                    go弹幕.GetComponent<Item弹幕>().SetData(GameManager.instance.list弹幕_差评[tempIndex2] + "   评分-1");
                    go弹幕.GetComponent<Text>().color = Color.red;
                    GameManager.instance.list游戏[0].玩家评分--;
                }
                else
                {
                    int tempIndex2 = Random.Range(0, GameManager.instance.list弹幕_差评.Count);
                    go弹幕.GetComponent<Item弹幕>().SetData(GameManager.instance.list弹幕_差评[tempIndex2]);
                    go弹幕.GetComponent<Text>().color = Color.white;
                }
                text玩家评分.color = Color.white;
            }
        }

        // Keeps the stored score within 1 to 100.
        if (GameManager.instance.list游戏[0].玩家评分 < 1)
        {
            GameManager.instance.list游戏[0].玩家评分 = 1;
        }

        if (GameManager.instance.list游戏[0].玩家评分 > 100)
        {
            GameManager.instance.list游戏[0].玩家评分 = 100;
        }
        // Shows the field computed earlier this tick, so a change to the stored score appears on
        // the next tick.
        text玩家评分.text = 玩家评分 + "";
    }
    #endregion

    #region Button功能
    // 点击小按钮
    private void OnButton小功能(string type)
    {
        当前小功能 = type;
        // The branches are independent ifs, but only one can match a given type. Each sets the
        // prompt and then checks whether the player can afford it.
        if (type == "更新游戏")
        {
            text提示内容.text = "消耗100资金,新技术运用到游戏中,提高游戏评分";
            小功能消耗检测("资金");
        }
        if (type == "买通评委")
        {
            text提示内容.text = "消耗1玉币,60S内将游戏评分提高到60";
            小功能消耗检测("玉币");
        }
        if (type == "来波水军")
        {
            text提示内容.text = "消耗1玉币,60S内将玩家评分提高到60";
            小功能消耗检测("玉币");
        }
        if (type == "宣传造势")
        {
            text提示内容.text = "消耗1玉币,60S内将浏览量提高到60";
            小功能消耗检测("玉币");
        }

        // The popup opens either way; when the player can't afford it, 小功能消耗检测 has already hidden
        // button确认.
        go确认.SetActive(true);
        GameManager.instance.audio按键音.Play();
    }

    // 小功能实现的资金、玉币检测
    private void 小功能消耗检测(string type)
    {
        // Any type other than "资金" is checked against 玉币.
        if (type == "资金")
        {
            if (GameManager.instance.list基础信息[0].总资金 >= 100)
            {
                button确认.gameObject.SetActive(true);
            }
            else
            {
                button确认.gameObject.SetActive(false);
            }
        }
        else
        {
            if (GameManager.instance.list基础信息[0].玉币 >= 1)
            {
                button确认.gameObject.SetActive(true);
            }
            else
            {
                button确认.gameObject.SetActive(false);
            }
        }
    }

    // 确认小功能
    private void OnButton确认()
    {
        if (当前小功能 == "更新游戏")
        {
            int tempLevel1 = GameManager.instance.list个人[0].级别;
            int tempLevel2 = GameManager.instance.list个人[1].级别;
            int tempLevel3 = GameManager.instance.list个人[2].级别;
            int tempLevel4 = GameManager.instance.list个人[3].级别;
            // The new 游戏评分 is the integer average of members 0 to 3: levels 80, 82, 81 and 79 sum
            // to 322, and 322 / 4 gives 80.
            int tempScore = (tempLevel1 + tempLevel2 + tempLevel3 + tempLevel4) / 4;
            text游戏评分.text = tempScore + "";
            GameManager.instance.list游戏[0].游戏评分 = tempScore;
            GameManager.instance.list基础信息[0].总资金 -= 100;
            GameManager.instance.text资金.text = GameManager.instance.list基础信息[0].总资金 + "";
        }
        else
        {
            if (当前小功能 == "买通评委")
            {
                GameManager.instance.小功能开通("买通评委");
                // Disabled after purchase; nothing in this class turns it back on.
                button买通评委.interactable = false;
            }
            if (当前小功能 == "来波水军")
            {
                GameManager.instance.小功能开通("来波水军");
                button来波水军.interactable = false;
            }
            if (当前小功能 == "宣传造势")
            {
                GameManager.instance.小功能开通("宣传造势");
                button宣传造势.interactable = false;
            }
            // One 玉币 is deducted for any feature other than 更新游戏.
            GameManager.instance.list基础信息[0].玉币 -= 1;
            GameManager.instance.text玉币.text = GameManager.instance.list基础信息[0].玉币 + "";
        }
        go确认.SetActive(false);
        GameManager.instance.audio按键音.Play();
    }
    #endregion
}
