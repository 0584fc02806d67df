using UnityEngine;

public class PersistThroughScenes : MonoBehaviour {



	// Use this for initialization
	void Start () {
        // Must sit on a root object. Loading a scene that holds another copy creates a duplicate.
        DontDestroyOnLoad(gameObject);
	}
}
