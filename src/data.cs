using UnityEngine;
/// <summary>
/// 数据中心
/// </summary>
public class data : Singleton<data>
{
    public int tietuID;
    public float chengji;
    public int MusID;
    /// <summary>
    /// 场景类型
    /// </summary>
    public enum Node
    {
        /// <summary>
        /// 画布
        /// </summary>
        Canvas = 0,//画布
        /// <summary>
        /// 主界面
        /// </summary>
        mainui = 1,
        /// <summary>
        /// 场景ui
        /// </summary>
        sceneui = 2,
    };
    /// <summary>
    /// Order matters only for casts; handlers match by value.
    /// </summary>
    public enum State
    {
        Pause,
        Continue,
        Start,
        Signout,
    }
}
