/*
 * In-game panel under sceneui: it sets UiOperation.act to textgx, which writes chengji truncated
 * to an int into text, and on Escape sends Pause and opens zanting.
 */
using UnityEngine;
using UnityEngine.UI;

public class zhumiamban : MonoBehaviour {
    public Text text;
    void Awake()
    {
        Singleton<UiOperation>.Instance.addUIobj(data.Node.sceneui, gameObject, true);
        Singleton<UiOperation>.Instance.act = textgx;
    }

    void textgx() {
        text.text = ((int)Singleton<data>.Instance.chengji).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Singleton<UiOperation>.Instance.EntrustExecution(data.State.Pause);
            Singleton<UiOperation>.Instance.OpenUi(data.Node.sceneui, "zanting");
        }
    }
}
