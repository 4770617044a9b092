/*
 * Counts down remaining clicks using the digit sprites Num1 and Num2 and plays a tap animation per
 * spent click. ReductionClick lowers the count. Update sees the change against mDisplayNum,
 * redraws the digits and hides tap when its animation ends.
 */
using UnityEngine;

public class CountClick : MonoBehaviour {
	
	private GameObject mTapObj;
	
	public int mClickCount=12;
	/// <summary>
	/// Value last drawn. Any change to the public mClickCount, even one made from outside, triggers
	/// a redraw.
	/// </summary>
	private int mDisplayNum = 12;
	
	// Use this for initialization
	void Start () {
		
		mDisplayNum = mClickCount;
		mTapObj = transform.FindChild("tap").gameObject;
		mTapObj.active =false;
		DisplayNum();
	}
	
	// Update is called once per frame
	void Update () {
		if(mDisplayNum!=mClickCount){
			DisplayNum();
			mDisplayNum = mClickCount;
		}
		
		if(mTapObj.active){
			
			exSpriteAnimation ani =(exSpriteAnimation)mTapObj.GetComponent(typeof(exSpriteAnimation));
			//播放完毕 关闭
			if(ani.IsPlaying("")==false){
				mTapObj.active =false;
			}
		}
	}
	
	
	public void ReductionClick(){
		
		mClickCount--;
		// From 1 a call reaches 0 and still animates. At 0 a call keeps 0 and shows nothing.
		if(mClickCount<0){
			mClickCount=0;
			return;
		}
		
		
		// An animation that is still running is not restarted.
		if(mTapObj.active==false){
			mTapObj.active = true;
			exSpriteAnimation ani =(exSpriteAnimation)mTapObj.GetComponent(typeof(exSpriteAnimation));
			ani.PlayDefault();
		}
		
		
		
	}
	
	
	// 显示数字 2位数
	private void DisplayNum(){
	
		string numstr=""+mClickCount;		
		
		// Example: 7 centers Num1 on this object one unit nearer in z and destroys Num2. 12 shows
		// nums2_1 and nums2_2. Three-digit counts draw nothing.
		if(numstr.Length==1){
			GameObject obj1 = transform.FindChild("Num1").gameObject;
			obj1.transform.position = new Vector3(transform.position.x,obj1.transform.position.y,transform.position.z-1);
			
			exSprite sp1 = (exSprite) obj1.GetComponent(typeof( exSprite) );
			sp1.SetSprite(sp1.atlas,sp1.atlas.GetIndexByName("nums2_"+numstr));
			
			
			
			Transform t2 = transform.FindChild("Num2");
			if(t2!=null){
				GameObject obj2 = transform.FindChild("Num2").gameObject;
				if(obj2!=null){
					Object.DestroyObject(obj2);
				}
			}
			
			
		}else if(numstr.Length==2){
			
			string numstr2 = string.Format("{0:D2}",mClickCount);
			for(int ii=0;ii<numstr2.Length;ii++){
			
				GameObject obj1 = transform.FindChild("Num"+(ii+1)).gameObject;
				
				
				exSprite sp1 = (exSprite) obj1.GetComponent(typeof( exSprite) );
				sp1.SetSprite(sp1.atlas,sp1.atlas.GetIndexByName("nums2_"+numstr2.Substring(ii,1)));
			}
			
		}
		
		
		
		
	}
}
