/*
 * Renames the object by frame count, then every frame shrinks its ExploLight child's range by 6.5
 * per second and calls Destroy with a five-second delay.
 */
using UnityEngine;

public class Explosion3 : MonoBehaviour {
    private string FxName;

    public void Awake(){
        name = "FxExplo" + Time.frameCount;
        FxName = name;
    }
    
    public void Main(){}
	
	//Called once per frame
	public void Update()
    {
        GameObject.Find(FxName+"/ExploLight").GetComponent<Light>().range -= 6.5f * Time.deltaTime;
        Destroy(gameObject, 5);
    }
}
