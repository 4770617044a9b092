/*
 * Shows a star-count sprite for a level. Start asks the parent's LevelObj for a number, and
 * DisplayStar swaps the exSprite to the atlas name for 0 to 3 stars.
 */
using UnityEngine;

public class StarObj : MonoBehaviour {
    public string zeroname;
    public string onename;
    public string twoname;
    public string threename;
    
    void Start () {

        //Parent
        GameObject parent = this.transform.parent.gameObject;
        if (parent != null)
        {
            LevelObj li = (LevelObj)parent.GetComponent(typeof(LevelObj));

            // The value from GetLevelNum is used directly as the star count.
            DisplayStar(li.GetLevelNum());
         }
	 }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Maps 1, 2 and 3 to their own names. 0 and any other value, such as -1 or 4, fall back to
    /// zeroname.
    /// </summary>
    public void DisplayStar(int count)
    {
        exSprite tex = (exSprite)this.GetComponent(typeof(exSprite));

        if (count == 1)
        {
            tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(onename));
        }
        else if (count == 2)
        {
            tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(twoname));
        }
        else if (count == 3)
        {
            tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(threename));
        }
        else if (count == 0)
        {
            tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(zeroname));
        }
        else
        {
            tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(zeroname));
        }

    }
}
