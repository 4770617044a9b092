/*
 * Runs one play of a level and decides how it ends. Awake caches global JNI references to Unity's
 * current Android activity and a game-specific activity class, then calls that class's StartAd
 * with 1; OnDestroy calls EndAd and releases both references. Start lines up the scene, moves the
 * "data" object onto this one, starts the "scene" music and spawns RabbitObj. Each frame, Update
 * checks two end conditions and hands the result to GameOver. GameOver acts only once: it stores
 * the score, unlocks levels and loads the named scene.
 */
using UnityEngine;

public class GameCheck : MonoBehaviour {
	/// <summary>
	/// These global references are created in InitAndroidCall and deleted in OnDestroy, so they
	/// stay valid across frames for the component's whole life.
	/// </summary>
	private System.IntPtr obj_Activity = System.IntPtr.Zero;
	private System.IntPtr cls_OurAppNameActivityClass = System.IntPtr.Zero;
	// Use this for initialization
	void Awake () {
		// The JNI calls that follow need the calling thread attached to the Java VM.
		AndroidJNI.AttachCurrentThread();
		InitAndroidCall();
		CallAdDisplay(1);
	}
	
	void InitAndroidCall(){
		System.IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		System.IntPtr fid_Activity = AndroidJNI.GetStaticFieldID(cls_UnityPlayer, 
													"currentActivity","Landroid/app/Activity;");
		// A local reference from GetStaticObjectField is only valid for the current native frame,
		// so it is promoted to a global reference before being kept in the field.
		obj_Activity = AndroidJNI.NewGlobalRef(AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fid_Activity));
		
