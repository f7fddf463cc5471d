// Builds in code what the Unity scene holds: the objects, their components and every public field
// that src/ reads. Objects are named after their fields, so the host can address them.
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Every field is set here before the first PlayerLoop.Step, the point at which these scripts
    /// first get Awake and Start.
    /// </summary>
    public static void Build()
    {
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.text游戏名 = Add<Text>("text游戏名", manager);
        manager.text资金 = Add<Text>("text资金", manager);
        manager.text玉币 = Add<Text>("text玉币", manager);
        manager.textHour = Add<Text>("textHour", manager);
        manager.textDay = Add<Text>("textDay", manager);
        manager.button游戏 = Add<Button>("button游戏", manager);
        manager.button个人 = Add<Button>("button个人", manager);
        manager.toggle音乐 = Add<Toggle>("toggle音乐", manager);
        manager.audio背景音乐 = Add<AudioSource>("audio背景音乐", manager);
        manager.audio按键音 = Add<AudioSource>("audio按键音", manager);
        manager.audio奖杯音 = Add<AudioSource>("audio奖杯音", manager);
        // Looping keeps isPlaying true across frames; the other sources, played later, count as
        // playing only in the frame in which they start.
        manager.audio背景音乐.loop = true;
        manager.audio背景音乐.Play();

        var game = new GameObject("游戏Panel").AddComponent<游戏Panel>();
        manager.panel游戏 = game;
        manager.go游戏 = game.gameObject;
        game.text游戏评分 = Add<Text>("text游戏评分", game);
        game.text玩家评分 = Add<Text>("text玩家评分", game);
        game.text浏览量 = Add<Text>("text浏览量", game);
        game.text下载量 = Add<Text>("text下载量", game);
        game.text广告收入 = Add<Text>("text广告收入", game);
        game.button更新游戏 = Add<Button>("button更新游戏", game);
        game.button买通评委 = Add<Button>("button买通评委", game);
        // The label is a child of the button, but the reference goes to the manager, and its
        // starting text is what Show prints until a script changes it.
        manager.text买通评委 = Label("text买通评委", game.button买通评委, "评委来助");
        game.button来波水军 = Add<Button>("button来波水军", game);
        manager.text来波水军 = Label("text来波水军", game.button来波水军, "粉丝来助");
        game.button宣传造势 = Add<Button>("button宣传造势", game);
        manager.text宣传造势 = Label("text宣传造势", game.button宣传造势, "宣传造势");
        // Its children are inactive in hierarchy until go确认 is activated, so "click button确认"
        // reports it as not active.
        game.go确认 = Dialog("go确认", game);
        game.text提示内容 = Add<Text>("text提示内容", game.go确认.transform);
        game.button确认 = Add<Button>("button确认", game.go确认.transform);
        // Each of the nine rows has children named 时间 and 奖杯; because these names repeat, Show
        // prefixes them with the row name and Named reaches only row 0.
        for (int i = 0; i < 9; i++)
        {
            var trophy = Child("list奖杯[" + i + "]", game);
            Add<Text>("时间", trophy.transform);
            Add<Text>("奖杯", trophy.transform);
            game.list奖杯.Add(trophy);
        }
        game.transform弹幕 = Child("transform弹幕", game).transform;
        // A prefab is kept out of play: it lies under an inactive holder, and only its clones run.
        var prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        // A clone made by Instantiate copies the item's own active flag, which is true, and gets a
        // new parent, so it runs although this holder stays inactive; its scripts are reset to run
        // Awake and Start again.
        game.item弹幕 = Child("item弹幕", prefabs.transform);
        game.item弹幕.AddComponent<Text>();
        game.item弹幕.AddComponent<Item弹幕>();

        var personal = new GameObject("个人Panel").AddComponent<个人Panel>();
        // While the panel is inactive, none of its scripts get Awake or Update, and clicks or
        // typing on its controls are refused.
        personal.gameObject.SetActive(false);
        manager.go个人 = personal.gameObject;
        personal.toggle策划能力 = Add<Toggle>("toggle策划能力", personal);
        personal.toggle编程能力 = Add<Toggle>("toggle编程能力", personal);
        personal.toggle美术能力 = Add<Toggle>("toggle美术能力", personal);
        personal.toggle网络能力 = Add<Toggle>("toggle网络能力", personal);
        personal.toggle宣传能力 = Add<Toggle>("toggle宣传能力", personal);
        personal.toggle广告能力 = Add<Toggle>("toggle广告能力", personal);
        personal.text策划能力 = Add<Text>("text策划能力", personal);
        personal.text编程能力 = Add<Text>("text编程能力", personal);
        personal.text美术能力 = Add<Text>("text美术能力", personal);
        personal.text网络能力 = Add<Text>("text网络能力", personal);
        personal.text宣传能力 = Add<Text>("text宣传能力", personal);
        personal.text广告能力 = Add<Text>("text广告能力", personal);
        personal.text当前能力 = Add<Text>("text当前能力", personal);
        personal.button资金升级 = Add<Button>("button资金升级", personal);
        personal.go资金升级 = Dialog("go资金升级", personal);
        personal.text所需资金 = Add<Text>("text所需资金", personal.go资金升级.transform);
        personal.text所需玉币 = Add<Text>("text所需玉币", personal.go资金升级.transform);
        personal.button升级确认 = Add<Button>("button升级确认", personal.go资金升级.transform);
        // The video button, its dialog and the confirm button are kept in locals, not on the
        // personal panel; only the ad manager receives them below.
        var videoButton = Add<Button>("button视频升级", personal);
        var videoDialog = Dialog("go视频升级", personal);
        var videoConfirm = Add<Button>("button视频升级确认", videoDialog.transform);

        var start = new GameObject("开始Panel").AddComponent<开始Panel>();
        start.input游戏名 = Add<InputField>("input游戏名", start);
        start.button开始游戏 = Add<Button>("button开始游戏", start);
        start.text开始游戏 = Label("text开始游戏", start.button开始游戏, "开始游戏");
        // The start panel and the manager share one Text object, so a name written by either shows
        // in the same label.
        start.text游戏名 = manager.text游戏名;

        var ads = new GameObject("广告Manager").AddComponent<广告Manager>();
        ads.panel个人 = personal;
        ads.button视频升级 = videoButton;
        ads.button视频升级确认 = videoConfirm;
        ads.go视频升级 = videoDialog;
    }

    /// <summary>
    /// Setting Transform.parent also adds the child to the parent's children list, which Find,
    /// Clone and destroying the parent walk; every object begins active.
    /// </summary>
    private static GameObject Child(string name, Component parent)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    private static GameObject Dialog(string name, Component parent)
    {
        var dialog = Child(name, parent);
        dialog.SetActive(false);
        return dialog;
    }

    /// <summary>
    /// The new() constraint is needed because GameObject.AddComponent creates the component with
    /// new T.
    /// </summary>
    private static T Add<T>(string name, Component parent) where T : Component, new()
    {
        return Child(name, parent).AddComponent<T>();
    }

    private static Text Label(string name, Component parent, string text)
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }
}
