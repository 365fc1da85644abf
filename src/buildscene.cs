/*
 * Builds an endless track from pooled segment prefabs and sets the follow target xj.weizhi along
 * quadratic Bezier curves through it. Start fills pools of inactive segment and obstacle copies;
 * each call to shengcheng activates a random segment, places it at the running end point
 * chushiweizhi rotated by the accumulated angle ang, pairs it with a random obstacle and records
 * the segment's three rotated control points. The wait coroutine moves a parameter from 0 to 1
 * along the current curve pot; past 1, yichuxs recycles the oldest segment and shengcheng appends
 * a new one. The Start, Pause and Continue states reset, stop and resume this loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class buildscene : MonoBehaviour
{
    public xiangjikongzhi xj;
    public GameObject[] ob;
    public GameObject[] zhaiwu; //遮挡物
    private List<GameObject> obj = new List<GameObject>();
    private List<GameObject> xsobj = new List<GameObject>();
    private List<_Point> point = new List<_Point>();
    private float ang;  //角度
    private List<GameObject> zhangaiwu = new List<GameObject>(); //已经生成的障碍物
    private List<GameObject> yinzhai = new List<GameObject>(); //遮挡物池
    private Vector3 chushiweizhi = Vector3.zero;// 初始位置
    public bool start;
    private _Point pot; //随机坐标点
    private float t;//控制点相差值
    private float startSpeed;
    public float speed=0.1f;

    private void Awake()
    {
        Singleton<UiOperation>.Instance.AddDelegate(data.State.Start, delegate
        {
            chongxiks();
        });
        Singleton<UiOperation>.Instance.AddDelegate(data.State.Pause, delegate
        {
            zanting();  
        });
        Singleton<UiOperation>.Instance.AddDelegate(data.State.Continue, delegate
        {
            jixu();
        });
    }



    void Start()
    {
        // Saved so chongxiks can restore the speed, which grows during play.
        startSpeed = speed;
        //生成障碍物
        for (int i = 0; i < ob.Length; i++)
        {
            if (i == 0)
            {
                // The first prefab gets three copies and every other prefab one, so the pool holds
                // ob.Length + 2 segments, enough for the three that chongxiks lays out at once.
                for (int j = 0; j < 3; j++)
                {
                    obj.Add(Instantiate(ob[i]));
                    obj[obj.Count - 1].SetActive(false);
                }
            }
            else {
                obj.Add(Instantiate(ob[i]));
                obj[obj.Count - 1].SetActive(false);
            }

        }
        //生成遮挡物
        for (int i = 0; i < zhaiwu.Length; i++)
        {
            yinzhai.Add(Instantiate(zhaiwu[i]));
            yinzhai[i].SetActive(false);
        }
        StartCoroutine("wait");
    }

     IEnumerator wait()
    {
        yield return null;
        float tm = 0;
        while (true)
        {
            if (start)
            {
                // tm is the Bezier parameter on the current curve pot, from 0 at its start to 1 at
                // its end.
                if (tm <= 1)
                {
                    xj.weizhi = Singleton<Formula>.Instance.Bezier(pot.pos[0], pot.pos[1], pot.pos[2], tm);
                }
                else {
                    yichuxs();
                    shengcheng();
                    // Carries the overshoot into the next curve, scaled by that curve's t: for
                    // example tm = 1.04 with the new t = 0.5 becomes 0.04 * 0.5 = 0.02.
                    tm -= 1;
                    tm *= t;
                    xj.weizhi = Singleton<Formula>.Instance.Bezier(pot.pos[0], pot.pos[1], pot.pos[2], tm);
                }
                // t = 0.5 halves the step on Vertical segments so those curves take twice as long;
                // speed itself rises by 0.01 per second of play.
                tm += Time.deltaTime * speed * t;
                speed += Time.deltaTime * 0.01f;
            }
          
            yield return null;
        }
    }
    /// <summary>
    /// 生成物体
    /// </summary>
    void shengcheng()
    {
        if (obj.Count > 0)
        {
            // Random.Range with int bounds excludes the upper bound, so any entry in the pool may be
            // picked here.
            int ji = Random.Range(0, obj.Count);
            obj[ji].SetActive(true);
            obj[ji].transform.eulerAngles = new Vector3(0, ang, 0);
            Besselcurve bs = obj[ji].GetComponent<Besselcurve>();
            Vector3 bs_shuxing= bs.shx.one; 
            Vector3 bs_shuxing2=bs.shx.two; 
            // The offsets below rotate (x, z) about the Y axis by ang into (x cos + z sin, -x sin
            // + z cos), matching the segment's euler Y rotation.
            float hu = ang * Mathf.Deg2Rad; 
            obj[ji].transform.position = chushiweizhi + new Vector3(bs_shuxing.x * Mathf.Cos(hu) + bs_shuxing.z * Mathf.Sin(hu), 0, -bs_shuxing.x * Mathf.Sin(hu) + bs_shuxing.z * Mathf.Cos(hu));
            // shx.one places the segment relative to the previous end point, and shx.two gives the
            // end point for the next segment, both rotated.
            chushiweizhi = obj[ji].transform.position + new Vector3(bs_shuxing2.x * Mathf.Cos(hu) + bs_shuxing2.z * Mathf.Sin(hu), 0, -bs_shuxing2.x * Mathf.Sin(hu) + bs_shuxing2.z * Mathf.Cos(hu));

            //生成遮挡物体
            int yi = Random.Range(0, yinzhai.Count); //生成一个随机索引
            yinzhai[yi].SetActive(true);
            yinzhai[yi].transform.position = obj[ji].transform.position;
            yinzhai[yi].transform.rotation = obj[ji].transform.rotation;
            // The obstacle moves from the yinzhai pool into zhangaiwu, so between them the two
            // lists hold every obstacle copy.
            zhangaiwu.Add(yinzhai[yi]);
            yinzhai.RemoveAt(yi);
            /////控制点计算
            List<Vector3> kong;
            kong = new List<Vector3>(bs.pos.pos);//计算旋转后的控制点
            // Each control point is rotated like the offsets, but its own y is replaced by 1 above
            // the segment position, so the curve runs at a fixed height.
            kong[0] = obj[ji].transform.position + new Vector3(kong[0].x * Mathf.Cos(hu) + kong[0].z * Mathf.Sin(hu), 1, -kong[0].x * Mathf.Sin(hu) + kong[0].z * Mathf.Cos(hu));
            kong[1] = obj[ji].transform.position + new Vector3(kong[1].x * Mathf.Cos(hu) + kong[1].z * Mathf.Sin(hu), 1, -kong[1].x * Mathf.Sin(hu) + kong[1].z * Mathf.Cos(hu));
            kong[2] = obj[ji].transform.position + new Vector3(kong[2].x * Mathf.Cos(hu) + kong[2].z * Mathf.Sin(hu), 1, -kong[2].x * Mathf.Sin(hu) + kong[2].z * Mathf.Cos(hu));
            _Point shuju = new _Point();
            shuju.pos = kong;
            point.Add(shuju);
            xsobj.Add(obj[ji]);
            // The next segment is turned by this one's shx.ang, so the track bends cumulatively.
            ang += bs.shx.ang;
            // Removed from the pool only after its last use, keeping the index ji valid above.
            obj.RemoveAt(ji);
        }

    }
    /// <summary>
    /// 移除消失物体
    /// </summary>
    void yichuxs()
    {
        if (xsobj.Count > 0)
        {
            // xsobj, point and zhangaiwu are added to and removed from together, so index 0 of
            // each belongs to the oldest segment.
            xsobj[0].SetActive(false);
            obj.Add(xsobj[0]);
            xsobj.RemoveAt(0);
            point.RemoveAt(0);

            zhangaiwu[0].SetActive(false);
            yinzhai.Add(zhangaiwu[0]);
            zhangaiwu.RemoveAt(0);
            if (point.Count > 0)
            {
                // The next curve becomes current, and its segment's Vertical flag sets the rate
                // factor t.
                pot = point[0];
                if (xsobj[0].GetComponent<Besselcurve>().Vertical)
                {
                    t = 0.5f;
                }
                else
                {

                    t = 1f;
                }
            }

        }

    }
    /// <summary>
    /// 重新开始生成场景
    /// </summary>
    void chongxiks()
    {
        speed = startSpeed;
        Singleton<data>.Instance.chengji = 0;
        //移除已经生成的物体
        while (xsobj.Count > 0)
        {
            yichuxs();
        }
        ang = 0;
        chushiweizhi = Vector3.zero;
        // After the loop above emptied zhangaiwu, indices 0 to 2 are the three new obstacles; they
        // are hidden to keep the opening stretch clear but stay listed for recycling.
        for (int i = 0; i < 3; i++)
        {
            shengcheng();
            zhangaiwu[i].SetActive(false);
        }
        pot = point[0];
        if (xsobj[0].GetComponent<Besselcurve>().Vertical)
        {
            t = 0.5f;
        }
        else
        {

            t = 1f;
        }
        // Both the camera object and its smoothed position ppoos jump to the first curve's start,
        // so xiangjikongzhi does not ease in from the previous location.
        xj.gameObject.transform.position = pot.pos[0];
        xj.ppoos = pot.pos[0];
    }
    //暂停
    void zanting()
    {
        start = false;
    }
    //继续
    void jixu()
    {
        start = true;
    }
}
