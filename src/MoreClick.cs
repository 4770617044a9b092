/*
 * Makes this sprite a button that opens a "more" screen. A press raycasts from the main camera
 * against layer 8; a hit on this object enlarges the sprite to 1.1 and shows downName, and a miss
 * restores scale 1 and upName. A release over the object restores the normal look, calls
 * CallMoreActivity on the camera's CreateData and plays the button sound through ManData; a
 * release elsewhere only restores the look.
 */
using UnityEngine;

public class MoreClick : MonoBehaviour {
	
	
	public string downName = string.Empty;
	public string upName = string.Empty;
	
	private RaycastHit hitt = new RaycastHit();
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			Camera ma = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			
			if(ma != null)
			{
				Ray r = ma.ScreenPointToRay(Input.mousePosition);
				
				// Mask 1<<8 limits hits to layer 8 colliders, so objects on other layers neither
				// block nor trigger the button.
				Physics.Raycast(r, out hitt, Mathf.Infinity, 1<<8);
				
				if( null != hitt.transform && hitt.transform.gameObject == gameObject )
				{
					exSprite es = (exSprite)gameObject.GetComponent(typeof(exSprite));
					if(es.scale.x < 1.1f)
					{
						es.scale = new Vector2(1.1f,1.1f);
					}
					// An empty downName leaves the image unchanged and only the scale grows.
					if (downName.Length > 0 )
					{
						es.SetSprite(es.atlas, es.atlas.GetIndexByName (downName), false);
					}
				}
				else
				{
					exSprite es = (exSprite)gameObject.GetComponent(typeof(exSprite));
					if(es.scale.x > 1f)
					{
						es.scale = new Vector2(1.0f,1.0f);
					}
					if (upName.Length > 0 )
					{
						int temp = es.atlas.GetIndexByName (upName);
						// SetSprite is skipped when upName's image is already shown.
						if(temp != es.index)
						{
							es.SetSprite(es.atlas, temp , false);
						}
					}
				}
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			Camera ma = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			
			if(ma != null)
			{
				Ray r = ma.ScreenPointToRay(Input.mousePosition);
				
				Physics.Raycast(r, out hitt, Mathf.Infinity, 1<<8);
				
				if( null != hitt.transform && hitt.transform.gameObject == gameObject )
				{
					
					exSprite es = (exSprite)gameObject.GetComponent(typeof(exSprite));
					if(es.scale.x > 1f)
					{
						es.scale = new Vector2(1.0f,1.0f);
					}
					
					if (upName.Length > 0 )
					{
						int temp = es.atlas.GetIndexByName (upName);
						if(temp != es.index)
						{
							es.SetSprite(es.atlas, temp , false);
						}
					}

					//跳到更多
					CreateData c = (CreateData)ma.GetComponent (typeof(CreateData));
					c.CallMoreActivity();
					
					GameObject Dat = GameObject.FindGameObjectWithTag("data");
					if(Dat != null)
					{
						ManData MD =(ManData)Dat.GetComponent (typeof(ManData));
						MD.PlaySource("button",false,1);
					}

				}
				else
				{
					exSprite es = (exSprite)gameObject.GetComponent(typeof(exSprite));
					if(es.scale.x > 1f)
					{
						es.scale = new Vector2(1.0f,1.0f);
					}
					if (upName.Length > 0 )
					{
						int temp = es.atlas.GetIndexByName (upName);
						if(temp != es.index)
						{
							es.SetSprite(es.atlas, temp , false);
						}
					}
				}
			}
		}
	}
}
