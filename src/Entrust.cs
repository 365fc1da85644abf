using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 委托基类，可以让继承类通过简单的调用方法委托数据
/// </summary>
public class Entrust : MonoBehaviour
{
    /// <summary>
    /// 是否在主类里添加了函数
    /// 添加函数
    /// </summary>
    LinkedList<string> functionname = new LinkedList<string>();
    protected virtual void OnDes() { }

    /// <summary>
    /// 添加UI对象
    /// </summary>
    /// <param name="node">要添加的Ui类型</param>
    /// <param name="act">是否激活</param>
    protected void AddUi(data.Node node, bool act)
    {
        Singleton<UiOperation>.Instance.addUIobj(node, gameObject, act);
    }
    /// <summary>
    /// 显示同一类型的ui,显示后另一个会隐藏
    /// </summary>
    /// <param name="node">显示的类型</param>
    /// <param name="name">显示的名字</param>
    protected GameObject OpenUi(data.Node node, string name)
    {
        return Singleton<UiOperation>.Instance.OpenUi(node, name);
    }
    /// <summary>
    /// 添加委托
    /// </summary>
    /// <param name="state">枚举方法</param>
    /// <param name="action">委托函数</param>
    protected void AddDelegate(data.State state, Action action)
    {
        Singleton<UiOperation>.Instance.AddDelegate(state, action);
    }
    /// <summary>
    /// 委托执行
    /// </summary>
    /// <param name="state">枚举方法</param>
    protected void runDelegate(data.State state)
    {
        Singleton<UiOperation>.Instance.EntrustExecution(state);
    }
    /// <summary>
    /// 添加方法，在继承了Entrust中可以添加方法
    /// </summary>
    /// <param name="name">方法名称</param>
    /// <param name="action">方法</param>
    /// <returns>如果成功返回true 失败返回false</returns>
    protected bool Addfunction(string name, Action<System.Object> action)
    {
        functionname.AddLast(name);
        // The name is tracked even if adding it to the hub fails, so OnDestroy will also remove an
        // entry another object registered under that name.
        return Singleton<UiOperation>.Instance.Addfunction(name, action);
    }
    /// <summary>
    /// 方法执行，在继承类中可以调用其他方法并传递数据
    /// </summary>
    /// <param name="name">方法名称</param>
    /// <param name="obj">方法传递的信息默认是一个object类型 可修改</param>
    /// <returns>如果有这个方法就会执行然后反返回true 如果没有就会返回false</returns>
    protected bool runfunction(string name, System.Object obj)
    {
        return Singleton<UiOperation>.Instance.runfunction(name, obj);
    }
    /// <summary>
    /// 方法移除
    /// </summary>
    /// <param name="name">方法名称</param>
    /// <returns>有这个方法并执行返回 true 1没有这个方法 返回false</returns>
    protected bool Removefunction(string name)
    {
        functionname.Remove(name);
        return Singleton<UiOperation>.Instance.Removefunction(name);
    }
    /// <summary>
    /// 添加声音
    /// </summary>
    /// <param name="pool">true则为循环播放，false则不循环增加加载时间</param>
    /// <returns>key值，声音列表里索引，是一个int类型数据</returns>
    protected int AddMusic(bool pool = false)
    {
        AddMC music = new AddMC();
        music.obj = gameObject;
        runfunction("AddMusic", music);
        if (pool)
        {
            // Requires an AudioSource on this GameObject when pool is true.
            GetComponent<AudioSource>().loop = true;
        }
        return music.id;
    }
    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="key">声音key值</param>
    /// <param name="id">声音在声音列表位置</param>
    protected void PlayMusic(int key, int id)
    {
        keyid idd = new keyid();
        idd.key = key;
        idd.id = id;
        runfunction("PlayMusic", idd);
    }
    /// <summary>
    /// 暂停播放
    /// </summary>
    /// <param name="key">声音索引</param>
    protected void MPause(int key)
    {
        runfunction("Pause", key);
    }
    void OnDestroy()
    {
        // Removes every name this object registered so the hub holds no actions for a destroyed
        // object.
        foreach (var name in functionname)
        {
            Singleton<UiOperation>.Instance.Removefunction(name);
        }
        OnDes();
    }
}
