/*
 * Handles a generic menu button with sprite feedback. A press over it scales the sprite to 1.1 and
 * shows downName, and a press or release elsewhere restores scale 1 and upName. A release over it
 * first restores the sprite. If the name contains Retry, the restart goes to GameCheck; otherwise
 * the button sound plays and SceName loads.
 */
using UnityEngine;

public class ButtonObj : MonoBehaviour {
	
	/// <summary>
	/// This scene is loaded on release unless the object's name contains Retry.
	/// </summary>
	public string SceName;
	public string downName="";
	public string upName="";
	RaycastHit hitt;
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		//检测鼠标按下 精灵发生变化
		if(Input.GetMouseButtonDown(0)){			
			Camera camera =(Camera) GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			if(camera!=null){
				Ray ray = camera.ScreenPointToRay(Input.mousePosition);
				
				Physics.Raycast(ray,out hitt,Mathf.Infinity,1<<8);
				if(null !=hitt.transform && hitt.transform.gameObject==gameObject){
					
					exSprite sp =(exSprite) GetComponent(typeof(exSprite));
					// The scale is raised only when below 1.1 and lowered only when above 1, so
					// repeated frames leave it unchanged.
					if(sp.scale.x<1.1f){
						sp.scale = new Vector2(1.1f,1.1f);
					}
					if(downName.Length>0){
						sp.SetSprite(sp.atlas,sp.atlas.GetIndexByName(downName));
					}
				
				}else{
					// The press was over something else, so the up sprite is restored only if it
					// is not already shown.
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
				
					//  传递游戏结束( 重玩本关)  下一关
					if(hitt.transform.gameObject.name.IndexOf("Retry")>=0){
						GameCheck obj = (GameCheck)GameObject.Find("Main Camera").GetComponent( typeof(GameCheck) );
						if(obj!=null){
							GameObject datao = GameObject.FindGameObjectWithTag("data");
							
							ManData md =(ManData) datao.GetComponent(typeof(ManData));
							md.PlaySource("button");
							obj.GameOver(false,2,"sce"+(md.GetCurrentLevel()+1));
							
						}
						
						
					}else{
						GameObject datao = GameObject.FindGameObjectWithTag("data");
						// Without a data object no sound plays, but SceName still loads.
						if(datao!=null){
							
						
							ManData md =(ManData) datao.GetComponent(typeof(ManData));
							md.PlaySource("button");
						}
						Application.LoadLevel(SceName);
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
