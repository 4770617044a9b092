using UnityEngine;

public class MouseClick : MonoBehaviour {

	private RaycastHit hitt = new RaycastHit();

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0))
		{
			Ray r = camera.ScreenPointToRay(Input.mousePosition);
			Physics.Raycast(r, out hitt, Mathf.Infinity, 1<<8);

			if( null != hitt.transform)
			{
				// Removes whatever on layer 8 was tapped first, with no check of which object it
				// is.
				DestroyObject(hitt.transform.gameObject);
			}
		}
	
	}
}
