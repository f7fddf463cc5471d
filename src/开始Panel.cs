/*
 * Shows the name-entry panel at game start. If the saved name is not "待取名", the input is locked
 * and filled with it and the button reads "继续游戏". Update shows the start button only while the
 * input is non-empty. Pressing it stores the name in GameManager, copies it to text游戏名 and hides
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class 开始Panel : MonoBehaviour
{
    public InputField input游戏名;
    public Button button开始游戏;
    public Text text开始游戏;
    public Text text游戏名;

    // Start is called before the first frame update
    void Start()
    {
        button开始游戏.onClick.AddListener(OnButton开始游戏);
        if (GameManager.instance.list基础信息[0].游戏名 != "待取名")
        {
            input游戏名.interactable = false;
            input游戏名.text = GameManager.instance.list基础信息[0].游戏名;
            text开始游戏.text = "继续游戏";
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so clearing the input hides the button at once.
        if (input游戏名.text.Length > 0)
        {
            button开始游戏.gameObject.SetActive(true);
        }
        else
        {
            button开始游戏.gameObject.SetActive(false);
        }
    }

    #region Button功能
    private void OnButton开始游戏()
    {
        GameManager.instance.list基础信息[0].游戏名 = input游戏名.text;
        text游戏名.text = input游戏名.text;
        gameObject.SetActive(false);
        GameManager.instance.audio按键音.Play();
    }
    #endregion
}
