/*
 * One level-select button. DisplayLevel sets its zero-based level and draws two nums5 digits. In
 * Update, a horizontal drag cancels taps until the touch ends. A press on the button (layer 8)
 * enlarges it; a release on it starts the level if it is unlocked. The first time the "data"
 * object is found, an unlocked level gets the unlockname sprite and nums4 digits.
 */
using UnityEngine;

public class LevelObj : MonoBehaviour {
	
	/// <summary>
	/// The value stays -1 until DisplayLevel is called, and every use of LevelNum first checks that
	/// it is &gt;= 0.
	/// </summary>
	private int LevelNum = -1;
	private bool bchange = false;
	
	public string unlockname;
	
	public bool bMove = false;
	
	// Use this for initialization
	void Start () {		
	}
	
	private RaycastHit hitt = new RaycastHit();
	
	// Update is called once per frame
	void Update () {
		
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Moved)
			{
				// A drag of more than 5 pixels in a single frame marks it as a scroll.
				if(Mathf.Abs(touch.deltaPosition.x) > 5.0f)
					bMove = true;
			}
		}
		
		if(LevelNum >= 0 && !bMove) {
			if (Input.GetMouseButtonDown(0))
			{		
				Camera cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
				
				if(cam != null) {
					//make a ray
					Ray raya = cam.ScreenPointToRay(Input.mousePosition);
					//mouse pos
					Physics.Raycast(raya,out hitt, float.PositiveInfinity, 1 << 8);
						// Pressing on another object shrinks this button back if it was enlarged.
						if(null != hitt.transform && (hitt.transform.gameObject == this.gameObject))
						{
	                		if(transform.localScale.x < 1.1f)
	                			transform.localScale = new Vector3(1.1f, 1.1f, 1.0f);
						}
						else
						{
							if(transform.localScale.x > 1.0f)
	                			transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
						}
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{		
				Camera cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
				
				if(cam != null) {
					//make a ray
					Ray raya = cam.ScreenPointToRay(Input.mousePosition);
					//mouse pos
					Physics.Raycast(raya,out hitt, float.PositiveInfinity, 1 << 8);
						if(null != hitt.transform && (hitt.transform.gameObject == this.gameObject))
						{
							GameObject data = GameObject.FindGameObjectWithTag("data");
							if(data != null)
							{
								ManData Md = (ManData)data.GetComponent(typeof(ManData));
								if(Md.LD[LevelNum].State == 1)
								{
									GameObject mlevelObj = this.transform.parent.gameObject;
			                		ManLevel mlevel = (ManLevel)mlevelObj.GetComponent(typeof(ManLevel));
			                		// Zero-based level 0 loads the loading step for "sce1". The
			                		// chosen level is then made current in memory and in
			                		// PlayerPrefs, and the menu music stops.
			                		mlevel.ChangeToLoading("sce" + (LevelNum + 1));
									Md.SetCurrentLevel(LevelNum);
									Md.SaveCurrentLevel(LevelNum);
									Md.PlaySource("button");
									Md.StopPlay("menu");
								}							
							}	
						}	
						// A release anywhere returns the button to normal size.
						if(transform.localScale.x > 1.0f)
	                		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				}	
			}
		}
		
		if(Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase==TouchPhase.Ended) {
				// When the touch ends, the drag is cleared so the next tap counts again.
				bMove = false;
				if(transform.localScale.x > 1.0f)
	                transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
		}
		
		// bchange is set only once the data object exists. The check retries each frame until then
		// and never runs again, so a later unlock in the same scene does not change this sprite.
		if(!bchange && LevelNum >= 0 && LevelNum < 60) {
			GameObject data = GameObject.FindGameObjectWithTag("data");
			if(data != null) {
				ManData Md = (ManData)data.GetComponent(typeof(ManData));
				if(Md.LD[LevelNum].State == 1) {
					exSprite sp = (exSprite)GetComponent(typeof(exSprite));
					sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(unlockname), false);
					// D2 pads to two digits. Level 7 gives "07", which sets child Num1 to
					// "nums4_0" and Num2 to "nums4_7".
					string num = string.Format("{0:D2}", LevelNum + 1);
					for(int i = 0; i < num.Length; i ++) {
						GameObject numObj = transform.FindChild("Num" + (i + 1)).gameObject;
						exSprite numobjsp = (exSprite)numObj.GetComponent(typeof(exSprite));
						numobjsp.SetSprite(numobjsp.atlas, numobjsp.atlas.GetIndexByName("nums4_" + num.Substring(i , 1)), false);
					}
				}
				bchange = true;
			}
		}
	}
	
	public void DisplayLevel(int level)
	{
		// The level number passed in is one-based; level 1 becomes LevelNum 0.
		LevelNum = level-1;
		string num = string.Format("{0:D2}", LevelNum + 1);
			for(int i = 0; i < num.Length; i ++) {
				GameObject numObj = transform.FindChild("Num" + (i + 1)).gameObject;
				exSprite numobjsp = (exSprite)numObj.GetComponent(typeof(exSprite));
				numobjsp.SetSprite(numobjsp.atlas, numobjsp.atlas.GetIndexByName("nums5_" + num.Substring(i , 1)), false);
			}
	}
	
	/// <summary>
	/// Returns the stored Star value of this button's level, or 0 before DisplayLevel has been
	/// called.
	/// </summary>
	public int GetLevelNum()
	{
		if(LevelNum >= 0)
		{
			GameObject data = GameObject.FindGameObjectWithTag("data");
			ManData Md = (ManData)data.GetComponent(typeof(ManData));
			return Md.LD[LevelNum].Star;
		}
		return 0;
	}
}
