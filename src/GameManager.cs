/*
 * Central singleton that owns the save data, the in-game clock and three timed helpers. Awake
 * loads four lists from encrypted JSON files under persistentDataPath and fills two comment pools.
 * Start wires the UI, shows list基础信息[0] and starts the clock and the game panel's data coroutine.
 * Other panels edit the lists in place through instance, and all four are written back on pause
 * and on destroy.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first GameManager to wake; later copies destroy their own GameObject.
    /// </summary>
    public static GameManager instance;

    /// <summary>
    /// Only element 0 is used; loading always leaves at least one row there, so Init界面 can index
    /// it.
    /// </summary>
    public List<Data基础信息> list基础信息 = new List<Data基础信息>();
    /// <summary>
    /// Indices 0–5 are the six abilities in Init个人 order, and 个人Panel addresses them by those
    /// numbers.
    /// </summary>
    public List<Data个人> list个人 = new List<Data个人>();
    public List<Data游戏> list游戏 = new List<Data游戏>();
    public List<Data奖杯> list奖杯 = new List<Data奖杯>();
    public List<string> list弹幕_好评 = new List<string>();
    public List<string> list弹幕_差评 = new List<string>();

    public 游戏Panel panel游戏;
    [Header("基础信息")]
    public Text text游戏名;
    public Text text资金;
    public Text text玉币;
    public Text textHour;
    public Text textDay;
    /// <summary>
    /// Running clock, copied from list基础信息[0] in Init界面 and written back every tick by 时间.
    /// </summary>
    private int hour;
    public int day;

    public GameObject go游戏;
    public GameObject go个人;

    public Button button游戏;
    public Button button个人;

    [Header("小功能")]
    public Text text买通评委;
    public Text text来波水军;
    public Text text宣传造势;

    public bool 是否买通评委;
    public bool 是否来波水军;
    public bool 是否宣传造势;

    /// <summary>
    /// Seconds of scaled time before a helper can be used again; reset to 120 when it runs out.
    /// </summary>
    private float 买通评委冷却 = 120;
    private float 来波水军冷却 = 120;
    private float 宣传造势冷却 = 120;

    /// <summary>
    /// Bonus seconds, counted down together with the cooldown and not clamped, so during a
    /// 120-second cycle they pass zero halfway and end near -60.
    /// </summary>
    public float 买通评委加成时间 = 60;
    public float 来波水军加成时间 = 60;
    public float 宣传造势加成时间 = 60;
    [Header("音乐")]
    public Toggle toggle音乐;
    public AudioSource audio背景音乐;
    public AudioSource audio按键音;
    public AudioSource audio奖杯音;
    /// <summary>
    /// Loading happens in Awake so the lists are filled before any Start, including 个人Panel's,
    /// reads them.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        基础数据读取();
        个人数据读取();
        游戏数据读取();
        奖杯数据读取();
        Init评论内容();
    }

    /// <summary>
    /// The clock coroutine loops forever and stops only when this object is deactivated or
    /// destroyed.
    /// </summary>
    private void Start()
    {
        button游戏.onClick.AddListener(() =>
        {
            OnButton切换("游戏");
        });
        button个人.onClick.AddListener(() =>
        {
            OnButton切换("个人");
        });
        toggle音乐.onValueChanged.AddListener(OnToggle音乐);

        Init界面();


        StartCoroutine(时间());
        StartCoroutine(panel游戏.实时数据());
    }
    /// <summary>
    /// Pressing A sets timeScale to 10, so clock ticks and deltaTime cooldowns run ten times
    /// faster; nothing here sets it back.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            Time.timeScale = 10;
        }
        小功能时间计时();
    }
    /// <summary>
    /// Saves when the app goes to the background; OnDestroy saves again at shutdown.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            基础数据存储();
            个人数据存储();
            游戏数据存储();
            奖杯数据存储();
        }

    }
    private void OnDestroy()
    {
        基础数据存储();
        个人数据存储();
        游戏数据存储();
        奖杯数据存储();
    }
    #region 按钮修改功能开启
    /// <summary>
    /// "游戏" shows the game page and hides the personal page, while "个人" only shows the personal
    /// page; both play the click sound.
    /// </summary>
    private void OnButton切换(string type)
    {
        if (type == "游戏")
        {
            go游戏.SetActive(true);
            go个人.SetActive(false);
        }
        if (type == "个人")
        {
            go个人.SetActive(true);
        }
        audio按键音.Play();
    }
    /// <summary>
    /// A checked toggle stops the background music, and an unchecked one plays it.
    /// </summary>
    private void OnToggle音乐(bool boo)
    {
        if (boo)
        {
            audio背景音乐.Stop();

        }
        else
            audio背景音乐.Play();
    }
    /// <summary>
    /// Starts a helper's countdown; other strings are ignored, and a repeat call while it is
    /// running does not restart the timers.
    /// </summary>
    public void 小功能开通(string type)
    {
        if (type == "买通评委")是否买通评委 = true;
        if (type == "来波水军")是否来波水军 = true;
        if (type == "宣传造势")是否宣传造势 = true;
    }
    /// <summary>
    /// Runs every frame. Each active helper loses deltaTime from both counters and shows the
    /// cooldown truncated to whole seconds, e.g. 119.7 shows "119". At zero the helper switches
    /// off, its counters reset to 120 and 60, its button on the game panel becomes clickable again
    /// and its label is restored.
    /// </summary>
    public void 小功能时间计时()
    {
        if (是否买通评委)
        {
            买通评委冷却 -= Time.deltaTime;
            买通评委加成时间 -= Time.deltaTime;
            text买通评委.text = "" + (int)买通评委冷却;
            if (买通评委冷却 <= 0)
            {
                是否买通评委 = false;
                买通评委冷却 = 120;
                买通评委加成时间 = 60;
                panel游戏.button买通评委.interactable = true;
                text买通评委.text = "评委来助";
            }


        }
        if (是否来波水军)
        {
            来波水军冷却 -= Time.deltaTime;
            来波水军加成时间 -= Time.deltaTime;
            text来波水军.text = "" + (int)来波水军冷却;
            if (来波水军冷却 <= 0)
            {
                是否来波水军 = false;
                来波水军冷却 = 120;
                来波水军加成时间 = 60;
                panel游戏.button来波水军.interactable = true;
                text来波水军.text = "粉丝来助";
            }

        }
        if (是否宣传造势)
        {
            宣传造势冷却 -= Time.deltaTime;
            宣传造势加成时间 -= Time.deltaTime;
            text宣传造势.text = "" + (int)宣传造势冷却;
            if (宣传造势冷却 <= 0)
            {
                是否宣传造势 = false;
                宣传造势冷却 = 120;
                宣传造势加成时间 = 60;
                panel游戏.button宣传造势.interactable = true;
                text宣传造势.text = "宣传造势";
            }

        }
    }
    #endregion

    /// <summary>
    /// Continues the clock from the saved hour and day instead of starting at zero.
    /// </summary>
    private void Init界面()
    {
        hour = list基础信息[0].Hour;
        day = list基础信息[0].Day;

        text游戏名.text = list基础信息[0].游戏名;
        text资金.text = "" + list基础信息[0].总资金;
        text玉币.text = "" + list基础信息[0].玉币;
        textHour.text = "" + list基础信息[0].Hour;
        textDay.text = "" + list基础信息[0].Day;

    }
    /// <summary>
    /// Defaults for a new save: four abilities at level 20 and two at level 1, in the order that
    /// fixes their indices.
    /// </summary>
    private void Init个人()
    {
        list个人.Add(new Data个人("策划能力", 20));
        list个人.Add(new Data个人("编程能力", 20));
        list个人.Add(new Data个人("美术能力", 20));
        list个人.Add(new Data个人("网络能力", 20));
        list个人.Add(new Data个人("宣传能力", 1));
        list个人.Add(new Data个人("广告能力", 1));
    }
    private void Init奖杯()
    {
        list奖杯.Add(new Data奖杯("最佳游戏", 0, false));//0
        list奖杯.Add(new Data奖杯("最佳独立", 0, false));//1
        list奖杯.Add(new Data奖杯("最具创新", 0, false));//2
        list奖杯.Add(new Data奖杯("神级流畅", 0, false));//3
        list奖杯.Add(new Data奖杯("影视级别", 0, false));//4
        list奖杯.Add(new Data奖杯("坚不可摧", 0, false));//5
        list奖杯.Add(new Data奖杯("最受欢迎", 0, false));//6
        list奖杯.Add(new Data奖杯("日进斗金", 0, false));//7
        list奖杯.Add(new Data奖杯("多谢支持", 0, false));//8
    }
    private void Init评论内容()
    {
        list弹幕_好评.Add("爱你鸭......");
        list弹幕_好评.Add("又出新游啦好开森");
        list弹幕_好评.Add("这游戏不错我喜欢");
        list弹幕_好评.Add("还行是我喜欢的类型");
        list弹幕_好评.Add("BUG不多玩着舒服");
        list弹幕_好评.Add("这个游戏好值得一试");
        list弹幕_好评.Add("满分推荐必须玩啊");
        list弹幕_好评.Add("沙发板凳都是我的啦");
        list弹幕_好评.Add("神一样的优化,无比流畅");
        list弹幕_好评.Add("策划大大我爱你,简直不要太好玩");
        list弹幕_好评.Add("朋友都说好,我就来玩玩,恩还真不错");
        list弹幕_好评.Add("本年度最佳游戏,没有之一");
        list弹幕_好评.Add("这剧情,太感人啦");
        list弹幕_好评.Add("关卡好刺激啊,好有神秘感");
        list弹幕_好评.Add("立绘狠好,代入感非常强 神作");
        list弹幕_好评.Add("快出新游戏,爱了爱了");
        list弹幕_好评.Add("啦啦啦,够我玩一星期的了");
        list弹幕_好评.Add("奥斯卡金奖是你的啦");
        list弹幕_好评.Add("这音乐,不要太美啊,听着好舒服");
        list弹幕_好评.Add("此游只能天上有,人间难得玩一会");
        list弹幕_差评.Add("广告太多了差评");
        list弹幕_差评.Add("刚进游戏就弹广告");
        list弹幕_差评.Add("广告模拟器鉴定完毕");
        list弹幕_差评.Add("天啊!全是广告");
        list弹幕_差评.Add("又臭又长的广告差评");
        list弹幕_差评.Add("打发下时间还行");
        list弹幕_差评.Add("勉强可以玩一下");
        list弹幕_差评.Add("技术烂到家啦");
        list弹幕_差评.Add("策划人呢出来挨打");
        list弹幕_差评.Add("我要寄红油漆啦");
        list弹幕_差评.Add("emm感觉在玩一坨屎");
        list弹幕_差评.Add("这UI简直烂到家了,弃游弃游");
        list弹幕_差评.Add("策划能力只有1分吧 简直不要太屎");
        list弹幕_差评.Add("用脚都做的比你好玩");
        list弹幕_差评.Add("闪退黑屏救命鸭");
        list弹幕_差评.Add("狗头策划 要不请我当策划吧");
        list弹幕_差评.Add("玩了你的游戏 感觉手机被黑了");
        list弹幕_差评.Add("断网了..断网了..还能不能行啊");
        list弹幕_差评.Add("太卡了..能不能优化一下啊");
        list弹幕_差评.Add("555手机太烫炸了,屎一样的优化 赔钱");
    }
    /// <summary>
    /// Advances one hour per second of scaled time. After hour 23 it wraps to 0 and adds a day, so
    /// day 3 hour 23 becomes day 4 hour 0. Writing into list基础信息[0] each tick keeps the saved row
    /// current.
    /// </summary>
    IEnumerator 时间()
    {
        while (true)
        {
            hour++;
            if (hour > 23)
            {
                hour = 0;
                day++;
            }
            textHour.text = hour + "时";
            textDay.text = day + "天";

            list基础信息[0].Hour = hour;
            list基础信息[0].Day = day;
            yield return new WaitForSeconds(1);
        }
    }
    #region json存取
    /// <summary>
    /// Rijndael in ECB mode with PKCS7 padding, then Base64 so the result can be written as text.
    /// The key string must match 解密's, or existing saves fail to decrypt and reload as defaults.
    /// </summary>
    private string 加密(string 加密内容)
    {
        byte[] 密钥 = Encoding.UTF8.GetBytes("PLACEHOLDER_32_BYTE_SAVE_KEY_000");
        RijndaelManaged rijndaelCipher = new RijndaelManaged();
        rijndaelCipher.Key = 密钥;
        rijndaelCipher.Mode = CipherMode.ECB;
        rijndaelCipher.Padding = PaddingMode.PKCS7;
        ICryptoTransform transform = rijndaelCipher.CreateEncryptor();
        byte[] 明文转码 = Encoding.UTF8.GetBytes(加密内容);
        byte[] 加密结果 = transform.TransformFinalBlock(明文转码, 0, 明文转码.Length);

        return Convert.ToBase64String(加密结果, 0, 加密结果.Length);
    }
    /// <summary>
    /// A file that is not valid Base64 or was made with another key throws here; the load that
    /// called it then starts its list over as if there were no file.
    /// </summary>
    private string 解密(string 解密内容)
    {
        byte[] 密钥 = Encoding.UTF8.GetBytes("PLACEHOLDER_32_BYTE_SAVE_KEY_000");
        RijndaelManaged rijndaelCipher = new RijndaelManaged();
        rijndaelCipher.Key = 密钥;
        rijndaelCipher.Mode = CipherMode.ECB;
        rijndaelCipher.Padding = PaddingMode.PKCS7;
        ICryptoTransform transform = rijndaelCipher.CreateDecryptor();
        byte[] 密文 = Convert.FromBase64String(解密内容);
        byte[] 解密结果 = transform.TransformFinalBlock(密文, 0, 密文.Length);
        return Encoding.UTF8.GetString(解密结果);
    }

    /// <summary>
    /// Each load appends to its list, so running it twice doubles the rows. With no file, or one
    /// that cannot be read (cut off while saving, say), one default row is made: 500 funds, 9 玉币,
    /// time 0.
    /// </summary>
    private void 基础数据读取()
    {
        string 文件路径 = Application.persistentDataPath + "/基础数据.txt";
        if (File.Exists(文件路径))
        {
            try
            {
                string 文件内容 = File.ReadAllText(文件路径);
                JsonData jsonData = JsonMapper.ToObject(解密(文件内容));

                for (int i = 0; i < jsonData.Count; i++)
                {
                    string 转码后的字符串 = jsonData[i].ToJson();
                    Data基础信息 dataId = JsonMapper.ToObject<Data基础信息>(转码后的字符串);
                    list基础信息.Add(dataId);
                }
            }
            catch (Exception)
            {
                list基础信息.Add(new Data基础信息("待取名", 500, 9, 0, 0));
            }
        }
        else
        {
            list基础信息.Add(new Data基础信息("待取名", 500, 9, 0, 0));
        }
    }
    /// <summary>
    /// CreateText replaces the whole file, so it holds only the latest list, as a JSON array.
    /// </summary>
    private void 基础数据存储()
    {
        string 待存储内容 = JsonMapper.ToJson(list基础信息);
        string 加密后内容 = 加密(待存储内容);
        FileInfo fileInfo = new FileInfo(Application.persistentDataPath + "/基础数据.txt");
        StreamWriter sw = fileInfo.CreateText();
        sw.Write(加密后内容);
        sw.Close();
    }

    /// <summary>
    /// Uses the same pattern as 基础数据读取, but on a missing or unreadable file it falls back to
    /// Init个人's defaults.
    /// </summary>
    private void 个人数据读取()
    {
        string 文件路径 = Application.persistentDataPath + "/个人数据.txt";
        if (File.Exists(文件路径))
        {
            try
            {
                string 文件内容 = File.ReadAllText(文件路径);

                JsonData jsonData = JsonMapper.ToObject(解密(文件内容));

                for (int i = 0; i < jsonData.Count; i++)
                {
                    string 转码后的字符串 = Regex.Unescape(jsonData[i].ToJson());

                    Data个人 dataId = JsonMapper.ToObject<Data个人>(转码后的字符串);
                    list个人.Add(dataId);
                }
            }
            catch (Exception)
            {
                Init个人();
            }
        }
        else
        {
            Init个人();
        }
    }
    private void 个人数据存储()
    {
        string 待存储内容 = Regex.Unescape(JsonMapper.ToJson(list个人));
        string 加密后内容 = 加密(待存储内容);
        FileInfo fileInfo = new FileInfo(Application.persistentDataPath + "/个人数据.txt");
        StreamWriter sw = fileInfo.CreateText();
        sw.Write(加密后内容);
        sw.Close();
    }
    private void 游戏数据读取()
    {
        string 文件路径 = Application.persistentDataPath + "/游戏数据.txt";
        if (File.Exists(文件路径))
        {
            try
            {
                string 文件内容 = File.ReadAllText(文件路径);
                JsonData jsonData = JsonMapper.ToObject(解密(文件内容));

                for (int i = 0; i < jsonData.Count; i++)
                {
                    string 转码后的字符串 = Regex.Unescape(jsonData[i].ToJson());
                    Data游戏 dataId = JsonMapper.ToObject<Data游戏>(转码后的字符串);
                    list游戏.Add(dataId);
                }
            }
            catch (Exception)
            {
                list游戏.Add(new Data游戏(20, 1, 0, 0, 0));
            }
        }
        else
        {
            list游戏.Add(new Data游戏(20, 1, 0, 0, 0));
        }
    }
    private void 游戏数据存储()
    {
        string 待存储内容 = Regex.Unescape(JsonMapper.ToJson(list游戏));
        string 加密后内容 = 加密(待存储内容);
        FileInfo fileInfo = new FileInfo(Application.persistentDataPath + "/游戏数据.txt");
        StreamWriter sw = fileInfo.CreateText();
        sw.Write(加密后内容);
        sw.Close();
    }
    /// <summary>
    /// Falls back to Init奖杯's nine unearned entries when the file is missing or unreadable.
    /// </summary>
    private void 奖杯数据读取()
    {
        string 文件路径 = Application.persistentDataPath + "/奖杯数据.txt";
        if (File.Exists(文件路径))
        {
            try
            {
                string 文件内容 = File.ReadAllText(文件路径);
                JsonData jsonData = JsonMapper.ToObject(解密(文件内容));

                for (int i = 0; i < jsonData.Count; i++)
                {
                    string 转码后的字符串 = Regex.Unescape(jsonData[i].ToJson());
                    Data奖杯 dataId = JsonMapper.ToObject<Data奖杯>(转码后的字符串);
                    list奖杯.Add(dataId);
                }
            }
            catch (Exception)
            {
                Init奖杯();
            }
        }
        else
        {
            Init奖杯();
        }
    }
    private void 奖杯数据存储()
    {
        string 待存储内容 = Regex.Unescape(JsonMapper.ToJson(list奖杯));
        string 加密后内容 = 加密(待存储内容);
        FileInfo fileInfo = new FileInfo(Application.persistentDataPath + "/奖杯数据.txt");
        StreamWriter sw = fileInfo.CreateText();
        sw.Write(加密后内容);
        sw.Close();
    }
    #endregion
}
