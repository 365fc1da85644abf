/*
 * Writes dir, negated when fanxiang is set, into the material's _Y float once at Start.
 */
using UnityEngine;

public class UVdir : MonoBehaviour {

    public bool fanxiang;
    public float dir = 1;
	// Use this for initialization
	void Start () {
        if (fanxiang)
        {
            GetComponent<MeshRenderer>().material.SetFloat("_Y", -dir);
        }
        else {
            GetComponent<MeshRenderer>().material.SetFloat("_Y", dir);
        }
	}
}
