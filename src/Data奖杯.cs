/*
 * Holds one trophy as a name, a time value and an earned flag. GameManager's defaults create nine
 * of them with time 0, all unearned.
 */
using UnityEngine;

public class Data奖杯 
{
    private string 奖杯m;
    public string 奖杯
    {
        set { 奖杯m = value; }
        get { return 奖杯m;  }
    }
    private int 时间m;
    public int 时间
    {
        set { 时间m = value; }
        get { return 时间m; }
    }
    private bool 是否达成m;
    public bool 是否达成
    {
        set { 是否达成m = value;}
        get { return 是否达成m;}
    }
    public Data奖杯()
    {

    }
    public Data奖杯(string 奖杯,int 时间,bool 是否达成)
    {
        this.奖杯m = 奖杯;
        this.时间m = 时间;
        this.是否达成m = 是否达成;
    }

}
