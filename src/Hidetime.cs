/*
 * Hides the GameObject after more than TT seconds of active frames, then resets the timer so each
 * reactivation waits again.
 */
using UnityEngine;
/// <summary>
/// 自定义时间后隐藏所挂物体
/// </summary>
public class Hidetime : MonoBehaviour {
    float time = 0;
    public float TT=1;//隐藏时间
	void Start () {
	
	}
	
	void Update () {
        if (time>TT)
        {
            gameObject.SetActive(false);
            time = 0;
        }
        else
        {
            time += Time.deltaTime;
        }
	}
}
