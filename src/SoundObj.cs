/*
 * Toggles game sound with a sprite whose look shows the setting: downName when sound is 0, upName
 * otherwise. Start reads the setting from ManData on the "data" object. If that object is missing,
 * it falls back to the PlayerPrefs key "DestroyData_Sound", defaulting to 1. A press over the
 * button, found by a layer 8 raycast, enlarges it and previews the opposite state. A release over
 * it flips sound between 0 and 1, sets the matching sprite, plays the "button" sound and writes
 * the new value to ManData. Presses and releases elsewhere restore normal size and the sprite for
 * the current setting.
 */
using UnityEngine;

public class SoundObj : MonoBehaviour {
    RaycastHit hitt = new RaycastHit();
    /// <summary>
    /// Current setting: 0 means off, and any other value counts as on until the first toggle writes
    /// 1.
    /// </summary>
    int sound;
    /// <summary>
    /// Cached ManData; it stays null when Start finds no "data" object and is looked up again on
    /// the next toggle.
    /// </summary>
    ManData MD;
    

    public string downName = System.String.Empty;
    public string upName = System.String.Empty;

    void Start()
    {
        GameObject data = GameObject.FindGameObjectWithTag("data");
        if (data != null)
        {
            MD = (ManData)data.GetComponent(typeof(ManData));
            sound = MD.sound;
        }
        else
        {
            // Without ManData, the saved preference decides; it is 1 when nothing has been stored.
            sound = PlayerPrefs.GetInt("DestroyData_Sound",1);
        }

        // Only the off state is set here; when sound is on, the sprite the object starts with is
        // kept.
        if (sound == 0)
        {
            exSprite tex = (exSprite)this.GetComponent(typeof(exSprite));
            tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(downName));
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Camera mCamera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
            if (mCamera != null)
            {
                Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
                Physics.Raycast(ray, out hitt, Mathf.Infinity, 1 << 8);

                if (null != hitt.transform && hitt.transform.gameObject == this.gameObject)
                {
                    exSprite tex = (exSprite)this.GetComponent(typeof(exSprite));
                    if (tex.scale.x < 1.1f)
                        tex.scale = new Vector2(1.1f, 1.1f);

                    // Previews the state a release would switch to; for example, upName is shown
                    // while sound is off.
                    if (sound == 0)
                        tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(upName));
                    else
                        tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(downName));
                }
                else
                {
                    exSprite tex = (exSprite)this.GetComponent(typeof(exSprite));
                    if (tex.scale.x > 1)
                        tex.scale = new Vector2(1, 1);

                    if (sound == 0)
                        tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(downName));
                    else
                        tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(upName));
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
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

                    // Toggle: 0 becomes 1 with upName, and any other value becomes 0 with
                    // downName. This replaces the up sprite set just above.
                    if (sound == 0)
                    {
                        sound = 1;
                        tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(upName));
                    }
                    else
                    {
                        sound = 0;
                        tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(downName));
                    }

                    // Retries the lookup, so a ManData that appeared after Start still receives
                    // the change.
                    if (MD == null)
                    {
                        GameObject data = GameObject.FindGameObjectWithTag("data");
                        if (data != null)
                        {
                            MD = (ManData)data.GetComponent(typeof(ManData));
                        }
                    }
                    if (MD != null)
                    {
                        MD.PlaySource("button", false);
                        // Updates ManData's in-memory value, then asks it to save, so both carry
                        // the new setting.
                        MD.sound = sound;
                        MD.SaveSound(sound);
                    }
                }
                else
                {
                    exSprite tex = (exSprite)this.GetComponent(typeof(exSprite));
                    if (tex.scale.x > 1)
                        tex.scale = new Vector2(1, 1);

                    // A release elsewhere restores the sprite for the unchanged setting, undoing
                    // the preview from the press.
                    if (sound == 0)
                        tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(downName));
                    else
                        tex.SetSprite(tex.atlas, tex.atlas.GetIndexByName(upName));
                }
            }
        }
    }
}
