/*
 * Hides IronAn at Start, shows it and plays its default animation after one second, then hides it
 * five seconds later; state 1 keeps re-hiding it every frame after that.
 */
using UnityEngine;

public class IronIntro : MonoBehaviour {

	// Use this for initialization
	void Start () {
		mStartTime = Time.fixedTime;
		mIronObj = GameObject.Find("IronAn");
		mIronObj.active = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(mState == 0 && (Time.fixedTime - mStartTime) > 1.0)
		{
			mIronObj.active = true;			
			exSpriteAnimation script = (exSpriteAnimation)mIronObj.GetComponent(typeof(exSpriteAnimation));
			script.PlayDefault();
			mState = 1;
			mStartTime = Time.fixedTime;
			
		}
		else if(mState == 1 && (Time.fixedTime - mStartTime) > 5.0f)
		{
			mIronObj.active = false;
		}
	}
	
	private int mState = 0;
	
	private float mStartTime;
	private GameObject mIronObj;
}
