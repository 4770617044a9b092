/*
 * Drives the level-end panel. It links to the current Android activity through JNI to show and
 * close ads, show a game promotion and open a rate dialog, and it reveals the earned stars one by
 * one. Awake attaches the thread, caches global references to the activity and a Java class, then
 * shows an ad at position 2. OnDestroy closes the ad and releases both references, and every JNI
 * call in between relies on those cached handles. Start reads the level score from the ManData on
 * the "data" object, sets the title, level digits and buttons, and hides the stars and rate
 * dialog. Update shows the first star, OverStar shows each later one, and a three-star score
 * spawns the reward chest.
 */
using System;
using UnityEngine;

public class OverObj : MonoBehaviour
{
	//*******************关于广告的方法***************
	IntPtr obj_Activity;
	//java调用的类，可用于反射调用java代码
	IntPtr cls_OurAppNameActivityClass;
	private void Awake ()
	{
		// A managed thread must be attached to the VM before it makes JNI calls, so this runs
		// before InitAndroidCall makes its first FindClass.
		AndroidJNI.AttachCurrentThread ();
		//画面调用
		InitAndroidCall();
		//广告调用
		CallAdDisplay(2);
	}

	// 初始化AndroidJavaClass对象  
	void InitAndroidCall()  
	{  
		IntPtr cls = AndroidJNI.FindClass ("com/unity3d/player/UnityPlayer");
		IntPtr fieldID = AndroidJNI.GetStaticFieldID (cls, "currentActivity", "Landroid/app/Activity;");
		// The activity comes from UnityPlayer's static currentActivity field. It is promoted to a
		// global reference so it can be kept across calls after this method returns, and OnDestroy
		// frees it.
		obj_Activity = AndroidJNI.NewGlobalRef (AndroidJNI.GetStaticObjectField (cls, fieldID));
		//与java交互的类
		cls_OurAppNameActivityClass = AndroidJNI.NewGlobalRef (AndroidJNI.FindClass ("com/mitanix/destroybomb/DestroyerBombActivity"));
	}	
	
	//调用海外的游戏
	public void CallGameAd()
	{
		// The method ID is looked up on every call. The IsInstanceOf check means nothing is called
		// when the activity is not an instance of the Java class cached in InitAndroidCall.
		IntPtr methodID_Temp = AndroidJNI.GetMethodID (cls_OurAppNameActivityClass, "StartGameAd", "()V");      
		if(AndroidJNI.IsInstanceOf (obj_Activity, cls_OurAppNameActivityClass))      
		{               
			// The Java method takes no arguments, so the one-slot array is passed unused.
			jvalue[] jva = new jvalue[1];                
			AndroidJNI.CallVoidMethod (obj_Activity, methodID_Temp, jva);        
		}      
	}
	
	//调用显示广告
	void CallAdDisplay(int pos)
	{
		IntPtr methodID_Temp = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartAd", "(I)V");
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
		{
			jvalue[] jva = new jvalue[1];
			// pos fills the int slot that the (I)V signature expects; Awake passes 2.
			jva[0].i = pos;
			AndroidJNI.CallVoidMethod(obj_Activity, methodID_Temp, jva);
		}
	}
	
