/*
 * Renames the object "FxExplo" plus the frame count, plays clip 2 on a key from AddMusic(false),
 * and passes that key to "SetMNull" in OnDes.
 */
using UnityEngine;

public class Explosion : Entrust {
    private string FxName;
    private int key;

    public void Awake(){
        name = "FxExplo" + Time.frameCount;
        FxName = name;
    }

    private void Start(){
        key = AddMusic(false);
        PlayMusic(key,2);
    }

    public void Main(){}
	
	//Called once per frame
	public void Update(){}
    protected override void OnDes()
    {
        runfunction("SetMNull", key);
    }
}
