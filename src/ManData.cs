/*
 * Holds the progress of MaxLevel levels plus the music, sound and rating settings, loads them from
 * PlayerPrefs in Awake and keeps its object across scene loads. SaveData writes one level's keys,
 * and OnDestroy writes everything. It also plays sounds: PlaySource clones a named prefab from
 * AudioList under this object. Update then destroys finished clones, and StopPlay and isPlaying
 * find clones by clip name.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManData : MonoBehaviour {
	
	/// <summary>
	/// The array is indexed by zero-based level and sized from MaxLevel in InitData. The loops here
	/// assume MaxLevel keeps that value after Awake.
	/// </summary>
	public LevlelData[] LD;
    public int RateCount = 0;                       //评价界面打开次数，计数。
    public int bRate =0;                            //是否已经评价。
	private int mCurrentLevel;      
	/// <summary>
	/// Used as the number of levels unlocked on a new game, and as the target count of starless
	/// unlocked levels in GameCheck.UnlockLevel.
	/// </summary>
	public int UnlockCount = 3; 
	public int MaxLevel = 60; 
	
	public int music = 1;
	public int sound = 1;
	
	// Use this for initialization
	void Awake () {
		
		InitData();
		DontDestroyOnLoad(this);
	}
	
	public int GetCurrentLevel()
	{
		return mCurrentLevel;
	}
	
	public void SetCurrentLevel(int LevelNum)
	{
		// An out-of-range value is ignored and the previous level is kept.
		if(LevelNum >= 0 && LevelNum < MaxLevel)
			mCurrentLevel = LevelNum;
	}
	
	// Update is called once per frame
	void Update () {
		// It scans from the last child, destroys the first one that is not playing, and stops. At
		// most one finished sound is removed per frame.
		int number = gameObject.transform.GetChildCount();
		for(int i = number - 1; i >= 0; i --) {
			GameObject go = gameObject.transform.GetChild(i).gameObject;
			AudioSource ass = (AudioSource)go.GetComponent(typeof(AudioSource));
			if(!ass.isPlaying)
			{
				DestroyObject(go);
				break;
			}
		}
	}
	
	void OnDestroy()
	{
		SavaAllData();
	}

    [System.Serializable]
    public class AudioData
    {
        [SerializeField]
        public string AudioName;
        [SerializeField]
        public GameObject go;
    }
    public List<AudioData> AudioList = new List<AudioData>();    

    /// <summary>
    /// Here State 1 means unlocked and 0 means locked. CurrentScore is never written to
    /// PlayerPrefs.
    /// </summary>
    public class LevlelData
    {
        public int State;
        public int BestScore;
        public int CurrentScore;
        public int Star;
        public int Index;
    }

    void InitData()
    {
        LD = new LevlelData[MaxLevel];
        if(PlayerPrefs.HasKey("DestroyMapData"))            //判断是否有保存的地图数据，如果有就加载保存过的数据。
        {
            for (int i = 0; i < MaxLevel; i++ )
            {
                LD[i] = new LevlelData();
                LD[i].Star = PlayerPrefs.GetInt("DestroyData_LD_" + i.ToString() + "_Star");
                LD[i].BestScore = PlayerPrefs.GetInt("DestroypData_LD_" + i.ToString() + "_BestScore");
                LD[i].State = PlayerPrefs.GetInt("DestroyData_LD_" + i.ToString() + "_State");
                LD[i].Index = PlayerPrefs.GetInt("DestroyData_LD_" + i.ToString() + "_Index");
            }
            // GetInt without a default returns 0 for a missing key; music and sound default to 1.
            mCurrentLevel = PlayerPrefs.GetInt("DestroyData_CurrentLevel");
            music = PlayerPrefs.GetInt("DestroyData_Music", 1);
            sound = PlayerPrefs.GetInt("DestroyData_Sound", 1);
            RateCount = PlayerPrefs.GetInt("DestroyData_RateCount", 0);
            bRate = PlayerPrefs.GetInt("DestroyData_bRate", 0);
        }
        else                                                //否则，重开始游戏的话，就用默认的地图数据。
        {
            for (int i = 0; i < MaxLevel; i++)
            {
                LD[i] = new LevlelData();
                LD[i].Star = 0;
                LD[i].BestScore = 0;
                LD[i].CurrentScore = 0;
                if(i < UnlockCount)
                    LD[i].State = 1;
                else
                    LD[i].State = 0;
                LD[i].Index = i;
            }
            mCurrentLevel = 0 ;
            // The first run saves the defaults and the marker key, so the next launch takes the
            // loading branch.
            SavaAllData();
        }
    }

    /// <summary>
    /// IndexTemp must lie in 0..MaxLevel-1. CurrentScore is not saved.
    /// </summary>
    public void SaveData(int IndexTemp)
    {
        PlayerPrefs.SetInt("DestroyData_LD_" + IndexTemp + "_Star", LD[IndexTemp].Star);
        PlayerPrefs.SetInt("DestroypData_LD_" + IndexTemp + "_BestScore", LD[IndexTemp].BestScore);
        PlayerPrefs.SetInt("DestroyData_LD_" + IndexTemp + "_State", LD[IndexTemp].State);
        PlayerPrefs.SetInt("DestroyData_LD_" + IndexTemp + "_Index", LD[IndexTemp].Index);
    }
    public void SaveCurrentLevel(int cur)
    {
        PlayerPrefs.SetInt("DestroyData_CurrentLevel", cur);
    }
    public void SaveMusic(int tmusic)
    {
        PlayerPrefs.SetInt("DestroyData_Music", tmusic);
    }
    public void SaveSound(int tsound)
    {
        PlayerPrefs.SetInt("DestroyData_Sound", tsound);
    }
    public void SaveRate()
    {
        PlayerPrefs.SetInt("DestroyData_RateCount", RateCount);
        PlayerPrefs.SetInt("DestroyData_bRate", bRate);
    }
    public void SavaAllData()
    {
        PlayerPrefs.SetInt("DestroyMapData", 1);
        for (int i = 0; i < MaxLevel; i++)
        {
            SaveData(i);
        }
        PlayerPrefs.SetInt("DestroyData_Music", music);
        PlayerPrefs.SetInt("DestroyData_Sound", sound);
        SaveRate();

        SaveCurrentLevel(mCurrentLevel);
    }

    public GameObject FindObByName(string name)
    {
        // Returns the first entry whose name matches.
        foreach (AudioData fo in AudioList)
        {
            if (fo.AudioName == name)
            {
                return fo.go;
            }
        }

        return null;
    }
    
    public void PlaySource(string audioname, bool loop = false, int type = 1)
    {
		bool bPlay = false;
		// Type 1 depends on the sound setting and any other type on music. For example,
		// PlaySource("scene", true, 2) plays only when music is 1.
		if(type == 1)
		{
			if(sound == 1)
				bPlay = true;
		}
		else
		{
			if(music == 1)
				bPlay = true;
		}
		
		if(bPlay)
		{
			GameObject source = FindObByName(audioname);
			
			GameObject sourceinstance = Instantiate(source) as GameObject;
			AudioSource sAudioSource = (AudioSource)sourceinstance.GetComponent(typeof(AudioSource));
			sAudioSource.loop = loop;
			sAudioSource.Play();
			GameObject mCamera = GameObject.Find("Main Camera");
			
			if(mCamera != null)
			{
				sourceinstance.transform.position = new Vector3(mCamera.transform.position.x,
					mCamera.transform.position.y,
					mCamera.transform.position.z);
			}
			
			
			// Parenting the clone here is what lets Update, isPlaying and StopPlay find it.
			sourceinstance.transform.parent = gameObject.transform;
		}
    }
	
	public bool isPlaying(string audioname)
	{
		int number = gameObject.transform.GetChildCount();
		for(int i = number - 1; i >= 0; i --) {
			GameObject go = gameObject.transform.GetChild(i).gameObject;
			AudioSource ass = (AudioSource)go.GetComponent(typeof(AudioSource));
			// Returns the playing state of the last child whose clip name matches.
			if(ass.clip.name == audioname)
			{
				return ass.isPlaying;
			}
		}
		
		return false;
	}
	
	public void StopPlay(string audioname)
	{
		int number = gameObject.transform.GetChildCount();
		for(int i = number - 1; i >= 0; i --) {
			GameObject go = gameObject.transform.GetChild(i).gameObject;
			AudioSource ass = (AudioSource)go.GetComponent(typeof(AudioSource));
			// Every matching child that is playing is stopped; Update then removes them one per
			// frame.
			if(ass.isPlaying && ass.clip.name == audioname)
			{
				ass.Stop();
			}
		}
	}   
}
