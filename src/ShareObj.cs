/*
 * Makes a sprite act as a share button. A press over it enlarges the sprite and switches it to
 * downName. A release over it returns the sprite to normal, runs the share call of CreateData on
 * the Main Camera object, and plays the "button" sound. Hits are found by raycasting the pointer
 * against layer 8 only, and a press or release that lands elsewhere resets the sprite. There is no
 * swipe filter, so every mouse press and release is handled.
 */
using UnityEngine;

public class ShareObj : MonoBehaviour {
    /// <summary>
    /// Reused for each raycast; only its transform is read, right after the cast.
    /// </summary>
    RaycastHit hitt = new RaycastHit();

    /// <summary>
    /// Sprite shown while held; an empty name keeps the current sprite.
    /// </summary>
    public string downName = System.String.Empty;
    /// <summary>
    /// Sprite restored on release or on a press elsewhere; an empty name skips the swap.
    /// </summary>
    public string upName = System.String.Empty;

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            
            Camera mCamera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
            if (mCamera != null)
            {
                
                Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
                // The mask 1 << 8 restricts hits to layer 8 colliders.
                Physics.Raycast(ray, out hitt, Mathf.Infinity, 1 << 8);

                if (null != hitt.transform && hitt.transform.gameObject == this.gameObject)
                {
                    exSprite tex = (exSprite)this.GetComponent(typeof(exSprite));
                    // Press feedback: scale rises to 1.1 unless it is already that large.
                    if (tex.scale.x < 1.1f)
                        tex.scale = new Vector2(1.1f, 1.1f);

                    if (downName.Length > 0)
                        tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(downName));
                }
                else
                {
                    exSprite tex = (exSprite)this.GetComponent(typeof(exSprite));

                    if (tex.scale.x > 1)
                        tex.scale = new Vector2(1, 1);

                    if (upName.Length > 0)
                    {
                        int ni = tex.atlas.GetIndexByName(upName);
                        // Skips SetSprite when the up sprite is already the current one.
                        if (ni!=tex.index)
                            tex.SetSprite(tex.atlas, ni);
                    }
                }
            }
                
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // The object is kept because CreateData is read from this same camera object below.
            GameObject cameraObj = GameObject.Find("Main Camera");
            Camera mCamera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
            if (mCamera != null)
            {
                Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
                Physics.Raycast(ray, out hitt, Mathf.Infinity, 1 << 8);

                if (null != hitt.transform && hitt.transform.gameObject == this.gameObject)
                {
                    exSprite tex = (exSprite)this.GetComponent(typeof(exSprite));
                    if (tex.scale.x > 1)
                        tex.scale = new Vector2(1, 1);

                    if (upName.Length > 0)
                    {
                        int ni = tex.atlas.GetIndexByName(upName);
                        if (ni != tex.index)
                            tex.SetSprite(tex.atlas, ni);
                    }


                    // Sharing runs only when the release also lands on this button, so pressing
                    // here and releasing elsewhere does nothing.
                    CreateData createData = (CreateData)cameraObj.GetComponent(typeof(CreateData));

                    createData.CallShareApp();

                    GameObject data = GameObject.FindGameObjectWithTag("data");
                    if (data != null)
                    {
                        ManData md = (ManData)data.GetComponent(typeof(ManData));
                        md.PlaySource("button", false);
                    }

                }
                else
                {
                    // A release off the button undoes the press feedback without sharing.
                    exSprite tex = (exSprite)this.GetComponent(typeof(exSprite));

                    if (tex.scale.x > 1)
                        tex.scale = new Vector2(1, 1);

                    if (upName.Length > 0)
                    {
                        int ni = tex.atlas.GetIndexByName(upName);
                        if (ni != tex.index)
                            tex.SetSprite(tex.atlas, ni);
                    }
                }
            }

        }
    }
}
