/*
 * Drives a scene button that must ignore swipes. A touch moving more than 5 pixels horizontally
 * sets bMove, which blocks press and release handling until the touch ends. Press and release cast
 * a ray on layer 8 to enlarge or reset the sprite. Releasing over a button whose name contains
 * Retry restarts the current level through GameCheck.GameOver; any other button loads SceName. The
 * bMove reset runs last in Update, so the release frame still counts as part of the swipe.
 */
using System;
using UnityEngine;

public class SelBack : MonoBehaviour
{	
	RaycastHit hitt = new RaycastHit();
	public string downName = "" ;
	public string upName = "" ;
	public string SceName;

	//bMove只能修改一次，由手指按下的时候产生修改
	bool bMove = false;
	
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		//每个角色在滑屏之后都会有一个在开始到结束的产生位移的过程。
		//只能判断滑屏的距离来确定
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				// Only touch 0 is checked. Once set, bMove stays true until the touch ends, while
				// movement of 5 pixels or less per frame still counts as a tap.
				if(Mathf.Abs(Input.GetTouch(0).deltaPosition.x) > 5.0f)
				{
					//连续多了太多的数据，经过分析以后发现点击后会抖动1-7个像素。
					//当手机抖动过程中安道缩放框弹出，引起了问题
					//这里需要设置一个标记
					bMove = true;
				}
			}
		}
		
		// The else below pairs with the GetMouseButtonDown test, so the release branch has to
		// repeat the !bMove check itself.
		if(!bMove)
		if(Input.GetMouseButtonDown(0))
		{
			Camera CurrentCamera = (Camera) GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			if(CurrentCamera != null)
			{
				Ray ray = CurrentCamera.ScreenPointToRay(Input.mousePosition);
				
				//2^8 为按钮层
				Physics.Raycast(ray , out hitt , Mathf.Infinity , 1 << 8);
				
				//如果检测到物体，且检测到的物体是自身就放大
				if(null != hitt.transform && hitt.transform.gameObject == gameObject)
				{
					exSprite exspr = (exSprite) GetComponent(typeof (exSprite));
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
						if(indx != exspr.index)
						{
							exspr.SetSprite(exspr.atlas , indx , false);
						}
					}
				}
			}
		}
		else if(!bMove && Input.GetMouseButtonUp(0))
		{
			Camera CurrentCamera = (Camera) GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			if(CurrentCamera != null)
			{
				Ray ray = CurrentCamera.ScreenPointToRay(Input.mousePosition);
				
				//2^8 为按钮层
				Physics.Raycast(ray , out hitt , Mathf.Infinity , 1 << 8);
				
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
					//判断扫描到的物体的名字，如果包括Retry就重新开始本关
					if(hitt.transform.gameObject.name.IndexOf("Retry") >= 0)
					{
						//Retry
						GameCheck gck = (GameCheck) GameObject.Find("Main Camera").GetComponent(typeof (GameCheck));
						if(gck != null)
						{
							GameObject data = GameObject.FindGameObjectWithTag("data");
							ManData MD = (ManData) data.GetComponent(typeof (ManData));
							// Scene names are "sce" plus the one-based level number, so level
							// index 4 reloads sce5. The false and 2 are passed straight to
							// GameOver.
							gck.GameOver(false , 2 , "sce" + (MD.GetCurrentLevel() + 1));
						}
					}
					else
					{
						//切换场景 Menu
						Application.LoadLevel(SceName);
						//播放音效
						GameObject data = GameObject.FindGameObjectWithTag("data");
						if(data != null)
						{
							ManData md = (ManData) data.GetComponent(typeof (ManData));
							md.PlaySource("button" , false , 1);
						}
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



		//由于手指抬起的时候，屏幕识别会认为手指在拖动，所以修改bMove的时间必须延后


		if(Input.touchCount > 0)
		{
			// bMove is cleared only here, after the release handling above. The sprite is also
			// forced back to normal size and upName, so a cancelled press never stays enlarged.
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				bMove = false;
				//保证不会有潜在的Bug
				//这里设置一下按间的状态，保证不弹出来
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
			}
		}



	}
}
