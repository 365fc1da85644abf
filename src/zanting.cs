/*
 * Pause panel under sceneui: jixu sends Continue and returns to zhumiamban, while tuichu resets
 * sceneui and opens mainui on the Canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class zanting : MonoBehaviour
{
    public Button jixu;
    public Button tuichu;

    void Awake()
    {
        Singleton<UiOperation>.Instance.addUIobj(data.Node.sceneui, gameObject, false);
    }

    // Use this for initialization
    void Start()
    {
        // Sends Continue only, without the Start that the result panel's jixu also sends.
        jixu.onClick.AddListener(()=> { Singleton<UiOperation>.Instance.EntrustExecution(data.State.Continue); Singleton<UiOperation>.Instance.OpenUi(data.Node.sceneui, "zhumiamban"); });
        tuichu.onClick.AddListener(()=> { Singleton<UiOperation>.Instance.InitializationUI(data.Node.sceneui); Singleton<UiOperation>.Instance.OpenUi(data.Node.Canvas, "mainui"); });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
