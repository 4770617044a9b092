/*
 * Toggles the menu music from a sprite button. music is 1 for on and 0 for off, read from ManData
 * or, without a data object, from the saved preference with default 1; Start shows downName while
 * it is off. A press on the button previews the opposite image at 1.1 scale, and a press elsewhere
 * shows the current state's image. A release over it flips music, updates ManData, starts or stops
 * the menu track, saves the setting and plays the button sound.
 */
using UnityEngine;

public class MusicObj : MonoBehaviour {
	
	/// <summary>
	/// Local copy of the setting; it reaches ManData only on a release over the button, and only if
	/// a data object exists by then.
	/// </summary>
	private int music;
	
	ManData MD = null;
	public string downName = string.Empty;
	public string upName = string.Empty;
	
	private RaycastHit hitt = new RaycastHit();
	
	// Use this for initialization
	void Start () {
		
		GameObject Dat = GameObject.FindGameObjectWithTag("data");
		if(Dat != null)
		{
			MD = (ManData)Dat.GetComponent (typeof(ManData));
			music = MD.music;
		}
		else
		{		
			music = PlayerPrefs.GetInt("DestroyData_Music",1);
		}
		
		if(music == 0)
		{
			exSprite es = (exSprite)gameObject.GetComponent(typeof(exSprite));
			es.SetSprite(es.atlas, es.atlas.GetIndexByName (downName), false);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			Camera ma = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			
			if(ma != null)
			{
				Ray r = ma.ScreenPointToRay(Input.mousePosition);
				
				Physics.Raycast(r, out hitt, Mathf.Infinity, 1<<8);
				
				if( null != hitt.transform && hitt.transform.gameObject == gameObject )
				{
					exSprite es = (exSprite)gameObject.GetComponent(typeof(exSprite));
					if(es.scale.x < 1.1f)
					{
						es.scale = new Vector2(1.1f,1.1f);
					}

					// Shows the image a release would switch to: upName while off, downName while
					// on.
					if(music == 0)
					{
						es.SetSprite(es.atlas, es.atlas.GetIndexByName (upName), false);
					}
					else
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
					if(music == 0)
					{
						es.SetSprite(es.atlas, es.atlas.GetIndexByName (downName), false);
					}
					else
					{
						es.SetSprite(es.atlas, es.atlas.GetIndexByName (upName), false);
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

					// The flip comes before MD is looked up, so the sprite and local state change
					// even with no data object.
					if(music == 0)
					{
						music = 1;
						es.SetSprite(es.atlas, es.atlas.GetIndexByName (upName), false);
					}
					else
					{
						music = 0 ;
						es.SetSprite(es.atlas, es.atlas.GetIndexByName (downName), false);
					}
					
					// Retried here because Start may have found no data object.
					if(MD == null)
					{
						GameObject Dat = GameObject.FindGameObjectWithTag("data");
						if(Dat != null)
						MD = (ManData)Dat.GetComponent (typeof(ManData));
					}	
					
					if(MD != null)
					{
						MD.music = music;
						
						if(music == 1)
						MD.PlaySource("menu",true,2);
						else
						MD.StopPlay("menu");

						MD.SaveMusic(music);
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
					if(music == 0)
					{
						es.SetSprite(es.atlas, es.atlas.GetIndexByName (downName), false);
					}
					else
					{
						es.SetSprite(es.atlas, es.atlas.GetIndexByName (upName), false);
					}
				}
			}
		}
	}
}
