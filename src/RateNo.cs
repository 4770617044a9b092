/*
 * Handles the Yes and No buttons of the rate dialog on the level-end panel. On press, it enlarges
 * the button hit by a ray on layer 10 and swaps in the downName sprite. On release over this
 * button, it restores the size and the upName sprite. No then closes the dialog; Yes also stores
 * the rating flag in ManData and asks OverObj for the native rate dialog. The OverObj on the
 * object named Panel is looked up in Update and cached there.
 */
using System;
using UnityEngine;

public class RateNo : MonoBehaviour
{	
	RaycastHit hitt = new RaycastHit();
	public string downName = "" ;
	public string upName = "" ;
	ManData MD = null;
	OverObj OverScript;
	
	// Use this for initialization
	void Start () 
	{
		GameObject data = GameObject.FindGameObjectWithTag("data");
	    if (data != null)
	    {
	      	MD = (ManData) data.GetComponent(typeof (ManData));
	    }
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Cached after the first successful lookup, so the Find is not repeated every frame.
		if(OverScript == null)
		{
			OverScript = (OverObj)GameObject.Find("Panel").GetComponent(typeof(OverObj));
		}
		
		
		if(Input.GetMouseButtonDown(0))
		{
			Camera CurrentCamera = (Camera) GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			if(CurrentCamera != null)
			{
				Ray ray = CurrentCamera.ScreenPointToRay(Input.mousePosition);
				
				//2^10 为btn层
				Physics.Raycast(ray , out hitt , Mathf.Infinity , 1 << 10);
				
				//如果检测到物体，且检测到的物体是自身就放大
				if(null != hitt.transform && hitt.transform.gameObject == gameObject)
				{
					exSprite exspr = (exSprite) GetComponent(typeof (exSprite));
					// The scale is only raised when below 1.1, so repeated presses leave it at
					// 1.1.
					if(exspr.scale.x < 1.1f)
					{
						exspr.scale = new Vector2(1.1f , 1.1f);
					}
					if(downName.Length > 0)
					{
						exspr.SetSprite(exspr.atlas,
							exspr.atlas.GetIndexByName(downName),
							false);	
					}
				}
				else //如果什么都没有，就缩小到初始大小，
				{
					exSprite exspr = (exSprite) GetComponent(typeof (exSprite));
					if(exspr.scale.x > 1)
					{
						exspr.scale = new Vector2(1 , 1);
					}
					if(upName.Length > 0)
					{
						int indx = exspr.atlas.GetIndexByName(upName);
						// SetSprite runs only when the index differs, avoiding a redundant reset.
						if(indx != exspr.index)
						{
							exspr.SetSprite(exspr.atlas , indx , false);
						}
					}
				}
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			Camera CurrentCamera = (Camera) GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			if(CurrentCamera != null)
			{
				Ray ray = CurrentCamera.ScreenPointToRay(Input.mousePosition);
				
				//2^10 为btn层
				Physics.Raycast(ray , out hitt , Mathf.Infinity , 1 << 10);
				
				//如果检测到物体，且检测到的物体是自身
				if(null != hitt.transform && hitt.transform.gameObject == gameObject)
				{
					exSprite exspr = (exSprite) GetComponent(typeof (exSprite));
					
					//先缩小
					if(exspr.scale.x > 1)
					{
						exspr.scale = new Vector2(1 , 1);
					}
					if(upName.Length > 0)
					{
						int indx = exspr.atlas.GetIndexByName(upName);
						if(indx != exspr.index)
						{
							exspr.SetSprite(exspr.atlas , indx , false);
						}
					}
					//判断扫描到的物体的名字，区分No和Yes按钮
					if(hitt.transform.gameObject.name.IndexOf("No") >= 0)
					{
						MD.PlaySource("button" , false ,1);
						OverScript.DisRate();
					}
					else if(hitt.transform.gameObject.name.IndexOf("Yes") >= 0)
					{
						MD.PlaySource("button" , false ,1);
						// The flag is set to 1 and saved before the dialog hides. ShowRateDlg is
						// then called and its result is ignored.
						MD.bRate = 1;				
						MD.SaveRate();
						OverScript.DisRate();
						OverScript.ShowRateDlg();
					}
				}
				else //如果什么都没有，就缩小到初始大小，
				{
					exSprite exspr = (exSprite) GetComponent(typeof (exSprite));
					if(exspr.scale.x > 1)
					{
						exspr.scale = new Vector2(1 , 1);
					}
					if(upName.Length > 0)
					{
						int indx = exspr.atlas.GetIndexByName(upName);
						if(indx != exspr.index)
						{
							exspr.SetSprite(exspr.atlas , indx , false);
						}
					}
				}
			}
		}
	}
}
