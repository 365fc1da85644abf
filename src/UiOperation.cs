/*
 * Central singleton registry that other components reach through Singleton<UiOperation>.Instance.
 * It keeps three lists of UI objects chosen by data.Node, each entry paired with the active state
 * it should have at initialization; OpenUi shows objects by name and hides the rest, while
 * InitializationUI restores the stored states. It also keeps a list of actions keyed by
 * data.State, run in registration order by EntrustExecution, and a name-to-action dictionary
 * through which an object is passed to a named handler. Entries whose object was destroyed or
 * whose call throws are removed when they are reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ui操作类
/// </summary>
public class UiOperation : Singleton<UiOperation>
{
    /// <summary>
    /// Invoked by xiangjikongzhi.LateUpdate on every frame while its start flag is set.
    /// </summary>
    public Action act;
    /// <summary>
    /// 委托列表
    /// </summary>
    List<KeyValuePair<data.State, Action>> DelegateInvocation = new List<KeyValuePair<data.State, Action>>();
    /// <summary>
    /// 画布列表
    /// </summary>
    List<KeyValuePair<bool, GameObject>> Canvas = new List<KeyValuePair<bool, GameObject>>();
    /// <summary>
    /// 主界面列表
    /// </summary>
    List<KeyValuePair<bool, GameObject>> mainui = new List<KeyValuePair<bool, GameObject>>();
    /// <summary>
    /// 场景ui列表
    /// </summary>
    List<KeyValuePair<bool, GameObject>> sceneui = new List<KeyValuePair<bool, GameObject>>();
    /// <summary>
    /// 有传递的方法列表
    /// </summary>
    Dictionary<string, Action<System.Object>> function = new Dictionary<string, Action<System.Object>>();



    #region   ``````````````委托``````````````````
    /// <summary>
    /// 委托执行
    /// </summary>
    /// <param name="state">枚举方法</param>
    public void EntrustExecution(data.State state)
    {
        // Several entries can share one state, and each matching entry runs in the order it was
        // added.
        for (int i = 0; i < Instance.DelegateInvocation.Count; i++)
        {
            if (Instance.DelegateInvocation[i].Key == state)
            {
                try
                {
                    Instance.DelegateInvocation[i].Value();
                }
                catch
                {
                    // The exception is swallowed and the throwing action is dropped for good; i--
                    // stops the loop from skipping the entry that shifts down into slot i.
                    Instance.DelegateInvocation.RemoveAt(i);
                    i--;
                }
            }
        }
    }
    /// <summary>
    /// 添加委托
    /// </summary>
    /// <param name="state">枚举方法</param>
    /// <param name="action">委托函数</param>
    public void AddDelegate(data.State state, Action action)
    {
        // Duplicates are kept, so adding the same action twice makes it run twice per
        // EntrustExecution.
        Instance.DelegateInvocation.Add(new KeyValuePair<data.State, Action>(state, action));
    }
    #endregion

    #region  ```````````````添加ui对象`````````````````
    /// <summary>
    /// 添加UI对象
    /// </summary>
    /// <param name="node">要添加的Ui类型</param>
    /// <param name="act">是否激活</param>
    public void addUIobj(data.Node node, GameObject obj, bool act)
    {
        addui(finduilist(node), obj, act);
    }
    /// <summary>
    /// 搜索添加的列表
    /// </summary>
    /// <param name="node">枚举类型</param>
    /// <returns>返回ui类型的列表</returns>
    List<KeyValuePair<bool, GameObject>> finduilist(data.Node node)
    {
        switch (node)
        {
            case data.Node.Canvas:
                return Instance.Canvas;
            case data.Node.mainui:
                return Instance.mainui;
            case data.Node.sceneui:
                return Instance.sceneui;
        };
        // Any Node value outside the three cases yields null instead of a list.
        return null;
    }
    void addui(List<KeyValuePair<bool, GameObject>> list, GameObject obj, bool act)
    {
        // The bool is only stored here; InitializationUI applies it later.
        list.Add(new KeyValuePair<bool, GameObject>(act, obj));
    }
    /// <summary>
    /// 显示同一类型的ui,显示后另一个会隐藏
    /// </summary>
    /// <param name="node">显示的类型</param>
    /// <param name="name">显示的名字</param>
    public GameObject OpenUi(data.Node node, string name)
    {
        GameObject act = null;
        List<KeyValuePair<bool, GameObject>> list = finduilist(node);
        for (int i = 0; i < list.Count; i++)
        {
            // A destroyed GameObject compares equal to null, so its stale entry is dropped below.
            if (list[i].Value != null)
            {
                // Matching is by GameObject.name, so every entry with that name is shown and the
                // last one found is returned.
                if (list[i].Value.name == name)
                {
                    list[i].Value.SetActive(true);
                    act = list[i].Value;
                }
                else {
                    list[i].Value.SetActive(false);
                }
            }
            else
            {
                list.RemoveAt(i);
                // Compensates for RemoveAt shifting the next entry down into index i.
                i--;
            }
        }
        return act;
    }
    #endregion
    /// <summary>
    /// 初始化激活对象
    /// </summary>
    /// <param name="node"> 场景类型</param>
    public void InitializationUI(data.Node node)
    {
        List<KeyValuePair<bool, GameObject>> list = finduilist(node);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Value != null)
            {
                // Key holds the act flag given to addUIobj, so each object returns to the active
                // state it was registered with.
                if (list[i].Key)
                {
                    list[i].Value.SetActive(true);
                }
                else {
                    list[i].Value.SetActive(false);
                }
            }
            else
            {
                list.RemoveAt(i);
                i--;
            }
        }
    }
    #region ````````````````有传递的方法`````````````````

    /// <summary>
    /// 添加方法，在继承了Entrust中可以添加方法
    /// </summary>
    /// <param name="name">方法名称</param>
    /// <param name="action">方法</param>
    /// <returns> 如果成功返回true 失败返回false</returns>
    public bool Addfunction(string name, Action<System.Object> action)
    {
        try
        {
            // Dictionary.Add throws on a name that is already present, so the first registration
            // stays and false is returned.
            Instance.function.Add(name, action);
            return true;
        }
        catch
        {
            Debug.Log("添加失败");
            return false;
        }
    }
    /// <summary>
    /// 方法执行，在继承类中可以调用其他方法并传递数据
    /// </summary>
    /// <param name="name">方法名称</param>
    /// <param name="obj">方法传递的信息默认是一个object类型 可修改</param>
    /// <returns>如果有这个方法就会执行然后反返回true 如果没有就会返回false</returns>
    public bool runfunction(string name, System.Object obj)
    {
        try
        {
            // A missing name throws KeyNotFoundException and an exception inside the handler is
            // also caught; either way the name is removed, so a handler that throws once is
            // unregistered.
            Instance.function[name](obj);
            return true;
        }
        catch
        {
            Debug.Log("调用失败");
            Removefunction(name);
            return false;
        }
    }
    /// <summary>
    /// 方法移除
    /// </summary>
    /// <param name="name">方法名称</param>
    /// <returns>有这个方法并执行返回 true 1没有这个方法 返回false</returns>
    public bool Removefunction(string name)
    {
        try
        {
            // Dictionary.Remove returns false for an absent key without throwing, so this still
            // returns true in that case.
            Instance.function.Remove(name);
            return true;
        }
        catch
        {
            Debug.Log("移除出错");
            return false;
        }
    }
    #endregion
}
