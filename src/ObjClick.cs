/*
 * Removes a tappable object either when it is tapped or when it leaves the screen. Both paths call
 * ReductionClick on the ClickCount object's CountClick and SetLastClickTime on the main camera's
 * GameCheck before destroying it. A tap is a press whose ray from the main camera hits this object
 * first among layer 8 colliders. It also spawns mParticle at this object's x and y under the Menu
 * object and plays the wood sound through the ManData found in Start.
 */
using UnityEngine;

public class ObjClick : MonoBehaviour {

	ManData MD = null;

	private RaycastHit hitt = new RaycastHit();
	public GameObject mParticle;

	// Use this for initialization
	void Start () {

		GameObject Dat = GameObject.FindGameObjectWithTag("data");
		MD =(ManData)Dat.GetComponent (typeof(ManData));
	}
	
	// Update is called once per frame
	void Update () {

		// Checked every frame before input, so an object already off screen is removed even if it
		// is clicked in that frame.
		if(isOutScreen())
		{
			CountClick c = (CountClick)GameObject.Find ("ClickCount").GetComponent (typeof(CountClick));
			c.ReductionClick();

			GameCheck g = (GameCheck)GameObject.Find ("Main Camera").GetComponent (typeof(GameCheck));
			g.SetLastClickTime();

			DestroyObject(gameObject);
		}
		else
		{
			if(Input.GetMouseButtonDown(0))
			{
				Camera ma = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
				
				if(ma != null)
				{
					Ray r = ma.ScreenPointToRay(Input.mousePosition);
					
					Physics.Raycast(r, out hitt, Mathf.Infinity, 1<<8);
					
					if( null != hitt.transform && hitt.transform.gameObject == gameObject )
					{
						CountClick c = (CountClick)GameObject.Find ("ClickCount").GetComponent (typeof(CountClick));
						c.ReductionClick();
						
						GameCheck g = (GameCheck)GameObject.Find ("Main Camera").GetComponent (typeof(GameCheck));
						g.SetLastClickTime();
						
						GameObject obj = Instantiate (mParticle) as GameObject;		
						// Keeps the prefab's own z while matching this object's x and y.
						obj.transform.position = new Vector3 (transform.position.x, transform.position.y, obj.transform.position.z);
						obj.transform.parent = GameObject.Find("Menu").transform;

						MD.PlaySource("wood",false,1);

						// The check above ensures the hit object is this one.
						DestroyObject(hitt.transform.gameObject);
					}
				}
			}
		}
	}

	bool isOutScreen()
	{
		// Projects the eight corners of the renderer's world bounds to screen pixels and counts
		// those outside 0..Screen.width by 0..Screen.height. It returns true only when all eight
		// are outside; seven outside with one on screen returns false.
		Vector3[] screenpos = new Vector3[8];
		Vector3[] posArray = new Vector3[8];
		
		int number = 0;
		
		//检测物体是否出屏幕
		posArray[0] = new Vector3(renderer.bounds.center.x+renderer.bounds.extents.x,renderer.bounds.center.y+renderer.bounds.extents.y,renderer.bounds.center.z+renderer.bounds.extents.z);
		posArray[1] = new Vector3(renderer.bounds.center.x+renderer.bounds.extents.x,renderer.bounds.center.y+renderer.bounds.extents.y,renderer.bounds.center.z-renderer.bounds.extents.z);
		posArray[2] = new Vector3(renderer.bounds.center.x+renderer.bounds.extents.x,renderer.bounds.center.y-renderer.bounds.extents.y,renderer.bounds.center.z+renderer.bounds.extents.z);
		posArray[3] = new Vector3(renderer.bounds.center.x+renderer.bounds.extents.x,renderer.bounds.center.y-renderer.bounds.extents.y,renderer.bounds.center.z-renderer.bounds.extents.z);
		posArray[4] = new Vector3(renderer.bounds.center.x-renderer.bounds.extents.x,renderer.bounds.center.y+renderer.bounds.extents.y,renderer.bounds.center.z+renderer.bounds.extents.z);
		posArray[5] = new Vector3(renderer.bounds.center.x-renderer.bounds.extents.x,renderer.bounds.center.y+renderer.bounds.extents.y,renderer.bounds.center.z-renderer.bounds.extents.z);
		posArray[6] = new Vector3(renderer.bounds.center.x-renderer.bounds.extents.x,renderer.bounds.center.y-renderer.bounds.extents.y,renderer.bounds.center.z+renderer.bounds.extents.z);
		posArray[7] = new Vector3(renderer.bounds.center.x-renderer.bounds.extents.x,renderer.bounds.center.y-renderer.bounds.extents.y,renderer.bounds.center.z-renderer.bounds.extents.z);
		
		Camera ma = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		
		for(int i=0;i<8;i++)
		{
			screenpos[i] = ma.WorldToScreenPoint(posArray[i]);
			if( screenpos[i].x < 0 || screenpos[i].x > Screen.width || screenpos[i].y < 0 || screenpos[i].y > Screen.height)
			{
				number++;
			}
		}
		
		// Points behind the camera can still project inside the screen rectangle and keep the
		// result false.
		return number == 8;
		
	}
}
