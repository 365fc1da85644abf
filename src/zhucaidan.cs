/*
 * Main menu under mainui: kaishi opens scenexz, tuichu quits, and volue toggles a slider, hidden
 * at first, whose value is sent to "Volume" through UiOperation. The slider is hidden again on
 * each re-enabling, and kaishi turns one degree per frame about z.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class zhucaidan : MonoBehaviour {

    public Button kaishi;
    public Button tuichu;
    public Button volue;
    public Slider slider;

    void Awake()
    {
        Singleton<UiOperation>.Instance.addUIobj(data.Node.mainui, gameObject, true);
    }
    private void OnEnable()
    {
        if (slider != null)
        {
            slider.gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start () {
        slider.gameObject.SetActive(false);
        kaishi.onClick.AddListener(()=>Singleton<UiOperation>.Instance.OpenUi(data.Node.mainui, "scenexz"));
        tuichu.onClick.AddListener(()=>Application.Quit());
        volue.onClick.AddListener(() => slider.gameObject.SetActive(!slider.gameObject.activeSelf));
        slider.onValueChanged.AddListener(i => Singleton<UiOperation>.Instance.runfunction("Volume", i));
	}
	
	// Update is called once per frame
	void Update () {
        kaishi.gameObject.transform.Rotate(Vector3.forward);
	}
}
