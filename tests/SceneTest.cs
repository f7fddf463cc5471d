using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on a new save folder in the scene that Game/ builds, through the host's commands.
/// </summary>
public abstract class SceneTest
{
    protected readonly string folder = Directory.CreateTempSubdirectory("studio").FullName;

    protected SceneTest()
    {
        Load();
    }

    /// <summary>
    /// A new play session on the folder: the last scene quits, the statics clear, the scene is
    /// built and its first frame runs.
    /// </summary>
    protected void Load()
    {
        Application.Quit();
        Application.persistentDataPath = folder;
        GameManager.instance = null;
        广告Manager.单例 = null;
        Time.timeScale = 1;
        Scene.Build();
        Frames(1);
    }

    protected static GameManager Manager => GameManager.instance;
    protected static Data基础信息 Basic => Manager.list基础信息[0];
    protected static Data游戏 Stats => Manager.list游戏[0];

    protected static void Frames(int count, float length = 0.5f)
    {
        for (int i = 0; i < count; i++) PlayerLoop.Step(length);
    }

    protected static void Do(string line)
    {
        Assert.True(Program.Execute(line));
    }

    protected static T Find<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>(true).First(c => c.name == name);
    }

    protected static string Text(string name) => Find<Text>(name).text;

    protected static bool Active(string name) => Find<Transform>(name).gameObject.activeInHierarchy;

    protected static string Trophy(int index, string part)
    {
        return Manager.panel游戏.list奖杯[index].transform.Find(part).GetComponent<Text>().text;
    }
}
