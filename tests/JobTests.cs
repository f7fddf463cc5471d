/*
 * Tests drive the built scene only through SceneTest's helpers: Do runs a host command and asserts
 * it succeeded, Frames steps the player loop (half a second per frame unless given), and Load
 * quits and rebuilds the scene on the same temp folder, so saved files and PlayerPrefs carry
 * across a reload. Each test starts on a fresh folder, and the values it reads come from the
 * shared GameManager.instance lists.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class JobTests : SceneTest
{
    [Fact]
    public void NewGameIsNamedOnTheStartPanel()
    {
        // The fresh save shows these start values; funds are 500 plus whatever 广告收入 the first
        // frame already added.
        Assert.Equal("待取名", Text("text游戏名"));
        Assert.Equal(500 + Stats.广告收入 + "", Text("text资金"));
        Assert.Equal("9", Text("text玉币"));
        // The start button stays inactive until a name is typed, and the test steps one frame
        // after typing before it clicks.
        Assert.False(Active("button开始游戏"));

        Do("type input游戏名 星辰物语");
        Frames(1);
        Do("click button开始游戏");

        Assert.Equal("星辰物语", Text("text游戏名"));
        Assert.Equal("星辰物语", Basic.游戏名);
        Assert.False(Active("开始Panel"));
    }

    [Fact]
    public void SaveIsEncryptedAndContinued()
    {
        // The quote and backslash in the name must come back unchanged after the reload, as
        // checked below.
        Do("type input游戏名 星辰\"物语\\");
        Frames(1);
        Do("click button开始游戏");
        Manager.list个人[2].级别 = 33;
        Manager.list奖杯[8].是否达成 = true;
        Manager.list奖杯[8].时间 = 2;
        Stats.游戏评分 = 47;
        Frames(6);
        // 广告收入 keeps growing each frame, so funds are compared with it subtracted.
        int fundsLessIncome = Basic.总资金 - Stats.广告收入, hour = Basic.Hour, day = Basic.Day, player = Stats.玩家评分;
        var levels = Manager.list个人.Select(p => p.级别).ToArray();

        Application.Quit();
        foreach (var file in new[] { "基础数据", "个人数据", "游戏数据", "奖杯数据" })
            Assert.DoesNotContain("{", File.ReadAllText(Path.Combine(folder, file + ".txt")));
        Load();

        Assert.Equal("星辰\"物语\\", Find<InputField>("input游戏名").text);
        Assert.False(Find<InputField>("input游戏名").interactable);
        Assert.Equal("继续游戏", Text("text开始游戏"));
        Assert.Equal(fundsLessIncome, Basic.总资金 - Stats.广告收入);
        Assert.Equal(9, Basic.玉币);
        Assert.Equal(levels, Manager.list个人.Select(p => p.级别));
        Assert.Equal(47, Stats.游戏评分);
        // 玩家评分 may drift by one between quit and reload, so a range is checked.
        Assert.InRange(Stats.玩家评分, player - 1, player + 1);
        Assert.Equal("2天", Trophy(8, "时间"));
        Assert.Equal("多谢支持", Trophy(8, "奖杯"));
        Assert.Equal((hour + 1) + "时", Text("textHour"));
        Assert.Equal(day + "天", Text("textDay"));

        Application.Quit();
        foreach (var file in Directory.GetFiles(folder, "*数据.txt"))
            File.WriteAllText(file, File.ReadAllText(file).Substring(0, 50));
        Load();
        Assert.Equal("待取名", Text("text游戏名"));
        Assert.Equal(20, Manager.list个人[0].级别);
        Assert.Equal("20", Text("text游戏评分"));
        Assert.Equal(9, Manager.list奖杯.Count(t => !t.是否达成));
    }

    [Fact]
    public void ClockRunsAnHourASecondAndTenTimesFasterAfterKeyA()
    {
        Assert.Equal("1时", Text("textHour"));
        Frames(2);
        Assert.Equal("2时", Text("textHour"));

        Do("key A");
        // Trace: before key A, two 0.5 s frames moved one hour (1时 to 2时). After key A, 20 frames
        // of 0.1 s (2 s in total) move 20 hours, from 3时 to 23时, so the clock runs ten times
        // faster.
        Frames(2, 0.1f);
        Assert.Equal("3时", Text("textHour"));
        Frames(20, 0.1f);
        Assert.Equal("23时", Text("textHour"));
        Assert.Equal("0天", Text("textDay"));
        // One more frame wraps 23时 to 0时 and advances the day from 0 to 1.
        Frames(1, 0.1f);
        Assert.Equal("0时", Text("textHour"));
        Assert.Equal("1天", Text("textDay"));
    }

    [Fact]
    public void PanelsSwitchAndMusicToggles()
    {
        Do("click button个人");
        Frames(1);
        Assert.True(Active("个人Panel"));
        Assert.Equal("策划能力", Text("text当前能力"));
        Do("click button游戏");
        Assert.True(Active("游戏Panel"));
        Assert.False(Active("个人Panel"));

        Assert.True(Manager.audio背景音乐.isPlaying);
        Do("click toggle音乐");
        Assert.False(Manager.audio背景音乐.isPlaying);
        Do("click toggle音乐");
        Assert.True(Manager.audio背景音乐.isPlaying);
    }

    [Fact]
    public void AbilityUpgradeCostsFundsThenYuBiAndStopsAt100()
    {
        Do("click button个人");
        Frames(1);
        Do("click button资金升级");
        // At level 20 the upgrade needs 2000, more than the starting funds, so the confirm button
        // stays hidden.
        Assert.Equal("所需资金:2000", Text("text所需资金"));
        Assert.Equal("所需玉币:0", Text("text所需玉币"));
        Assert.False(Active("button升级确认"));

        Basic.总资金 = 100000;
        Do("click button资金升级");
        Do("click button升级确认");
        Assert.Equal(21, Manager.list个人[0].级别);
        Assert.Equal("21", Text("text策划能力"));
        // 100000 − 2000 = 98000, and the level goes from 20 to 21.
        Assert.Equal(98000, Basic.总资金);

        Do("click toggle美术能力");
        Assert.Equal("美术能力", Text("text当前能力"));
        Manager.list个人[2].级别 = 60;
        Do("click button资金升级");
        // At level 60 the cost rises to 12000 and one 玉币: 98000 − 12000 = 86000, and 玉币 drops from
        // 9 to 8.
        Assert.Equal("所需资金:12000", Text("text所需资金"));
        Assert.Equal("所需玉币:1", Text("text所需玉币"));
        Do("click button升级确认");
        Assert.Equal(61, Manager.list个人[2].级别);
        Assert.Equal(86000, Basic.总资金);
        Assert.Equal("8", Text("text玉币"));

        Manager.list个人[2].级别 = 100;
        Do("click button资金升级");
        // Level 100 is the cap, so the confirm button stays hidden.
        Assert.False(Active("button升级确认"));
    }

    [Fact]
    public void LiveDataGrowsAndCommentsFloatAway()
    {
        for (int second = 0; second < 8; second++)
        {
            int views = Stats.浏览量;
            // Each pass covers one second (two 0.5 s frames).
            Frames(2);
            Assert.True(Stats.浏览量 > views);
            Assert.Equal(Stats.浏览量 + "", Text("text浏览量"));
            Assert.True(Stats.下载量 <= Stats.浏览量);
            // Funds must equal exactly 500 plus ad income, so nothing else changes them while the
            // data grows.
            Assert.Equal(500 + Stats.广告收入, Basic.总资金);
            Assert.InRange(Stats.玩家评分, 1, 100);
        }

        var comments = Object.FindObjectsOfType<Item弹幕>(false);
        Assert.InRange(comments.Length, 3, 5);
        Assert.All(comments, c => Assert.Same(Manager.panel游戏.transform弹幕, c.transform.parent));
        // Only the most recent comment item is excluded from the non-empty text check.
        Assert.All(comments.Take(comments.Length - 1), c => Assert.NotEqual("", c.GetComponent<Text>().text));
        // After 4.5 s more, none of the earlier comment items may still be active.
        Frames(9);
        Assert.Empty(Object.FindObjectsOfType<Item弹幕>(false).Intersect(comments));
    }

    [Fact]
    public void UpdateGameCosts100AndTakesTheMeanOfFourAbilities()
    {
        for (int i = 0; i < 4; i++) Manager.list个人[i].级别 = 80 + i;
        int funds = Basic.总资金;
        Do("click button更新游戏");
        Do("click button确认");
        // Levels 80, 81, 82 and 83 average 81.5; the expected score 81 shows the half is dropped.
        Assert.Equal(81, Stats.游戏评分);
        Assert.Equal("81", Text("text游戏评分"));
        Assert.Equal(funds - 100, Basic.总资金);
        Assert.False(Active("go确认"));

        Basic.总资金 = 99;
        Do("click button更新游戏");
        // 99 is below the cost of 100, so no confirm appears.
        Assert.False(Active("button确认"));
    }

    [Fact]
    public void BoostsCostYuBiAndCoolDownFor120Seconds()
    {
        Basic.玉币 = 0;
        Do("click button买通评委");
        Assert.False(Active("button确认"));

        Basic.玉币 = 9;
        Do("click button买通评委");
        Do("click button确认");
        Assert.Equal(8, Basic.玉币);
        Assert.False(Find<Button>("button买通评委").interactable);
        Do("click button来波水军");
        Do("click button确认");
        Do("click button宣传造势");
        Do("click button确认");
        // Each of the three boosts costs one 玉币: 9 → 6.
        Assert.Equal("6", Text("text玉币"));
        int player = int.Parse(Text("text玩家评分"));
        Frames(4);
        Assert.Equal("60", Text("text游戏评分"));
        // Two seconds into the 120 s cooldown, the label counts down, shown here as 117 to 119.
        Assert.InRange(int.Parse(Text("text买通评委")), 117, 119);
        Assert.Equal(player + 2, int.Parse(Text("text玩家评分")));
        Assert.Contains(Object.FindObjectsOfType<Item弹幕>(false), c => c.GetComponent<Text>().text.EndsWith("水军来袭"));
        Assert.Equal(Color.red, Find<Text>("text浏览量").color);

        Do("key A");
        // With key A's tenfold speed, 6.5 s of frames ends the score boost but not the cooldown; 6
        // s more ends the cooldown and restores the labels.
        Frames(13);
        Assert.Equal("20", Text("text游戏评分"));
        Assert.False(Find<Button>("button买通评委").interactable);
        Frames(12);
        Assert.True(Find<Button>("button买通评委").interactable);
        Assert.Equal("评委来助", Text("text买通评委"));
        Assert.Equal("粉丝来助", Text("text来波水军"));
    }

    [Fact]
    public void TrophiesAreAwardedOnceAndShownAfterReload()
    {
        Stats.下载量 = 500;
        Manager.list个人[1].级别 = 82;
        // 下载量 500 and level 82 for entry 1 earn trophies 0 and 3 within one second, each stamped
        // with the current day.
        Frames(2);
        Assert.True(Manager.list奖杯[0].是否达成);
        Assert.Equal(Manager.day, Manager.list奖杯[0].时间);
        Assert.Equal("最佳游戏", Trophy(0, "奖杯"));
        Assert.Equal(Manager.day + "", Trophy(0, "时间"));
        Assert.True(Manager.list奖杯[3].是否达成);
        Assert.Equal("神级流畅", Trophy(3, "奖杯"));
        Assert.False(Manager.list奖杯[1].是否达成);

        Manager.list奖杯[0].时间 = 99;
        Frames(2);
        // An earned trophy keeps its day, so the award happens only once.
        Assert.Equal(99, Manager.list奖杯[0].时间);

        Load();
        Assert.Equal("99天", Trophy(0, "时间"));
        Assert.Equal("神级流畅", Trophy(3, "奖杯"));
    }

    [Fact]
    public void VideoUpgradeRaisesTheAbilityAndIsLimitedPerDay()
    {
        Do("click button个人");
        Frames(1);
        Do("click button视频升级");
        Assert.True(Active("go视频升级"));
        Do("click button视频升级确认");
        Assert.False(Active("go视频升级"));
        Assert.Equal(21, Manager.list个人[0].级别);
        Assert.Equal("21", Text("text策划能力"));
        // One video upgrade raises the level by one and 玉币 from 9 to 29, and counts one view in
        // 广告次数.
        Assert.Equal(29, Basic.玉币);
        Assert.Equal(1, PlayerPrefs.GetInt("广告次数"));
        for (int i = 0; i < 10; i++)
        {
            Do("click button视频升级");
            Do("click button视频升级确认");
        }
        // The ten extra rounds take the level to 31, and after 11 views in total the button is
        // hidden.
        Assert.Equal(31, Manager.list个人[0].级别);
        Assert.False(Active("button视频升级"));

        PlayerPrefs.SetInt("广告次数", 11);
        PlayerPrefs.Save();
        Load();
        // The stored count of 11 still hides the button after a reload.
        Assert.False(Find<Button>("button视频升级").gameObject.activeSelf);

        // A value from 1 to 28 never equals today's day count since DateTime.MinValue, so the load
        // must treat the day as new, reset 广告次数 to 0 and store today's count.
        PlayerPrefs.SetInt("day", DateTime.Now.Day % 28 + 1);
        PlayerPrefs.Save();
        Load();
        Assert.True(Find<Button>("button视频升级").gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("广告次数"));
        Assert.Equal((DateTime.Today - DateTime.MinValue).Days, PlayerPrefs.GetInt("day"));
    }
}
