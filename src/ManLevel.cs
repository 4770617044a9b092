/*
 * Builds a four-page level-select menu and lets the player swipe between pages, snapping to whole
 * pages. Awake caches global JNI references to the current activity and the app's activity class
 * and asks it to show an ad; OnDestroy closes the ad and frees them. Start lays out 60 level tiles
 * as children of this object. Update moves this object: drags follow the finger, a release picks
 * the neighbouring page as mDestPos, states 1 and 2 slide toward it, and ChangeArrow then updates
 * the arrow buttons.
 */
using UnityEngine;
using IntPtr = System.IntPtr;

public class ManLevel : MonoBehaviour {

	IntPtr obj_Activity;  
	IntPtr cls_OurAppNameActivityClass;  
	    
	public GameObject mLevelObj;
	public float mCenter;

	bool mFirstMove = false;

	float[] yArray = new float[]{115f,10f,-95f};
	/// <summary>
	/// Margin kept on each side of a page; mwidth is one page's width in world units, set in Start.
	/// </summary>
	float mLeft = 90f;
	float mwidth;

	float Shudu = 2000f;

	ManData MD = null;

	private GameObject LeftObj;
	private GameObject RightObj;

	float mMenux;

	bool bMove = false;

	float mStartPos;
	float mEndPos;
	/// <summary>
	/// Snapped x of the current page: 0 for the first page, then -mwidth per page, down to mEndPos
	/// = -3*mwidth. mStartPos is never assigned, so it stays 0, the first page's value.
	/// </summary>
	public float mCurPos = 0f;

	float mDestPos = 0f;
	
	/// <summary>
	/// 0 idle, 1 sliding toward +x, 2 sliding toward -x, 3 finger dragging; only states 1 and 2
	/// move the object at the end of Update.
	/// </summary>
	int state = 0;

	GameObject LoadObj;
	GameObject ParObj;
	GameObject LoObj;

	// Use this for initialization

	void Awake()  
	{  	
		AndroidJNI.AttachCurrentThread();  
		InitAndroidCall();
		
		//广告
		CallAdDisplay(1);
	}  
	