		// Find 'OurAppNameActivity' class.
		cls_OurAppNameActivityClass = AndroidJNI.NewGlobalRef(AndroidJNI.FindClass("com/mitanix/destroybomb/DestroyerBombActivity"));
	}
	
	void CallAdDisplay(int pos){
		// The signature "(I)V" means one int argument and no return value. The IsInstanceOf check
		// skips the call when the running activity is not of the looked-up class.
		System.IntPtr methodID = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartAd", "(I)V");
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass)){
			// Call method on the instance
			jvalue[] parameter = new jvalue[1];
			parameter[0].i=pos;
			AndroidJNI.CallVoidMethod(obj_Activity, methodID, parameter);
		}
	}
	
	
	void CallAdClose(){
		// The signature "()V" means the method takes no arguments.
		System.IntPtr methodID = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "EndAd", "()V");
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass)){
			// Call method on the instance
			jvalue[] parameter = new jvalue[1];
			AndroidJNI.CallVoidMethod(obj_Activity, methodID, parameter);
		}
	}
	// Use this for initialization
	void Start () {
		GameObject bg = GameObject.Find("Bg");
		bg.transform.position = new Vector3(bg.transform.position.x, 70.0f, bg.transform.position.z);
		
		GameObject menu = GameObject.Find("Menu");
		menu.transform.position = new Vector3(menu.transform.position.x, 70.0f, 450.0f);
		// The background, the menu and this object all get y = 70; the menu also gets z = 450.
		transform.position = new Vector3(transform.position.x, 70.0f, transform.position.z);
		GameObject data = GameObject.FindGameObjectWithTag("data");
		
		// Translates the data object by the offset from its position to this object's position.
		data.transform.Translate(transform.position.x - data.transform.position.x, 
			transform.position.y - data.transform.position.y, 
			transform.position.z - data.transform.position.z);
		
		Md = (ManData)data.GetComponent(typeof(ManData));
		
		// This sets the starting point for Update's one-second idle check until SetLastClickTime
		// moves it.
		mLastClickTime = Time.fixedTime;
		
		// With 480 taken as the view height, this gives the view width. mMenux is half the gap to
		// 854. For a 16:9 aspect, width is about 853.3 and mMenux is about -0.33. For 4:3, width
		// is 640 and mMenux is -107.
		float width = 480.0F * camera.aspect;
		mMenux = (width - 854) / 2;
		if(Md != null)
		{
			// Type 2 makes PlaySource check the music setting instead of the sound setting; true
			// makes it loop.
			Md.PlaySource("scene", true, 2);
		}		
		Instantiate(RabbitObj);
	}
	// Update is called once per frame
	void Update () {
		// mMenuObj starts null, so the menu is found and shifted on the first frame that finds it.
		// It is never shifted again afterwards.
		if(mMenuObj == null) {
			mMenuObj = GameObject.Find("Menu");
			if(mMenuObj != null)
				MoveObj(mMenux, mMenuObj);			
		}
		
		if(mCC == null)
			mCC = (CountClick)GameObject.Find("ClickCount").GetComponent(typeof(CountClick));
		
		if(mCC != null && mCC.mClickCount <= 0)
		{
			// Ending on idle needs no clicks left and more than one second since the last recorded
			// click.
			if(Time.fixedTime - mLastClickTime > 1.0f)
			{
				GameObject[] gos = GameObject.FindGameObjectsWithTag ("Player");
				
				bool bMoving = false;
				
				for (int i = 0; i < gos.Length; i ++){
	            	// A body counts as moving if its x or y velocity or its z angular velocity
	            	// exceeds 0.1 in magnitude. One moving body is enough, so the loop stops
	            	// early.
	            	if (Mathf.Abs(gos[i].rigidbody.velocity.x) > 0.1
						|| Mathf.Abs(gos[i].rigidbody.velocity.y) > 0.1
						|| Mathf.Abs(gos[i].rigidbody.angularVelocity.z) > 0.1)
					{
						bMoving = true;
						break;
					}
	        	}
				
				// The winning end is blocked once PlayerDown has been called.
				if(!bMoving && !bPlayerDown)
				{
					GameOver(true, 0, "Over");
				}
			}
		}
		
		if(bPlayerDown)
		{
			bool bProduce = false;
			
			// After PlayerDown, any bomb-tagged object without children ends the level through the
			// losing path, with reason 1.
			foreach(GameObject bomb in GameObject.FindGameObjectsWithTag("bomb")){
				if(bomb.transform.childCount == 0)
				{
					bProduce = true;
					break;
				}
			}
			
			if(bProduce)
			{
				GameOver(false, 1, "Over");
			}
			
		}
	}
	
	private CountClick mCC = null;
	private float mLastClickTime;
	
	private float mMenux;
	
	private GameObject mMenuObj = null;
	
	private bool bPlayerDown = false;
	
	private bool bOver = false;
	
	private ManData Md;
	
	public GameObject RabbitObj;
	
	private GameObject DownObj;
	
	/// <summary>
	/// Nothing in this class clears the flag, so once it is set, Update checks the bombs on every
	/// later frame.
	/// </summary>
	public void PlayerDown()
	{
		if(!bPlayerDown)
			bPlayerDown = true;
	}
	
	/// <summary>
	/// Restarts the one-second idle window that Update measures.
	/// </summary>
	public void SetLastClickTime()
	{
		mLastClickTime = Time.fixedTime;
	}
	
	/// <summary>
	/// First it counts the unlocked levels that have no stars. Then, from the current level onward,
	/// it unlocks locked levels and saves each one until that count reaches Md.UnlockCount. For
	/// example, with UnlockCount 3 and two starless unlocked levels, exactly one more level is
	/// unlocked.
	/// </summary>
	public void UnlockLevel(ManData Md, int iCurrentLevel)
	{
		int UnlockCount = 0;
		for(int i = 0; i < Md.MaxLevel; i ++) {
			if(Md.LD[i].Star == 0 && Md.LD[i].State == 1) {
				UnlockCount ++;
			}
		}
		
		for(int j = iCurrentLevel; j < Md.MaxLevel; j ++) {
			if(UnlockCount < Md.UnlockCount) {
				if(Md.LD[j].State == 0) {
					Md.LD[j].State = 1;
					UnlockCount ++;
					Md.SaveData(j);
				}
			} else
				break;
		}
	}
	
	/// <summary>
	/// Both paths in Update can call this on every frame, so bOver lets only the first call act.
	/// The reason value is only printed.
	/// </summary>
	public void GameOver(bool bResult, int reason, string levelname)
	{
		if(!bOver)
		{
			bOver = true;
			print("Game is Over:" + bResult + ",Reason=" + reason);
			GameObject data = GameObject.FindGameObjectWithTag("data");
			
			ManData Md = (ManData)data.GetComponent(typeof(ManData));
			
			if(bResult) {
				int iCurrentLevel = Md.GetCurrentLevel();
				GameObject filler = GameObject.Find("filler");
				TimeObj time = (TimeObj)filler.GetComponent(typeof(TimeObj));
				// This play's stars go to CurrentScore for the result screen: the timer's count for a
				// win, 0 for a loss. Star keeps the best count earned, and that level is saved before
				// the scene loads.
				Md.LD[iCurrentLevel].CurrentScore = time.GetStar();
				Md.LD[iCurrentLevel].Star = Mathf.Max(Md.LD[iCurrentLevel].Star, Md.LD[iCurrentLevel].CurrentScore);
				Md.SaveData(iCurrentLevel);
				UnlockLevel(Md, iCurrentLevel);
			} else {
				// On a loss, Star and State stay as they were.
				int iCurrentLevel = Md.GetCurrentLevel();
				Md.LD[iCurrentLevel].CurrentScore = 0;
				// SaveData does not write CurrentScore. The value reaches the next scene only in
				// memory, on the ManData object that survives scene loads.
				Md.SaveData(iCurrentLevel);
			}
			// Both callers in Update pass "Over".
			Application.LoadLevel (levelname);
		}
	}
	
	/// <summary>
	/// Children with a positive world x move +movex along their own x axis, and the others move
	/// -movex. With a positive movex this pushes the two sides apart; with a negative one it pulls
	/// them together.
	/// </summary>
	private void MoveObj(float movex, GameObject parentobj) {
		if(parentobj.transform.childCount > 0) {
			int iObjChild = parentobj.transform.childCount;
			for(int i = 0 ; i < iObjChild; i ++)
			{
				Transform objChild = parentobj.transform.GetChild(i);
				if(objChild.position.x > 0.0f) {
					objChild.Translate(movex, 0, 0);
				}
				else {
					objChild.Translate(-movex, 0, 0);
				}
			}
		}
	}
	
	/// <summary>
	/// Md is the field set in Start. Here the scene music stops, the ad closes and the JNI global
	/// references are released.
	/// </summary>
	void OnDestroy()
	{
		Md.StopPlay("scene");
		CallAdClose();
		AndroidJNI.DeleteGlobalRef(obj_Activity);
		AndroidJNI.DeleteGlobalRef(cls_OurAppNameActivityClass);
	}
}
