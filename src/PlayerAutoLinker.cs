using UnityEngine;

/// <summary>
/// Links two players that were placed in the scene, in both directions, for scenes that do not use
/// the loader.
/// </summary>
public class PlayerAutoLinker : MonoBehaviour {
    public PlayerLinkingInformation first;
    public PlayerLinkingInformation second;

	// Use this for initialization
	void Start () {
        first.linkWithPlayer(second);
        second.linkWithPlayer(first);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
