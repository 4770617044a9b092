/*
 * Turns a sprite into a page-scroll button that reacts to mouse clicks but ignores swipes. Each
 * frame, Update first flags a sideways touch drag, then raycasts the pointer against layer 8 on
 * press and on release. While pressed, the exSprite is enlarged and swapped; otherwise it is
 * restored. A release over the button moves the ManLevel object by one screen width in the mtype
 * direction and plays the "button" sound through the ManData object tagged "data". The bMove flag
 * lasts across frames: from the first drag it blocks all click handling until the first touch
 * ends.
 */
using UnityEngine;

public class SelButton : MonoBehaviour {
    RaycastHit hitt = new RaycastHit();
    /// <summary>
    /// Screen width in world units, set in Start as 480 times the camera aspect; for example, 480 ×
    /// 1.5 = 720.
    /// </summary>
    float mWidth;
    bool bMove = false;
    /// <summary>
    /// Multiplier on mWidth for each scroll step: 1 moves forward one width, and a negative value
    /// moves the other way.
    /// </summary>
    public int mtype = 1;
    /// <summary>
    /// Sprite shown while the button is held; an empty name keeps the current sprite.
    /// </summary>
    public string downName = System.String.Empty;
    /// <summary>
    /// Sprite put back on release or when a press lands elsewhere; an empty name skips the swap.
    /// </summary>
    public string upName = System.String.Empty;

    void Start()
    {
        Camera cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
        mWidth = 480 * cam.aspect;
    }
    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Touch touch = Input.GetTouch(0);
                // Only the first touch is checked. A sideways move of more than 5 pixels in one
                // frame counts as a swipe, and the flag stays set until that touch ends below.
                if (Mathf.Abs(touch.deltaPosition.x) > 5.0f)
                {
                    bMove = true;
                }
            }
        }

        if (!bMove && Input.GetMouseButtonDown(0))
        {
            Camera mCamera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
            if (mCamera != null)
            {
                Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
                // The mask 1 << 8 limits hits to layer 8 colliders. The null check on
                // hitt.transform below covers a miss.
                Physics.Raycast(ray, out hitt, Mathf.Infinity, 1 << 8);


                if (null != hitt.transform && hitt.transform.gameObject == this.gameObject)
                {
                    exSprite tex = (exSprite)this.GetComponent(typeof(exSprite));

                    // Grows the sprite to 1.1 as press feedback; the check avoids resetting a
                    // scale that is already enlarged.
                    if (tex.scale.x < 1.1f)
                        tex.scale = new Vector2(1.1f, 1.1f);

                    if (downName.Length > 0)
                        tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(downName));
                }
                else
                {
                    // A press anywhere else resets this button, clearing a highlight left from an
                    // earlier press.
                    exSprite tex = (exSprite)this.GetComponent(typeof(exSprite));
                    if (tex.scale.x > 1)
                        tex.scale = new Vector2(1, 1);

                    if (upName.Length > 0)
                    {
                        int ni = tex.atlas.GetIndexByName(upName);
                        // Comparing with tex.index skips SetSprite when the up sprite is already
                        // showing.
                        if (ni != tex.index)
                            tex.SetSprite(tex.atlas, ni);
                    }
                }
            }
        }
        else if (!bMove && Input.GetMouseButtonUp(0))
        {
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
                    GameObject p = GameObject.Find("ManLevel");
                    if (p != null)
                    {
                        ManLevel ml = (ManLevel)p.GetComponent(typeof(ManLevel));
                        if (ml != null)
                        {
                            // Scrolls relative to the level's current position; for example,
                            // mCurPos 0 with mWidth 720 and mtype -1 targets -720.
                            ml.MoveTo(ml.mCurPos + mWidth * mtype);
                        }
                    }
                    GameObject data = GameObject.FindGameObjectWithTag("data");
                    if (data != null)
                    {
                        ManData md = (ManData)data.GetComponent(typeof(ManData));
                        md.PlaySource("button", false);
                    }
                }
                else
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
                }
            }
        }

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                // This reset runs after the mouse checks, so a release in the same frame the
                // swipe's touch ends is still ignored.
                bMove = false;

                exSprite tex = (exSprite)this.GetComponent(typeof(exSprite));

                // Lifting the touch restores normal size and the up sprite, even when the touch
                // was a swipe.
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
