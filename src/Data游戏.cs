/*
 * Holds one set of game statistics: two ratings, views, downloads and ad income, all as ints.
 * GameManager loads a list of these from its save file. When there is no save, it uses a single
 * row with ratings 20 and 1 and zeros elsewhere.
 */
using UnityEngine;

public class Data游戏 
{
    private int 游戏评分m;
    public int 游戏评分
    {
        get { return 游戏评分m; }
        set { 游戏评分m = value; }
    }

    private int 玩家评分m;
    public int 玩家评分
    {
        get { return 玩家评分m; }
        set { 玩家评分m = value; }
    }

    private int 浏览量m;
    public int 浏览量
    {
        get { return 浏览量m; }
        set { 浏览量m = value; }
    }

    private int 下载量m;
    public int 下载量
    {
        get { return 下载量m; }
        set { 下载量m = value; }
    }
    private int 广告收入m;
    public int 广告收入
    {
        get { return 广告收入m; }
        set { 广告收入m = value; }
    }
    public Data游戏()
    {

    }
    public Data游戏(int 游戏评分,int 玩家评分,int 浏览量,int 下载量,int 广告收入)
    {
        this.游戏评分m = 游戏评分;
        this.玩家评分m = 玩家评分;
        this.浏览量m = 浏览量;
        this.下载量m = 下载量;
        this.广告收入m = 广告收入;
    }
}
