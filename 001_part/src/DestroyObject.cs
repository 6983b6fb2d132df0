/*
 * Immediately destroys the assigned object and then this component when it starts, in edit mode
 * too; with nothing assigned, neither is destroyed.
 */
using UnityEngine;


//如果不能再edit下销毁,就用DestroyObject组建DestroyImmediate自己
[ExecuteInEditMode]
public class DestroyObject : MonoBehaviour { 

	public Object destroyCompont;
	// Use this for initialization
	void Start () {
			if (destroyCompont != null) {
				
			DestroyImmediate(destroyCompont);
			DestroyImmediate(this);
		}
	}
}
