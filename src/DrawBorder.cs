/*
 * Draws a red 854 by 480 rectangle around this object at z 2 as editor gizmo lines.
 */
using UnityEngine;

public class DrawBorder : MonoBehaviour {
	

	private float mwidth;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	void OnDrawGizmos()
    {
        Gizmos.color = Color.red; //线段颜色设置为红色
		
		Vector3 pos1;
		Vector3 pos2;
		
		// The offsets 427 and 240 give the 854 by 480 size. The four lines trace the bottom,
		// right, top and left edges in turn.
		pos1 = new Vector3(transform.position.x-427,transform.position.y-240,2);
		pos2 = new Vector3(transform.position.x+427,transform.position.y-240,2);
		Gizmos.DrawLine (pos1,pos2);
		
		pos1 = new Vector3(transform.position.x+427,transform.position.y-240,2);
		pos2 = new Vector3(transform.position.x+427,transform.position.y+240,2);
		Gizmos.DrawLine (pos1,pos2);
		
		pos1 = new Vector3(transform.position.x+427,transform.position.y+240,2);
		pos2 = new Vector3(transform.position.x-427,transform.position.y+240,2);
		Gizmos.DrawLine (pos1,pos2);
		
		pos1 = new Vector3(transform.position.x-427,transform.position.y+240,2);
		pos2 = new Vector3(transform.position.x-427,transform.position.y-240,2);
		Gizmos.DrawLine (pos1,pos2);
	
    }
}
