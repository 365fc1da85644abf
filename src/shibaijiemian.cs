/*
 * Result panel under sceneui: each enabling shows the score chengji and the best stored under
 * "lishi", raising the stored best when beaten. jixu sends Continue then Start and resets sceneui;
 * tuichu resets sceneui and opens mainui.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class shibaijiemian : Entrust {

    public Text dangqian, ls;
    public Button jixu, tuichu;

    private int key=-1;
    void Awake()
    {
        Singleton<UiOperation>.Instance.addUIobj(data.Node.sceneui, gameObject, false);
    }

    private void OnEnable()
    {
        // First run stores this score and shows 0 as the earlier best.
        if (!PlayerPrefs.HasKey("lishi")) {
            PlayerPrefs.SetInt("lishi", (int)Singleton<data>.Instance.chengji);
            ls.text = "0";
        }
        else
        {
            int l = PlayerPrefs.GetInt("lishi");
            // The label shows the best from before this round; with 120 stored and a score of 150
            // it shows 120 while 150 is saved.
            ls.text = l.ToString();
            if (l < (int)Singleton<data>.Instance.chengji) {
                PlayerPrefs.SetInt("lishi",(int)Singleton<data>.Instance.chengji);
            }
        }
        dangqian.text = ((int)Singleton<data>.Instance.chengji).ToString();
        // On the first enabling OnEnable runs before Start, so key is still -1 and Start plays
        // clip 1 instead.
        if (key != -1)
        {
            runfunction("Play", key);
        }
    }

    // Use this for initialization
    void Start () {
        //Continue
        jixu.onClick.AddListener(()=> { Singleton<UiOperation>.Instance.EntrustExecution(data.State.Continue); Singleton<UiOperation>.Instance.EntrustExecution(data.State.Start); Singleton<UiOperation>.Instance.InitializationUI(data.Node.sceneui);});
        tuichu.onClick.AddListener(()=> { Singleton<UiOperation>.Instance.InitializationUI(data.Node.sceneui); Singleton<UiOperation>.Instance.OpenUi(data.Node.Canvas, "mainui"); });
        key = AddMusic(false);
        PlayMusic(key,1);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
