/*
 * Plays a timed chain of four sprite animations. Start hides them all and shifts TimeAn by -x and
 * TotalAn by +x, using the same width-based offset as the menu shift. mState then moves from 0 to
 * 4: one second after Start, BombAn plays; when it stops, DestroyAn plays; then TimeAn; then
 * TotalAn. Ten seconds after TotalAn starts, all four are hidden.
 */
using UnityEngine;

public class IntroObj : MonoBehaviour {

	// Use this for initialization
	void Start () {
		mStartTime = Time.fixedTime;
		
		Camera cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		float width = 480.0F * cam.aspect;
		// For a 4:3 aspect, width is 640 and x is -107, so TimeAn moves +107 and TotalAn moves
		// -107.
		float x = (width - 854) / 2;
		
		mTimeObj = GameObject.Find("TimeAn");
		mTimeObj.transform.Translate(-x, 0, 0);
		
		mTimeObj.active = false;
		
		mBombObj = GameObject.Find("BombAn");
		
		
		mBombObj.active = false;
		
		mDestroyObj = GameObject.Find("DestroyAn");
		mDestroyObj.active = false;
		
		mTotalObj = GameObject.Find("TotalAn");
		mTotalObj.transform.Translate(x, 0, 0);
		mTotalObj.active = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(mState == 0 && (Time.fixedTime - mStartTime) > 1.0)
		{
			mBombObj.active = true;			
			exSpriteAnimation script = (exSpriteAnimation)mBombObj.GetComponent(typeof(exSpriteAnimation));
			script.PlayDefault();
			mState = 1;
			
		}
		else if(mState == 1)
		{			
			exSpriteAnimation script = (exSpriteAnimation)mBombObj.GetComponent(typeof(exSpriteAnimation));
			if(!script.IsPlaying(string.Empty))
			{
				mDestroyObj.active = true;			
				exSpriteAnimation script1 = (exSpriteAnimation)mDestroyObj.GetComponent(typeof(exSpriteAnimation));
				script1.PlayDefault();
				mState = 2;
			}
		}
		else if(mState == 2)
		{
			exSpriteAnimation script = (exSpriteAnimation)mDestroyObj.GetComponent(typeof(exSpriteAnimation));
			if(!script.IsPlaying(string.Empty))
			{
				mTimeObj.active = true;			
				exSpriteAnimation script1 = (exSpriteAnimation)mTimeObj.GetComponent(typeof(exSpriteAnimation));
				script1.PlayDefault();
				mState = 3;
			}
		}
		else if(mState == 3)
		{
			exSpriteAnimation script = (exSpriteAnimation)mTimeObj.GetComponent(typeof(exSpriteAnimation));
			if(!script.IsPlaying(string.Empty))
			{
				mTotalObj.active = true;			
				exSpriteAnimation script1 = (exSpriteAnimation)mTotalObj.GetComponent(typeof(exSpriteAnimation));
				script1.PlayDefault();
				mState = 4;
				// The timer is reset so the ten seconds count from the start of TotalAn.
				mStartTime = Time.fixedTime;
			}
		}
		else if(mState == 4 && (Time.fixedTime - mStartTime) > 10.0f)
		{
			mTimeObj.active = false;
			mBombObj.active = false;
			mDestroyObj.active = false;
			mTotalObj.active = false;
		}
	}
	
	private int mState = 0;
	
	private float mStartTime;
	private GameObject mTimeObj;
	private GameObject mBombObj;
	private GameObject mDestroyObj;
	private GameObject mTotalObj;
}
