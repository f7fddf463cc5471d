/*
 * Holds the player's saved header values: game name, funds, 玉币 and the game clock. GameManager
 * keeps one row and adjusts it in place. Its 时间 coroutine writes Hour (kept in 0–23) and Day every
 * tick. 个人Panel subtracts upgrade costs from funds and 玉币.
 */
using UnityEngine;

public class Data基础信息 
{
    private string 游戏名m;
    public string 游戏名
    {
        get { return 游戏名m; }
        set { 游戏名m = value; }
    }

    private int 总资金m;
    public int 总资金
    {
        get { return 总资金m; }
        set { 总资金m = value; }
    }

    private int 玉币m;
    public int 玉币
    {
        get { return 玉币m; }
        set { 玉币m = value; }
    }
    private int hour;
    public int Hour
    {
        get { return hour; }
        set { hour = value; }
    }
    private int day;
    public int Day
    {
        get { return day; }
        set { day = value; }
    }
    public Data基础信息()
    {

    }
    public Data基础信息(string 游戏名, int 总资金, int 玉币, int hour, int day)
    {
        this.游戏名m = 游戏名;
        this.总资金m = 总资金;
        this.玉币m = 玉币;
        this.hour = hour;
        this.day = day;
    }
}
