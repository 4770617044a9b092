/*
 * Connects the menu scene to the Android activity through JNI and fits the menu to the screen
 * width. Awake attaches the thread, keeps global references to the current activity and a named
 * activity class, and calls StartAd with 2. Each public Call method invokes a named void method on
 * that activity. OnDestroy calls EndAd and frees the references. Start ensures a data object
 * exists, moves it here and starts the menu music, and Update handles the back and Home keys.
 */
using UnityEngine;
using IntPtr = System.IntPtr;
public class CreateData : MonoBehaviour {
	
	
	/// <summary>
	/// These are global references. They are set in InitAndroidCall and deleted only in OnDestroy.
	/// </summary>
	IntPtr obj_Activity;
	IntPtr cls_OurAppNameActivityClass;
	
	public GameObject ObjData;

	// Use this for initialization
	void Awake(){
		AndroidJNI.AttachCurrentThread();
		InitAndroidCall();
		
		CallAdDisplay(2);
	}
	
	void InitAndroidCall(){
		
		IntPtr cls_UnityPlayer=AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		
		IntPtr fid_Activity=AndroidJNI.GetStaticFieldID(cls_UnityPlayer,"currentActivity","Landroid/app/Activity;");
		// NewGlobalRef keeps the activity usable after this call's local references are released.
		obj_Activity=AndroidJNI.NewGlobalRef(AndroidJNI.GetStaticObjectField(cls_UnityPlayer,fid_Activity));
		
		cls_OurAppNameActivityClass=AndroidJNI.NewGlobalRef(AndroidJNI.FindClass("com/mitanix/destroybomb/DestroyerBombActivity"));
	}
	
	void CallAdDisplay(int pos){
		IntPtr methodID_func=AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"StartAd","(I)V");
		// Each call method looks up its method by name and signature. It calls it only when the
		// activity is an instance of the stored class; otherwise nothing happens.
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass)){
			
			jvalue[] jval = new jvalue[1];
			// The position goes into the jvalue's int field to match the (I)V signature.
			jval[0].i =pos;
			
			AndroidJNI.CallVoidMethod(obj_Activity,methodID_func,jval);
		}
	}
	
	void CallAdClose(){
		IntPtr methodID_func=AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"EndAd","()V");
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass)){
			
			jvalue[] jval = new jvalue[1];
			
			AndroidJNI.CallVoidMethod(obj_Activity,methodID_func,jval);
		}
	}
	
	public void CallMoreActivity(){
		IntPtr methodID_func=AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"gaShowMoreGame","()V");
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass)){
			
			jvalue[] jval = new jvalue[1];
			
			AndroidJNI.CallVoidMethod(obj_Activity,methodID_func,jval);
		}
	}
	
	public void CallAdSplash(){
		IntPtr methodID_func=AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"adsplashActivty","()V");
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass)){
			
			jvalue[] jval = new jvalue[1];
			
			AndroidJNI.CallVoidMethod(obj_Activity,methodID_func,jval);
		}
	}
	
	public void CallGameAd(){
		IntPtr methodID_func=AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"StartGameAd","()V");
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass)){
			
			jvalue[] jval = new jvalue[1];
			
			AndroidJNI.CallVoidMethod(obj_Activity,methodID_func,jval);
		}
	}
	
	public void CallShareApp(){
		IntPtr methodID_func=AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"ShareApp","()V");
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass)){
			
			jvalue[] jval = new jvalue[1];
			
			AndroidJNI.CallVoidMethod(obj_Activity,methodID_func,jval);
		}
	}
	
	
	void Start () {
		
		GameObject obj = null;
		// A copy of ObjData is made only when nothing tagged "data" exists, so Start adds at most
		// one.
		if(GameObject.FindGameObjectsWithTag("data").Length<=0){
			obj = Object.Instantiate(ObjData) as GameObject;
		}
		
		float w = 480*camera.aspect;
		// Example: aspect 1.5 gives w 720 and dis -67. Play, more and the logo move 67 left, and
		// Share moves 67 right.
		float dis =(w-854)/2.0f;
		
		GameObject but_play = GameObject.Find("play");
		but_play.transform.Translate(dis,0,0);
		
		GameObject but_more = GameObject.Find("more");
		but_more.transform.Translate(dis,0,0);
		
		GameObject but_music = GameObject.Find("music");
		// Below aspect 1.51, music, sound and exit are instead placed at w/2 minus 30, which is x
		// 330 at aspect 1.5.
		if(camera.aspect<1.51f){
			but_music.transform.position = new Vector3((w/2.0f)-30,but_music.transform.position.y,but_music.transform.position.z);
		}else{
			but_music.transform.Translate(dis,0,0);
		}
		
		GameObject but_sound = GameObject.Find("sound");
		if(camera.aspect<1.51f){
			but_sound.transform.position = new Vector3((w/2.0f)-30,but_sound.transform.position.y,but_sound.transform.position.z);
		}else{
			but_sound.transform.Translate(dis,0,0);
		}
		
		GameObject but_exit = GameObject.Find("exit");
		if(camera.aspect<1.51f){
			but_exit.transform.position = new Vector3((w/2.0f)-30,but_exit.transform.position.y,but_exit.transform.position.z);
		}else{
			but_exit.transform.Translate(dis,0,0);
		}

		GameObject but_logo = GameObject.Find("Logo");
		but_logo.transform.Translate(dis,0,0);
		
		GameObject but_Share = GameObject.Find("Share");
		
		but_Share.transform.Translate(0-dis,0,0);
		
		if(obj==null){
			obj = GameObject.FindGameObjectWithTag("data");
		}
		
		// 检测背景音乐
		if(obj !=null){
			// Translating by the position difference places the data object exactly on this
			// object.
			obj.transform.Translate(transform.position.x-obj.transform.position.x,transform.position.y-obj.transform.position.y,transform.position.z-obj.transform.position.z);
			Md =(ManData)obj.GetComponent(typeof(ManData));
			if(Md.isPlaying("menu")==false){
				Md.PlaySource("menu",true,2);
			}
		}
		
	}
	
	ManData Md;
		// Update is called once per frame
	void Update () {
		// 监测需不需要返回键退出
		if(Application.platform == RuntimePlatform.Android){
			
			// On Android, Escape or Home destroys the data object first and then calls
			// adsplashActivty.
			if(Input.GetKeyDown (KeyCode.Escape) ||Input.GetKeyDown (KeyCode.Home)){
				
				GameObject obj = GameObject.FindGameObjectWithTag("data");
				if(obj !=null){
		
					Object.DestroyObject(obj);

				}
				
				CallAdSplash();
			}
		}
	}
	
	
	 void OnDestroy(){
		// EndAd is called while the references it needs still exist, and only then are they
		// deleted.
		CallAdClose();
		AndroidJNI.DeleteGlobalRef(obj_Activity);
		AndroidJNI.DeleteGlobalRef(cls_OurAppNameActivityClass);
	 }
}
