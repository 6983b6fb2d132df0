/*
 * Persistent singleton whose Show forwards to MiniAd.INSTANCE and returns its result; Start and
 * Update do nothing.
 */
using UnityEngine;

public class MiniAdController : MonoBehaviour {

    public static MiniAdController INSTANCE;

    void Awake() {
        INSTANCE = this;

        DontDestroyOnLoad(gameObject);
    }

    public bool Show() {
        return MiniAd.INSTANCE.Show();
    }

    void Start() {

    }

    void Update() {

    }
}
