/*
 * Selection screen: clicking any child Button of obj stores its index in tietuID, resets the
 * mainui node, opens sceneui and sends Continue then Start; Escape opens zhucaidan.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class scenexz : MonoBehaviour {

    public GameObject obj;

    private void Awake()
    {
        Singleton<UiOperation>.Instance.addUIobj(data.Node.mainui, gameObject, false);
    }

    void Start () {
        Button[] bu = obj.GetComponentsInChildren<Button>();
        for (int i = 0; i < bu.Length; i++)
        {
            // A for loop shares one i across iterations, so the copy gives each listener its own
            // index instead of the final count.
            var id = i;
            bu[i].onClick.AddListener(() =>
            {
                Singleton<data>.Instance.tietuID = id;
                Singleton<UiOperation>.Instance.InitializationUI(data.Node.mainui);
                Singleton<UiOperation>.Instance.OpenUi(data.Node.Canvas, "sceneui");
                Singleton<UiOperation>.Instance.EntrustExecution(data.State.Continue);
                Singleton<UiOperation>.Instance.EntrustExecution(data.State.Start);
            });
        }
	}

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Singleton<UiOperation>.Instance.OpenUi(data.Node.mainui, "zhucaidan");
        }
    }
}
