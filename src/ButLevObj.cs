/*
 * Swaps a level-end menu button's sprite on press and release, and acts on release. Each frame it
 * raycasts from the main camera to see whether this object was hit. A hit on release checks the
 * object's name: MenuBut, MenuReplay or MenuNext. MenuBut either shows the rating prompt or goes
 * to SelLevel, MenuReplay reloads the current level and MenuNext saves and loads the next one.
 * Input is only handled while the Panel object's bRate flag is false.
 */
using UnityEngine;

public class ButLevObj : MonoBehaviour {
	
	
	/// <summary>
	/// Shared data component, found in Start by the "data" tag. It stays null when no object has
	/// that tag.
	/// </summary>
	private ManData MD;
	public string downName="";
	public string upName="";
	/// <summary>
	/// Both raycasts reuse this field. When nothing is hit its transform is null, which the hit
	/// tests check.
	/// </summary>
	RaycastHit hitt;
	OverObj OverScript=null;

	// Use this for initialization
	void Start () {
		
		GameObject obj = GameObject.FindGameObjectWithTag("data");
		if(obj!=null){
			MD = (ManData)obj.GetComponent(typeof(ManData));
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// The Panel lookup runs on the first Update and is then cached.
		if(OverScript==null){
			OverScript =(OverObj) GameObject.Find("Panel").GetComponent(typeof(OverObj));
		}
		
		// While bRate is set, presses and releases here are ignored completely.
		if(!OverScript.bRate){
			//检测鼠标按下 精灵发生变化
			if(Input.GetMouseButtonDown(0)){
				Camera camera =(Camera) GameObject.Find("Main Camera").GetComponent(typeof(Camera));
				if(camera!=null){
					Ray ray = camera.ScreenPointToRay(Input.mousePosition);
					
					// The layer mask 1<<8 tests only layer 8 colliders, so objects on other layers
					// cannot hide the button.
					Physics.Raycast(ray,out hitt,Mathf.Infinity,1<<8);
					if(null !=hitt.transform && hitt.transform.gameObject==gameObject){
						
						exSprite sp =(exSprite) GetComponent(typeof(exSprite));
						if(sp.scale.x<1.1f){
							sp.scale = new Vector2(1.1f,1.1f);
						}
						if(downName.Length>0){
							sp.SetSprite(sp.atlas,sp.atlas.GetIndexByName(downName));
						}
					
					}else{
						// The press landed elsewhere, so this copy puts its own sprite back at
						// scale 1 and the up image. Only the pressed button stays enlarged.
						exSprite sp =(exSprite) GetComponent(typeof(exSprite));
						if(sp.scale.x>1f){
							sp.scale = new Vector2(1f,1f);
						}
						if(upName.Length>0){
							int index = sp.atlas.GetIndexByName(upName);
							if(index != sp.index){
								sp.SetSprite(sp.atlas,index);
							}
						}	
						
					}
				}
			//检测 选关界面的几个按钮,鼠标松开时的精灵表现
			}else if(Input.GetMouseButtonUp(0)){
				
				Camera camera =(Camera) GameObject.Find("Main Camera").GetComponent(typeof(Camera));
				if(camera!=null){
					Ray ray = camera.ScreenPointToRay(Input.mousePosition);
					
					Physics.Raycast(ray,out hitt,Mathf.Infinity,1<<8);
					if(null !=hitt.transform && hitt.transform.gameObject==gameObject){
						
						exSprite sp =(exSprite) GetComponent(typeof(exSprite));
						if(sp.scale.x>1f){
							sp.scale = new Vector2(1f,1f);
						}
						if(upName.Length>0){
							int index = sp.atlas.GetIndexByName(upName);
							if(index != sp.index){
								sp.SetSprite(sp.atlas,index);
							}
						}	
					
						//  处理逻辑
						if(hitt.transform.gameObject.name.IndexOf("MenuBut")>=0){
							MD.PlaySource("button");
							
							// 检测需不需要弹出评分
							if(MD.bRate==0 && MD.RateCount%4==0){
								print("Current RateCount=" + MD.RateCount + " Time=" + Time.deltaTime);
								MD.RateCount++;
								MD.SaveRate();
								OverScript.DisplayRate();
								
							}else{
								MD.RateCount++;
								MD.SaveRate();
								Application.LoadLevel("SelLevel");
							}
							
							
							
						}else if(hitt.transform.gameObject.name.IndexOf("MenuReplay")>=0){
							MD.PlaySource("button");
							// The scene name is "sce" plus the level index plus one, so index 0
							// reloads sce1.
							Application.LoadLevel("sce"+(MD.GetCurrentLevel()+1));
							
						}else if(hitt.transform.gameObject.name.IndexOf("MenuNext")>=0){
							// The index is raised and saved before the load, so index 2 moves to 3
							// and loads sce4.
							MD.SetCurrentLevel(MD.GetCurrentLevel()+1);
							MD.SaveCurrentLevel(MD.GetCurrentLevel());
							MD.PlaySource("button");
							Application.LoadLevel("sce"+(MD.GetCurrentLevel()+1));
						}
					}else{
						//精灵回复下
						exSprite sp2 =(exSprite) GetComponent(typeof(exSprite));
						if(sp2.scale.x>1f){
							sp2.scale = new Vector2(1f,1f);
						}
						if(upName.Length>0){
							int index = sp2.atlas.GetIndexByName(upName);
							if(index != sp2.index){
								sp2.SetSprite(sp2.atlas,index);
							}
						}	
					}
				}
			}	
		}
			
	}
}
