using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Has no behaviour. loadPVP does nothing.
/// </summary>
public class PVP_button_script : MonoBehaviour {

    public PVP_button_script()
    {

    }

	public void loadPVP () {
        

    }
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


}
