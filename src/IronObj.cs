/*
 * When the mouse button is pressed on this object, it spawns an mDecline instance in front of it
 * and plays the "iron" sound. Hits are found by a raycast from the main camera that only sees
 * layer 9.
 */
using UnityEngine;

public class IronObj : MonoBehaviour {
	
	public GameObject mDecline;
	
	private RaycastHit hitt = new RaycastHit();
	
	private ManData MD;
	
	// Use this for initialization
	void Start () {
		GameObject dataObj = GameObject.FindGameObjectWithTag("data");
		MD = (ManData)dataObj.GetComponent(typeof(ManData));
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)){
				
			Camera cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			
			if(cam != null) {
				//make a ray
				Ray raya = cam.ScreenPointToRay(Input.mousePosition);
	
				// The mask 1 << 9 limits the ray to layer 9. On a miss, the out parameter is
				// reset, so hitt.transform is null.
				Physics.Raycast(raya,out hitt, float.PositiveInfinity, 1 << 9);
					if(null != hitt.transform && (hitt.transform.gameObject == this.gameObject))
					{
						// The copy is placed one unit lower in z than this object, then parented
						// to it. It keeps that world position and follows this object from then
						// on.
						GameObject tobj = Instantiate(mDecline) as GameObject;
						tobj.transform.position = new Vector3(transform.position.x, transform.position.y,
						transform.position.z - 1.0f);
						tobj.transform.parent = transform;
						// This uses the default type 1, so it plays only when the sound setting is
						// on.
						MD.PlaySource("iron");
					}
			}
			
		}
	}
}
