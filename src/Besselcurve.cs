/*
 * Holds inspector path settings and stores the object's starting x in Range at Start.
 */
using UnityEngine;

public class Besselcurve : MonoBehaviour {
    //结点
    public _Point pos;
    //垂直的
    public bool Vertical;
    //控制滚动
    public shuxin shx;
    //记录点
    [HideInInspector]
    public float Range;

    void Start()
    {
        Range = this.transform.position.x;
    }
}
