/*
 * A generic base that keeps one static instance per derived type. The instance getter searches the
 * scene when nothing is cached. CheckSingleton runs on Reset and hands any extra copy's game
 * object to DestroyObject for immediate removal.
 */
using UnityEngine;

public class SingletonMonoBehaviour <T> : MonoBehaviour
where T : SingletonMonoBehaviour<T>
{
	protected static T _instance;
	protected bool CheckSingleton ()
	{
		if(SingletonMonoBehaviour<T>._instance==this){
			return true;
		}
		var ts=FindObjectsOfType(typeof(T));
		if(ts.Length>1){
			Debug.LogError("More than one instance of "+typeof(T).ToString());
			this.gameObject.AddComponent<DestroyObject>().destroyCompont = this.gameObject;
			return false;
		}else{
			SingletonMonoBehaviour<T>._instance = ts[0] as T;
		}
		return true;
	}

	protected virtual void Reset(){
		CheckSingleton();
	}

	public static T instance {
		get {
			if(SingletonMonoBehaviour<T>._instance== null)
			{
				SingletonMonoBehaviour<T>._instance = FindObjectOfType(typeof(T)) as T;
			}
			return SingletonMonoBehaviour<T>._instance;
		}
	}

	void OnDestroy(){
		_instance = null;
	}
}
