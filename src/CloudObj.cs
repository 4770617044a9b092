/*
 * Moves two sprites right at mShudu units per second. When one's left edge passes half the view
 * width, it jumps to one sprite width left of the other, so the pair keeps covering the strip.
 */
using UnityEngine;

public class CloudObj : MonoBehaviour {
	
	public GameObject CloudObj1;
	public GameObject CloudObj2;
	private float mWidth;
	public float mShudu=20.0f;
	// Use this for initialization
	void Start () {
		Camera camera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		// Example: aspect 1.5 gives mWidth 720, so a sprite wraps once its left edge passes x 360.
		mWidth = 480*camera.aspect;
	}
	
	// Update is called once per frame
	void Update () {
		CloudObj1.transform.Translate(mShudu*Time.deltaTime,0,0);
		CloudObj2.transform.Translate(mShudu*Time.deltaTime,0,0);
		
		exSprite sp = (exSprite)CloudObj1.GetComponent(typeof( exSprite) );
		// CloudObj1's width is used for both sprites.
		float w = sp.boundingRect.width;
		
		
		if(CloudObj1.transform.position.x-w/2.0f>mWidth/2.0f){
			CloudObj1.transform.position = new Vector3(CloudObj2.transform.position.x-w,CloudObj1.transform.position.y,CloudObj1.transform.position.z);
		}
		if(CloudObj2.transform.position.x-w/2.0f>mWidth/2.0f){
			CloudObj2.transform.position = new Vector3(CloudObj1.transform.position.x-w,CloudObj2.transform.position.y,CloudObj2.transform.position.z);
		}
	}
}
