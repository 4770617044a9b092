/*
 * Runs a level timer as a shrinking bar with a fire particle marking its top. Update computes the
 * remaining fraction from Time.fixedTime, and once time runs out it explodes every Role tagged
 * "Player" a single time. GetStar turns the same fraction into a rating of 0 to 3 stars.
 */
using UnityEngine;

public class TimeObj : MonoBehaviour {
    /// <summary>
    /// Countdown length in seconds.
    /// </summary>
    public float mMaxtime = 180;
    /// <summary>
    /// Stays below 0 until the timeout fires, then holds that time, so the explosion runs only
    /// once.
    /// </summary>
    private float mStartExplode=-1;

    private float mMiny;
    private float mMaxy;

   private float mStartTime;

   private GameObject mParticle;

   private bool bStart;

	// Use this for initialization
	void Start () {
        mParticle = GameObject.Find("Timecount Fire");

        mStartTime = Time.fixedTime;
    }
	
	// Update is called once per frame
	void Update () {
        if (!bStart)
        {
            // Measured on the first Update, before SetPercent shrinks the sprite, so these keep
            // the bar's bottom edge and full height.
            mMiny = renderer.bounds.center.y - renderer.bounds.extents.y;
            mMaxy = renderer.bounds.extents.y * 2;
            bStart = true;
        }
        if ((Time.fixedTime-mStartTime) < mMaxtime)
        {
            // For example, 45 s into 180 gives per = 0.75.
            SetPercent(1- (Time.fixedTime - mStartTime) / mMaxtime);
        }
        else
        {
            if (mStartExplode<0)
            {
                mParticle.active = false;
                GameObject[] gos = GameObject.FindGameObjectsWithTag("Player");
                foreach (GameObject go in gos)
                {
                    Role role = (Role)go.GetComponent(typeof(Role));
                    role.explode();
                }
                mStartExplode = Time.fixedTime;
            }
		}
	}

    void SetPercent(float per)
    {
        // The fire sits at the top of the remaining bar. With mMiny 0 and height 10 at per 0.75,
        // the fire's y is 7.5, the bar's y is 3.75 and its y scale is 0.75.
        mParticle.transform.position = new Vector3(mParticle.transform.position.x, mMiny + mMaxy * per, mParticle.transform.position.z);

        transform.position = new Vector3(transform.position.x, mMiny +  mMaxy * per/2, transform.position.z);

        exSprite tex = (exSprite)this.GetComponent(typeof(exSprite));
        tex.scale = new Vector2(1,per);
    }

   public int GetStar()
    {
        float per =1- (Time.fixedTime - mStartTime) / mMaxtime;
        // With 180 s: under 36 s elapsed gives 3 stars, under 72 s gives 2, before timeout gives
        // 1, and after timeout gives 0.
        if (per>0.8f)
        {
            return 3;
        } 
        else if (per>0.6f)
        {
            return 2;
        }
        else if (per>0)
        {
            return 1;
        }
        else
        {
            return 0;
        }
	 }
}
