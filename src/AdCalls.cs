/*
 * On Android, forwards calls to the current Unity activity: Start looks the activity up and calls
 * "bbtt" on it, and Share, Failure and gengduo each invoke one named Java method on it. On other
 * platforms every method does nothing.
 */
using UnityEngine;

public class AdCalls : MonoBehaviour {

    public static AdCalls adcalls;

    /// <summary>
    /// Assigned only in Start, so the public methods rely on Start having run first.
    /// </summary>
    AndroidJavaObject jo;

    private void Awake()
    {
        adcalls = this;
    }

    void Start ()
    {
        if (Platform())
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("bbtt");
        }
    }

    public void Share()
    {
        if (Platform())
        {
            jo.Call("Share", Application.persistentDataPath + "/Screenshot.png");
        }
    }

    public void Failure()
    {
        if (Platform())
        {
            jo.Call("btAd");
        }
    }

    public void gengduo() {
        if (Platform()) {
            jo.Call("qianggg");
        }
    }

    private bool Platform()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return true;
        }
        return false;
    }
}
