using UnityEngine;

public class MouseMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Arrow keys nudge by 30 units, for testing without touch.
		if (Input.GetKeyUp(KeyCode.LeftArrow))
		{
			transform.Translate(-30f, 0, 0);
		}
		
		if(Input.GetKeyUp(KeyCode.RightArrow))
		{
			transform.Translate(30f, 0, 0);
		}


		// Only the first touch is followed; dragging moves the object by the finger's x change.
		if(Input.touchCount > 0)
		{
			Touch t = Input.GetTouch(0);

			if(t.phase  == TouchPhase.Moved)
			{
				transform.Translate(Input.GetTouch(0).deltaPosition.x, 0, 0);
			}
			
		}

	}
}
