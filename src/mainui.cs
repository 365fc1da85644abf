/*
 * Registers itself under the Canvas node on Awake, then plays clip 3 on a new music key.
 */
using UnityEngine;

public class mainui : Entrust {

    void Awake()
    {
        Singleton<UiOperation>.Instance.addUIobj(data.Node.Canvas, gameObject, true);
    }

    void Start()
    {
        int key = AddMusic(true);
        PlayMusic(key, 3);
    }
}