	void InitAndroidCall()  
	{  
		IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");  
		IntPtr fieldID_activity = AndroidJNI.GetStaticFieldID(cls_UnityPlayer,"currentActivity","Landroid/app/Activity;");  
		obj_Activity = AndroidJNI.NewGlobalRef(AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fieldID_activity));  
		cls_OurAppNameActivityClass = AndroidJNI.NewGlobalRef(AndroidJNI.FindClass("com/mitanix/destroybomb/DestroyerBombActivity"));  
	}  
	
	void CallAdDisplay(int pos)  
	{  
		IntPtr methodID_function1 = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"StartAd","(I)V");  
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))  
		{  
			jvalue[] jarg = new jvalue[1];  
			jarg[0].i = pos;  
			AndroidJNI.CallVoidMethod(obj_Activity, methodID_function1, jarg);  
		}  
	}

	void CallAdClose()  
	{  
		IntPtr methodID_function1 = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"EndAd","()V");  
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))  
		{  
			jvalue[] jarg = new jvalue[1];  
			AndroidJNI.CallVoidMethod(obj_Activity, methodID_function1, jarg);  
		}  
	}

	void Start () {

		state = 0;

		LoadObj = GameObject.Find("Load");
		ParObj = LoadObj.transform.FindChild("Bomb Fire").gameObject;
		ParObj.active = false;

		LoObj = LoadObj.transform.FindChild("loading").gameObject;
		LoObj.active = false;

		LoadObj.active = false;


		Camera ma = (Camera)GameObject.Find("Main Camera").GetComponent (typeof(Camera));

		RightObj = GameObject.Find("RightBut");
		LeftObj = GameObject.Find("LeftBut");
		LeftObj.active = false;

		// Page width is 480 times the camera aspect; aspect 2 gives mwidth 960, mEndPos -2880 and,
		// below, mMenux 53.
		mwidth = 480f * ma.aspect;	

		mEndPos = 0f-mwidth*3;

		mCurPos = 0f;


		//菜单左右位置
		mMenux = (mwidth - 854)/2f;			
		LeftObj.transform.Translate(-mMenux,0f,0f);
		RightObj.transform.Translate(mMenux,0f,0f);
		GameObject.Find("BackBut").transform.Translate(-mMenux,0f,0f);


		// Five columns share the width left after both margins. With mwidth 960, objwidth is 156
		// and page 1 starts at temp 570, so its first column centre is 648; pages sit mwidth
		// apart.
		float objwidth = (mwidth - mLeft*2)/5f;

		for(int i=0;i<4;i++)
		{
			float temp = mwidth*i - mwidth/2 + mLeft;

			for(int j=0;j<3;j++)
			{
				for(int k=0;k<5;k++)
				{
					GameObject obj = Instantiate (mLevelObj) as GameObject;
					obj.transform.position = new Vector3 (temp + objwidth*k + objwidth/2f, yArray[j], 450f);
					obj.transform.parent = gameObject.transform;
					
					LevelObj l = (LevelObj)obj.GetComponent (typeof(LevelObj));
					// Numbers run 1-60 as i*15 + j*5 + k + 1; for example, page 1, row 2, column 3
					// is level 29.
					l.DisplayLevel(i*15 + j*5 + k+1);
				}
			}
		}
		
		GameObject Dat = GameObject.FindGameObjectWithTag("data");
		Dat.transform.Translate(ma.transform.position.x-Dat.transform.position.x,
		                        ma.transform.position.y-Dat.transform.position.y,
		                        ma.transform.position.z-Dat.transform.position.z);
		
		MD = (ManData)Dat.GetComponent (typeof(ManData));
		if(!MD.isPlaying("menu"))
			MD.PlaySource("menu",true,2);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(MD == null)
		{
			GameObject Dat = GameObject.FindGameObjectWithTag("data");
			if(Dat != null)
			MD = (ManData)Dat.GetComponent (typeof(ManData));
		}

		if(MD != null && !mFirstMove)
		{
			// If GetCurrentLevel returns an int, level/15 is its page, so level 20 gives curpos
			// -mwidth. A first-page level yields 0, so this check repeats each frame without
			// moving.
			float curpos = -MD.GetCurrentLevel()/15 * mwidth;
			if(curpos !=0)
			{
				transform.position = new Vector3(curpos,
				                                 transform.position.y,
				                                 transform.position.z);

				mFirstMove = true;
				mCenter = curpos;
				mCurPos = mCenter;

				LeftObj.active = true;

				if(MD.GetCurrentLevel()/15 == 3)
				{
					RightObj.active = false;
				}
			}
		}
		
		if(Input.touchCount > 0)
		{
			Touch t = Input.GetTouch(0);
			
			if(t.phase  == TouchPhase.Moved)
			{
				// A drag starts only once a frame moves at least 5 pixels horizontally; until then
				// the whole Update returns, skipping any slide that frame.
				if(!bMove)
				{
					if(Mathf.Abs(t.deltaPosition.x)<5)
					{
						return;
					}
				}

				bMove = true;
				// State 3 halts any slide. On the first page only leftward drags apply and on the
				// last only rightward ones, so neither end can be pulled past.
				state = 3;
				if(mCurPos == mStartPos)
				{
					if(t.deltaPosition.x<0)
					{
						transform.Translate(Input.GetTouch(0).deltaPosition.x, 0, 0);
					}
				}
				else if(mCurPos == mEndPos)
				{
					if(t.deltaPosition.x>0)
					{
						transform.Translate(Input.GetTouch(0).deltaPosition.x, 0, 0);
					}
				}
				else
				{
					transform.Translate(Input.GetTouch(0).deltaPosition.x, 0, 0);
				}

			}
			else if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
			
				if(!bMove)
				{
					return;
				}

				// Every committed drag lands one page over. A left drag of up to a page keeps
				// sliding left (state 2) to mCurPos - mwidth, and a longer one slides back right
				// (state 1) to that same page; right drags mirror this. For example, mCurPos 0
				// released at -300 with mwidth 960 gives state 2 to -960.
				if(transform.position.x < mCurPos)
				{
					if(transform.position.x >= mCurPos - mwidth)
					{
						state = 2;
						mDestPos = mCurPos - mwidth;
					
					}
					else if(transform.position.x < mCurPos - mwidth)
					{
						state = 1;
						mDestPos = mCurPos - mwidth;
					}
				}
				else if(transform.position.x > mCurPos)
				{
					if(transform.position.x <= mCurPos + mwidth)
					{
						state = 1;
						mDestPos = mCurPos + mwidth;
					}
					else if(transform.position.x > mCurPos + mwidth)
					{
						state = 2;
						mDestPos = mCurPos + mwidth;
					}
				}
				else
				{
					state = 0;
					bMove = false;
				}

			}
			
		}

		if(state ==1 )
		{
			transform.Translate(Shudu*Time.deltaTime, 0, 0);
			
			if(transform.position.x>=mDestPos)
			{
				transform.position = new Vector3(mDestPos,
				                                 transform.position.y,
				                                 transform.position.z);

				mCurPos = mDestPos;
				state = 0;

				ChangeArrow();
				bMove = false;

			}
		}
		else if(state == 2)
		{
			transform.Translate(-Shudu*Time.deltaTime, 0, 0);
			
			if(transform.position.x<=mDestPos)
			{
				transform.position = new Vector3(mDestPos,
				                                 transform.position.y,
				                                 transform.position.z);

				mCurPos = mDestPos;
				state = 0;

				ChangeArrow();
				bMove = false;

			}
		}

	}

	/// <summary>
	/// Compares exactly, so it relies on mCurPos holding the snapped mDestPos set on arrival.
	/// </summary>
	void ChangeArrow()
	{
		if (mCurPos == 0)
		{
			LeftObj.active = false;
			RightObj.active = true;
		}
		else if(mCurPos == 0 - 3*mwidth)
		{
			LeftObj.active = true;
			RightObj.active = false;
		}
		else
		{
			LeftObj.active = true;
			RightObj.active = true;
		}
	}

	/// <summary>
	/// Picks state 2 or 1 by direction; mCurPos changes only on arrival, and a target equal to the
	/// current x does nothing.
	/// </summary>
	public void MoveTo(float tempcenter)
	{
		if(transform.position.x != tempcenter)
		{
			if(transform.position.x > tempcenter)
			{	
				state = 2;
				mDestPos = tempcenter;
				
			}
			else
			{
				state = 1;
				mDestPos = tempcenter;
			}
		}
	}

	/// <summary>
	/// The LoadObj.active guard makes this run once. Deactivating this object stops its Update, so
	/// the menu no longer scrolls while the scene loads.
	/// </summary>
	public void ChangeToLoading(string scename)
	{
		if(!LoadObj.active)
		{
			LoadObj.active = true;
			LoObj.active = true;
			ParObj.active = true;
			GameObject result = GameObject.Find ("BackBut");
			if (result != null) {
				result.active = false;		
			}
			result = GameObject.Find ("LeftBut");
			if (result != null) {
				result.active = false;		
			}
			result = GameObject.Find ("RightBut");
			if (result != null) {
				result.active = false;		
			}

			Application.LoadLevelAsync(scename);
			transform.gameObject.active = false;
		}
	}

	void OnDestroy()
	{
		CallAdClose();
		AndroidJNI.DeleteGlobalRef(obj_Activity);
		AndroidJNI.DeleteGlobalRef(cls_OurAppNameActivityClass);
	}
}
