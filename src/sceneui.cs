/*
 * Registers this object with UiOperation under the Canvas node on Awake.
 */
using UnityEngine;

public class sceneui : MonoBehaviour {

    void Awake()
    {
        Singleton<UiOperation>.Instance.addUIobj(data.Node.Canvas, gameObject, false);
    }
}
