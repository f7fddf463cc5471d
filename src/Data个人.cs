/*
 * Holds one ability as a name and an integer level; the empty constructor lets JsonMapper build it
 * from a saved file.
 */
using UnityEngine;

public class Data个人 
{
    private string 能力m;
    public string 能力
    {
        get { return 能力m; }
        set { 能力m = value; }
    }

    private int 级别m;
    public int 级别
    {
        get { return 级别m; }
        set { 级别m = value; }
    }
    public Data个人()
    {

    }
    public Data个人(string 能力,int 级别)
    {
        this.能力m = 能力;
        this.级别m = 级别;
    }
}
