/*
 * Drives the player camera along the track that buildscene builds. While the start flag is set,
 * LateUpdate adds score, turns toward the target weizhi while easing ppoos toward it, shifts
 * sideways by mov from device tilt, checks for a collider ahead and, on Fire1, casts a ray from
 * the screen centre. A collider ahead broadcasts Pause, opens the failure UI and shakes the camera
 * before reporting failure. Pause and Continue stop or resume movement along with the looping
 * sound registered through the Entrust helpers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class xiangjikongzhi : Entrust
{
    public GameObject lizi;
    [HideInInspector]
    public Vector3 weizhi = new Vector3();
    private Quaternion rot;

    private float yidong;
    private float mov;
    private Ray ray;
    private RaycastHit hit;
    private bool start;
    public Vector3 ppoos;
    private int key;

    private GameObject[] LZ = new GameObject[] { };
    private Vector3[] ps = new[] { new Vector3(-1, -1, -1), new Vector3(1, -1, -1),
            new Vector3(-1,-1,1), new Vector3(1,-1,1),
            new Vector3(-1,1,-1), new Vector3(1,1,-1),new Vector3(-1,1,1), new Vector3(1,1,1) };

    private void Awake()
    {
        Singleton<UiOperation>.Instance.AddDelegate(data.State.Pause, delegate
        {
            zanting();
        });
        Singleton<UiOperation>.Instance.AddDelegate(data.State.Continue, delegate
        {
            jixu();
        });
        runfunction("LoadMusic", true);
    }
    void Start()
    {

        // AddMusic(true) sets the AudioSource to loop; the returned key drives the Play and Pause
        // calls, and MPause keeps the sound silent until Continue.
        key = AddMusic(true);
        PlayMusic(key, 0);
        MPause(key);
        for (int i = 0; i < LZ.Length; i++)
        {
            LZ[i] = Instantiate(lizi);
            LZ[i].SetActive(false);
        }
        ppoos = transform.position;
    }
    void Update()
    {
        // Only the sign of the tilt is used: mov moves one unit per second toward +0.7 or -0.7 and
        // holds still when the reading is exactly zero.
        yidong = Input.acceleration.x * 10;
        if (yidong > 0)
        {
            mov += Time.deltaTime;
            if (mov > 0.7)
            {
                mov = 0.7f;
            }
        }
        else if (yidong < 0)
        {
            mov -= Time.deltaTime;
            if (mov < -0.7)
            {
                mov = -0.7f;
            }
        }


    }
    /// <summary>
    /// 射线
    /// </summary>
    void shexianjiance()
    {
        // Ray from the screen centre reaching 8 units; the parent of whatever collider it hits is
        // hidden.
        ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        if (Physics.Raycast(ray, out hit, 8))
        {
            hit.collider.gameObject.transform.parent.gameObject.SetActive(false);
            GameObject xl = Instantiate(lizi, hit.point, Quaternion.identity);
            Destroy(xl, 1);
        }
    }

    void pengzhuangjc(Vector3 dir)
    {
        if (start)
        {
            // Looks 0.5 units ahead along the current travel direction; any collider there ends
            // the run.
            if (Physics.Raycast(transform.position, dir, 0.5f))//检测碰撞体
            {
                // Pause clears start through the registered delegates, so this check does not fire
                // again on later frames.
                Singleton<UiOperation>.Instance.EntrustExecution(data.State.Pause);
                StartCoroutine(wait());
                Singleton<UiOperation>.Instance.OpenUi(data.Node.sceneui, "shibaijiemian");
            }
        }
    }
    IEnumerator wait()
    {
        Vector3 poss = transform.position;
        int i = 0; int jl = 0;
        while (true)
        {
            // Steps through the eight cube corners scaled by 0.008, one per frame; jl counts
            // completed passes, so the shake ends after two passes and restores the start
            // position.
            if (i < ps.Length)
            {
                transform.position = poss + ps[i++] * 0.008f;
            }
            else {
                i = 0;
                jl++;
            }
            if (jl > 1)
            {
                transform.position = poss;
                break;
            }
            yield return null;
        }
        AdCalls.adcalls.Failure();
    }
    void LateUpdate()
    {
        if (start)
        {
            Singleton<data>.Instance.chengji += 50 * Time.deltaTime;
            Singleton<UiOperation>.Instance.act();
            Vector3 dir = weizhi - ppoos;
            rot = Quaternion.LookRotation(dir);
            transform.rotation = Quaternion.Lerp(transform.rotation, rot, 0.2f);
            // Easing 10% per frame toward weizhi smooths the jump between curves; dir above was
            // taken from ppoos before this step.
            ppoos = Vector3.Lerp(ppoos, weizhi, 0.1f);
            // The sideways offset follows the camera's local right axis, so tilt steers relative
            // to the facing direction.
            Vector3 left = transform.TransformDirection(Vector3.right) * mov;
            transform.position = ppoos + left;

            pengzhuangjc(dir);//碰撞检测

            if (Input.GetButtonDown("Fire1"))
            {
                shexianjiance();
            }
        }

    }
    //游戏暂停
    void zanting()
    {
        start = false;
        // key is the sound index returned by AddMusic in Start.
        runfunction("Pause", key);
    }
    //游戏继续
    void jixu()
    {
        start = true;
        runfunction("Play", key);
    }
}
