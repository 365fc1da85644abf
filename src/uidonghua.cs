/*
 * Swings a UI element along x under constant deceleration: from jl it slows to rest at 0 after
 * shijian seconds, falls back, and on passing jl is reset there with the launch speed. fanxiang
 * mirrors this on the negative side.
 */
using UnityEngine;

public class uidonghua : MonoBehaviour {

   
    public bool fanxiang;
    public float jl = 400;
    public float shijian = 5;


    private RectTransform Myrecttran;
    private float speed;
    private Vector3 pos;
    private float a;
    private int o;
    // Use this for initialization
    void Start () {
        Myrecttran = GetComponent<RectTransform>();
        // Chosen so the swing covers jl in shijian seconds; jl 400 and shijian 5 give a of 32 and
        // a launch speed a*shijian of 160.
        a = jl *2/( shijian * shijian);
        // Equals sqrt(2*a*x), the swing's speed at the current x, so an element placed mid-way
        // joins the motion smoothly.
        speed = Mathf.Sqrt( 2 * Myrecttran.localPosition.x / a)*a;
        if (fanxiang) {
            pos = Myrecttran.localPosition;
            pos.x *= -1;
            Myrecttran.localPosition = pos;
            speed *= -1;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (!fanxiang)
        {
            pos = Myrecttran.localPosition;
            if (this.transform.localPosition.x > jl)
            {
                speed = a * shijian;
                pos.x = jl;
            }
            pos.x -= speed * Time.deltaTime;
            speed -= a * Time.deltaTime;
            Myrecttran.localPosition = pos;
        }
        else {
            pos = Myrecttran.localPosition;
            if (this.transform.localPosition.x < -jl)
            {
                speed = -a * shijian;
                pos.x = -jl;
            }
            pos.x -= speed * Time.deltaTime;
            speed += a * Time.deltaTime;
            Myrecttran.localPosition = pos;
        }
    }
}
