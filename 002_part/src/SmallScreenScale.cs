/*
 * Rechecks every frame and scales this object up by scale when both screen dimensions are 600 or
 * less. It never scales back down.
 */
using UnityEngine;

public class SmallScreenScale:MonoBehaviour {

	public float scale=1.23f;
	void Refresh(){
        if (Screen.width <= 600 && Screen.height <= 600)
        {
			transform.localScale=new Vector3(scale,scale,scale);
        }
	}
	void Awake()
	{
		Refresh();
	}
	
	void Update()
	{
		Refresh();
	}
}
