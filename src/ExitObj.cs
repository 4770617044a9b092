/*
 * Handles the exit button. Pressing over it scales the sprite to 1.1 and shows downName. Releasing
 * over it restores the sprite, destroys the data object and calls CallAdSplash on the main
 * camera's CreateData, the same steps CreateData takes for the back key. A press or release
 * elsewhere only restores scale 1 and the upName sprite.
 */
using UnityEngine;

public class ExitObj : MonoBehaviour {
	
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
				
				// Only layer 8 colliders count, as in the other button scripts.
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
					// The press was elsewhere, so the up sprite is restored only when it differs
					// from the current one.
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
				
					// The data object is destroyed before the splash call, which matches
					// CreateData's Update.
					GameObject obj = GameObject.FindGameObjectWithTag("data");
		
					if(obj !=null){
						Object.DestroyObject(obj);
					}
				
					// The lookup needs CreateData on the same object as the main camera, which is
					// where its own camera property is read.
					CreateData createData = (CreateData)camera.GetComponent(typeof( CreateData) );
					createData.CallAdSplash();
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
