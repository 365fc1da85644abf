/// <summary>
/// 添加声音枚举类
/// </summary>
public class AddMC
{
    public UnityEngine.GameObject obj;
    /// <summary>
    /// Entrust.AddMusic returns this value after the "AddMusic" handler runs.
    /// </summary>
    public int id;
}
public class keyid
{
    public int key;
    public int id;
}
