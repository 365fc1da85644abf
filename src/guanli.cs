using UnityEngine;
/// <summary>
/// ui管理操作类
/// </summary>
public class guanli : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        //每次生成主界面都要重新激活数据
        Singleton<UiOperation>.Instance.InitializationUI(data.Node.mainui);
        Singleton<UiOperation>.Instance.InitializationUI(data.Node.sceneui);
        Singleton<UiOperation>.Instance.InitializationUI(data.Node.Canvas);
    }
}
