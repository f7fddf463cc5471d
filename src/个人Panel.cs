/*
 * Lets the player pick one of six abilities and raise its level with funds and 玉币 from
 * GameManager. Each toggle passes a fixed list个人 index and its level label. OnToggle能力 stores
 * these as the current choice, and 升级资金检测 prices the next level. Confirming edits the shared lists
 * directly, then refreshes both panels' texts.
 */
using UnityEngine;
using UnityEngine.UI;
public class 个人Panel : MonoBehaviour
{
    public Toggle toggle策划能力;
    public Toggle toggle编程能力;
    public Toggle toggle美术能力;
    public Toggle toggle网络能力;
    public Toggle toggle宣传能力;
    public Toggle toggle广告能力;
    public Text text当前能力;
    public Text text策划能力;
    public Text text编程能力;
    public Text text美术能力;
    public Text text网络能力;
    public Text text宣传能力;
    public Text text广告能力;

    public GameObject go资金升级;
    public Text text所需资金;
    public Text text所需玉币;

    public Button button资金升级;
    public Button button升级确认;

    public Text 当前Text;


    /// <summary>
    /// Selected ability, 0–5 in Init个人 order.
    /// </summary>
    public int 当前索引;
    private int 升级所需资金;
    private int 升级所需玉币;
    private void Start()
    {
        toggle策划能力.onValueChanged.AddListener((bool boo) =>
        {
            OnToggle能力(boo, 0, text策划能力);
        });
        toggle编程能力.onValueChanged.AddListener((bool boo) =>
        {
            OnToggle能力(boo, 1,text编程能力);
        });
        toggle美术能力.onValueChanged.AddListener((bool boo) =>
        {
            OnToggle能力(boo, 2,text美术能力);

        });
        toggle网络能力.onValueChanged.AddListener((bool boo) =>
        {
            OnToggle能力(boo, 3,text网络能力);

        });
        toggle宣传能力.onValueChanged.AddListener((bool boo) =>
        {
            OnToggle能力(boo, 4,text宣传能力);

        });
        toggle广告能力.onValueChanged.AddListener((bool boo) =>
        {
            OnToggle能力(boo, 5,text广告能力);

        });
        button资金升级.onClick.AddListener(OnButton资金升级);
        button升级确认.onClick.AddListener(OnButton升级确认);

        // Switching off and on after the listeners exist reports true, selecting ability 0 and
        // pricing it before any click.
        toggle策划能力.isOn = false;
        toggle策划能力.isOn = true;

        初始化数据();
    }
    private void 初始化数据()
    {
        text策划能力.text = "" + GameManager.instance.list个人[0].级别;
        text编程能力.text = "" + GameManager.instance.list个人[1].级别;
        text美术能力.text = "" + GameManager.instance.list个人[2].级别;
        text网络能力.text = "" + GameManager.instance.list个人[3].级别;
        text宣传能力.text = "" + GameManager.instance.list个人[4].级别;
        text广告能力.text = "" + GameManager.instance.list个人[5].级别;
    }
    private void OnToggle能力(bool boo,int index,Text text)
    {
        if (boo)
        {
            当前索引 = index;
            当前Text = text;
            text当前能力.text = GameManager.instance.list个人[index].能力;
            升级资金检测();
        }
           
    }
    private void OnButton资金升级()
    {
        升级资金检测();
        go资金升级.SetActive(true);
        GameManager.instance.audio按键音.Play();
    }
    /// <summary>
    /// Charges the price from the last 升级资金检测, then reprices for the new level and balance.
    /// </summary>
    private void OnButton升级确认()
    {
        GameManager.instance.list个人[当前索引].级别 ++;
        GameManager.instance.list基础信息[0].总资金 -= 升级所需资金;
        GameManager.instance.list基础信息[0].玉币 -= 升级所需玉币;

        当前Text.text = "" + GameManager.instance.list个人[当前索引].级别;
        GameManager.instance.text资金.text = "" + GameManager.instance.list基础信息[0].总资金;
        GameManager.instance.text玉币.text = "" + GameManager.instance.list基础信息[0].玉币;
        升级资金检测();
    }
    /// <summary>
    /// Below level 60 the price is level × 100 funds and no 玉币; from 60 on it is level × 200 funds
    /// plus 1 玉币. So level 20 costs 2000, and level 60 costs 12000 and 1. The confirm button shows
    /// only if both balances cover the price and the level is under 100, which makes 100 the top
    /// level.
    /// </summary>
    private void 升级资金检测()
    {
        升级所需资金 = GameManager.instance.list个人[当前索引].级别 * 100;
        if (GameManager.instance.list个人[当前索引].级别 < 60) 升级所需玉币 = 0; 
        else
        {
            升级所需玉币 = 1;
            升级所需资金 = GameManager.instance.list个人[当前索引].级别 * 200;
        }

       
        if (GameManager.instance.list基础信息[0].总资金 >= 升级所需资金 &&
            GameManager.instance.list基础信息[0].玉币>= 升级所需玉币 && 
            GameManager.instance.list个人[当前索引].级别 < 100) 
            button升级确认.gameObject.SetActive(true);

        else button升级确认.gameObject.SetActive(false);
       
        text所需资金.text = "所需资金:" + 升级所需资金;
        text所需玉币.text = "所需玉币:" + 升级所需玉币;
    }
}