	//关闭广告  
	void CallAdClose()  
	{
		IntPtr methodID_Temp = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "EndAd", "()V");      
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
		{             
			jvalue[] jva = new jvalue[1];                     
			AndroidJNI.CallVoidMethod(obj_Activity, methodID_Temp, jva);      
		}   
	}
	
	//显示评分对话框
	public bool ShowRateDlg()
	{
		bool bret = false ;
		// The Java method takes an int and returns a boolean. bret stays false when the instance
		// check fails, so callers see the same false for a skipped call as for a false result from
		// Java.
		IntPtr methodID_Temp = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartRateDlg", "(I)Z");      
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
		{             
			jvalue[] jva = new jvalue[1];
			jva[0].i = 10000;
			bret = AndroidJNI.CallBooleanMethod(obj_Activity, methodID_Temp, jva);      
		}
		return bret;
	}
	//*******************结束广告***************
	
	
	//星星粒子
	GameObject mStarPar = null;
	/// <summary>
	/// Filled in Start. Star[i] is shown only when the score is greater than i.
	/// </summary>
	GameObject[] Star = new GameObject[3];
	
	//宝箱
	public GameObject mReward = null;
	
	//状态 0	等一秒星星出现
	int State = -1;
	void Start () 
	{
		mStarPar = GameObject.Find("Reward Each Star");
		//设置数据
		GameObject data = GameObject.FindGameObjectWithTag("data");
		Camera c_Camera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		// Moves the data object onto the main camera's position by translating it by the
		// difference on each axis.
		data.transform.Translate(c_Camera.transform.position.x - data.transform.position.x , 
		                         c_Camera.transform.position.y - data.transform.position.y ,
		                         c_Camera.transform.position.z - data.transform.position.z
		);
	    if (data != null) 
	    {
	      	// MD is used by almost every other method here. The current level's CurrentScore in
	      	// MD.LD decides the sounds, the title and how many stars appear.
	      	MD = (ManData) data.GetComponent(typeof (ManData));
	    }
		//设置界面上显示的关卡数
		DisplayLevelNum();
		
		//显示标题
		DisplayResult();
		//初始化星星
		Star[0] = GameObject.Find("Star1");
		Star[1] = GameObject.Find("Star2");
		Star[2] = GameObject.Find("Star3");
		// All stars start hidden; Update and OverStar switch them on in order.
		Star[0].active = false;
		Star[1].active = false;
		Star[2].active = false;
		
		// A score of zero or less counts as a failed level and plays the fail sound; any positive
		// score plays the win sound.
		if(MD.LD[MD.GetCurrentLevel()].CurrentScore <= 0)
		{
			MD.PlaySource("LevelFail" , false , 1);
		}
		else
		{
			MD.PlaySource("LevelWin" , false , 1);
		}
		//评级对话框
		RateDialog = GameObject.Find("Rate");
		RateNo = GameObject.Find("No");
		RateYes = GameObject.Find("Yes");
		
		// The rate dialog starts hidden; the parameterless DisplayRate shows it.
		DisplayRate(false);
		
		//调用海外游戏推荐
		CallGameAd();
	}
	
	/// <summary>
	/// Switches the dialog and both of its buttons together, so they always share one visibility.
	/// </summary>
	void DisplayRate(bool bDisplay)
	{
		RateDialog.active = bDisplay;
		RateNo.active = bDisplay;
		RateYes.active = bDisplay;
	}
	
	void PlayStar(Vector3 pos)
	{
		// Keeps the emitter's own z, so only its x and y follow the star.
		mStarPar.transform.position = new Vector3(pos.x , pos.y , mStarPar.transform.position.z);
		ParticleEmitter emitter = (ParticleEmitter)mStarPar.GetComponent(typeof(ParticleEmitter));
		emitter.Emit();
	}
	
	//一个星星出来结束
	public void OverStar()
	{
		// State counts revealed stars starting from -1. Example with a score of 2: Update shows
		// Star[0] at State 0, the next call here shows Star[1] at State 1, and the call after that
		// reaches State 2 and ends the sequence without a chest.
		State ++;
		if(State < MD.LD[MD.GetCurrentLevel()].CurrentScore)
		{
			Star[State].active = true;
			exSpriteAnimation anim  = (exSpriteAnimation) Star[State].GetComponent(typeof (exSpriteAnimation));
			anim.PlayDefault();
			//播放音效
			MD.PlaySource("star" , false , 1);
			//播放粒子
			PlayStar(Star[State].transform.position);
		}
		else //星星出完了，如果得到三个星星就显示大礼包
			if(MD.LD[MD.GetCurrentLevel()].CurrentScore == 3)
			{
				//展示宝箱
				GameObject obj1 = Instantiate(mReward) as GameObject;
				// Moves the chest halves to the screen edges using a width of 480 times the camera
				// aspect. At 16:9, wid is about 853.3, so the halves go to x = -426.7 and +426.7.
				Camera c_Camera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
				float wid = 480 * c_Camera.aspect;
				GameObject left = obj1.transform.FindChild("Reward Left").gameObject;
				left.transform.position = new Vector3(-wid / 2 , 
				                                      left.transform.position.y , 
				                                      left.transform.position.z);
				GameObject right = obj1.transform.FindChild("Reward Right").gameObject;
				right.transform.position = new Vector3(wid / 2 , 
				                                      right.transform.position.y , 
				                                      right.transform.position.z);
				MD.PlaySource("ShotWin" , false , 1);
			}
	}
		
	/// <summary>
	/// True while the rate dialog is showing, and Update does nothing then.
	/// </summary>
	public bool bRate = false;
	void Update ()
	{
		
		if(!bRate)
		{
			// Only the first pass gets here. It moves State from -1 to 0 and shows Star[0] if the
			// score is positive; later stars are left to OverStar.
			if(State < 0)
			{
				State ++;
				if(State < MD.LD[MD.GetCurrentLevel()].CurrentScore)
				{
					Star[State].active = true;
					exSpriteAnimation anim  = (exSpriteAnimation) Star[State].GetComponent(typeof (exSpriteAnimation));
					anim.PlayDefault();
					//播放音效
					MD.PlaySource("star" , false , 1);
					//播放粒子
					PlayStar(Star[State].transform.position);
				}
			}
		}
	}
	
	GameObject RateDialog = null;
	GameObject RateNo = null;
	GameObject RateYes = null;
	//结束评分
	public void DisRate()
	{
		bRate = false;
		GameObject obj = GameObject.Find ("Bg");
		// Shifts Bg by +600 on z, undoing the -600 applied in DisplayRate. The two calls must
		// alternate for Bg to return to where it started.
		obj.transform.Translate(0, 0, 600);
		DisplayRate(false);
		print ("Go to Dis Rate" + Time.deltaTime);
	}
	
	//显示评分
	public void DisplayRate()
	{
		bRate = true;
		GameObject obj = GameObject.Find ("Bg");
		// Shifts Bg by -600 on z while the dialog is shown; DisRate reverses this.
		obj.transform.Translate(0, 0, -600);
		DisplayRate(true);
	}
	

	//根据关卡是否过关 选择按钮的位置
	void DisplayResult()
	{
		//判断关卡是否过关
		if(MD.LD[MD.GetCurrentLevel()].CurrentScore <= 0 || (MD.GetCurrentLevel() == MD.MaxLevel - 1))
		{
			// This branch runs only for a failed level or the last level (MaxLevel - 1). Any other
			// passed level keeps the default title and buttons.
			GameObject obj = GameObject.Find("Result");
			exSprite spr = (exSprite) obj.GetComponent(typeof (exSprite));
			//不过关就设置为 过关失败
			if(MD.LD[MD.GetCurrentLevel()].CurrentScore <= 0)
			{
				spr.SetSprite(spr.atlas , 
				              spr.atlas.GetIndexByName("lcf_txt_levelfailed") , 
				              false);
			}
			
			//检查下一个关卡是否解锁
			bool bLock = false;
			// Next counts as locked when there is no further level, or when the next level's State
			// is 0.
			if(MD.GetCurrentLevel() + 1 < MD.MaxLevel)
			{
				if(MD.LD[MD.GetCurrentLevel() + 1].State == 0)
				{
					bLock = true;
				}
			}
			else
			{
				bLock = true;
			}
			//如果没有解锁就不显示Next按钮
			if(bLock)
			{
				// With Next hidden, Replay and Menu move to x = 90 and x = -90 to fill the row.
				GameObject next = GameObject.Find("MenuNext");
				if(next != null)
				{
					next.active = false;
				}
				GameObject replay = GameObject.Find("MenuReplay");
				replay.transform.position = new Vector3(90 , 
				                                        replay.transform.position.y , 
				                                        replay.transform.position.z);
				
				GameObject menuBut = GameObject.Find("MenuBut");
				menuBut.transform.position = new Vector3(-90 , 
				                                        menuBut.transform.position.y , 
				                                        menuBut.transform.position.z);
			}				
		}		
	}
	
	ManData MD = null;
	
	void DisplayLevelNum()
	{
		//显示关卡数字
		string level = "" + (MD.GetCurrentLevel() + 1);
		// The number shown is the zero-based level plus one. One digit sets Num1 and destroys
		// Num2. Two digits set Num1 and Num2 from the D2 string: index 11 gives "12", so Num1 gets
		// nums6_1 and Num2 gets nums6_2. Three or more digits change nothing.
		if(level.Length == 1)
		{
			GameObject num1 = GameObject.Find("Num1");
			exSprite spr1 = (exSprite) num1.GetComponent(typeof (exSprite));
			spr1.SetSprite(spr1.atlas , 
			               spr1.atlas.GetIndexByName("nums6_"+level) , 
			               false);
			GameObject num2 = GameObject.Find("Num2");
			if(num2 != null)
			{
				DestroyObject(num2);
			}
		}
		else if(level.Length == 2)
		{
			string format = string.Format ("{0:D2}" ,(MD.GetCurrentLevel() + 1));
			for(int i=0; i<format.Length; i++)
			{
				GameObject num  = GameObject.Find("Num" + (i + 1));
				exSprite spr  = (exSprite) num.GetComponent(typeof (exSprite));
				spr.SetSprite(spr.atlas , 
				              spr.atlas.GetIndexByName("nums6_"+format.Substring(i,1)) , 
				              false);
			}
		}
	}
	
	void OnDestroy()
	{
		// Closes the ad first, because CallAdClose uses both references. Neither reference can be
		// used once it has been deleted.
		CallAdClose ();
		AndroidJNI.DeleteGlobalRef (obj_Activity);
		AndroidJNI.DeleteGlobalRef (cls_OurAppNameActivityClass);
	}
}
