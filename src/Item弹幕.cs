/*
 * A rising comment label: SetData stores the text and destroys the object after 4 seconds, Start
 * shows the text, and Update lifts it 0.5 units per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item弹幕 : MonoBehaviour
{
    private Text text内容;
    private string content;
    private void Start()
    {
        text内容 = transform.GetComponent<Text>();
        text内容.text = content;
    }
    private void Update()
    {
        transform.Translate(Vector3.up * Time.deltaTime * 0.5f);
    }
    public void SetData(string content)
    {
        this.content = content;
        Destroy(gameObject, 4);
    }
}
