/*
 * Shows the stored level index plus one with the digit sprites lnum1 and lnum2, drawn once in
 * Start.
 */
using UnityEngine;

public class Countlevel : MonoBehaviour {
	
	
	public int mLevelCount; 

	// Use this for initialization
	void Start () {
		
		GameObject obj = GameObject.FindGameObjectWithTag("data");
		if(obj!=null){
			ManData md =(ManData) obj.GetComponent(typeof(ManData));
			// Without a data object, the inspector value of mLevelCount is shown.
			mLevelCount = md.GetCurrentLevel()+1;
		}
		
		DisplayNum();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	// 显示数字 2位数
	private void DisplayNum(){
		
		string numstr=""+mLevelCount;		
		
		// Example: index 8 shows 9 and destroys lnum2. Index 9 shows 10 as nums1_1 and nums1_0.
		// Three digits draw nothing.
		if(numstr.Length==1){
			GameObject obj1 = transform.FindChild("lnum1").gameObject; 
			
			exSprite sp1 = (exSprite) obj1.GetComponent(typeof( exSprite) );
			sp1.SetSprite(sp1.atlas,sp1.atlas.GetIndexByName("nums1_"+numstr));
			
			
			
			Transform t2 = transform.FindChild("lnum2");
			if(t2!=null){
				GameObject obj2 = transform.FindChild("lnum2").gameObject;
				if(obj2!=null){
					Object.DestroyObject(obj2);
				}
			}
			
			
		}else if(numstr.Length==2){
			
			string numstr2 = string.Format("{0:D2}",mLevelCount);
			for(int ii=0;ii<numstr2.Length;ii++){
			
				GameObject obj1 = transform.FindChild("lnum"+(ii+1)).gameObject;
				
				
				exSprite sp1 = (exSprite) obj1.GetComponent(typeof( exSprite) );
				sp1.SetSprite(sp1.atlas,sp1.atlas.GetIndexByName("nums1_"+numstr2.Substring(ii,1)));
			}
			
		}
		
		
		
		
	}
}
