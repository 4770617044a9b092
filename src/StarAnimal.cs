using UnityEngine;

public class StarAnimal : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Called by name, for example from an animation event, to notify the Panel's OverObj that the
    /// star display is done.
    /// </summary>
    void StarOver()
    {
        GameObject panel = GameObject.Find("Panel");
        OverObj overScript = (OverObj)panel.GetComponent(typeof(OverObj));
        overScript.OverStar();
    }
}
