/*
 * Feeds this object's position to two materials as a light position on every frame, also sending R
 * to the first as _juli and drawing it as a gizmo sphere. On the Start state it swaps both
 * materials' main texture and the skybox to the entries indexed by data.tietuID.
 */
using UnityEngine;
using System;
/// <summary>
/// 方面视觉
/// </summary>
public class pointguangyuan : MonoBehaviour
{
    public Texture2D[] tietu;
    public Material materitl;
    public Material material2;
    public String[] skyboxname;
    public float R = 5;
    void Awake()
    {
        Singleton<UiOperation>.Instance.AddDelegate(data.State.Start, delegate
          {
              genhuantietu();
          });
    }
	void Start () {
	
	}
	
	void Update () {
        materitl.SetVector("WorldSpaceLightPos", new Vector4(transform.position.x, transform.position.y, transform.position.z, 0));
        materitl.SetFloat("_juli", R);
        material2.SetVector("WorldSpaceLightPos", new Vector4(transform.position.x, transform.position.y, transform.position.z, 0));
    }
    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, R);
    }
    void genhuantietu()
    {
        materitl.SetTexture("_MainTex",tietu[Singleton<data>.Instance.tietuID]);
        material2.SetTexture("_MainTex",tietu[Singleton<data>.Instance.tietuID]);
        SetSkybox();
    }
   void SetSkybox()
    {
        RenderSettings.skybox = Resources.Load(skyboxname[Singleton<data>.Instance.tietuID], typeof(Material)) as Material;
        // Unloads assets left unreferenced, which can include the skybox material just replaced.
        Resources.UnloadUnusedAssets();
    }

}
