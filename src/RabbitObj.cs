/*
 * Moves a rabbit sprite along the bottom of the screen, switching between random run and eat
 * animations. Start places it at one screen edge facing inward. SetRabbitState records the state,
 * its start time and a random duration, then plays the matching clip. Update moves the rabbit only
 * in a running state, only once no object tagged "bomb" lacks a parent, and turns it at the edges.
 * The four clip-end methods replay the clip until its duration has passed, then pick a new random
 * state.
 */
using System;
using UnityEngine;

public class RabbitObj : MonoBehaviour
{	
	int mShudu = 60 ;
	int mType = 0;
	int mNextType = 0;
	float mStartTime = 0.0f;
	float mLongTime = 0.0f;
	int mActionType = 0;//1代表走动，0不走动
	float mwidth = 0;
	ManData MD = null;
	
	// Use this for initialization
	void Start () 
	{
		//设置数据
		GameObject data = GameObject.FindGameObjectWithTag("data");
	    MD = (ManData) data.GetComponent(typeof (ManData));
		
		//随机选择兔子状态0左1右
		mType = UnityEngine.Random.Range(0 , 2);
		//设置位置
		Camera c_Camera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		// Half the view width, 480 times the aspect over 2. At 4:3 this is 320, so the edge
		// positions are x = ±301.
		mwidth = 480 * c_Camera.aspect / 2;
		// mType 0 starts at the right edge in state 0 (rabbitLeft); 1 starts at the left edge in
		// state 1 (rabbitRight).
		if(mType == 0) //右侧
		{
			transform.position = new Vector3(mwidth - 19 , -130 , 250); //位置
			SetRabbitState(0);
		}
		else
		{
			transform.position = new Vector3(19 - mwidth , -130 , 250); //位置
			SetRabbitState(1);
		}
	}
	
	//设置为下一个状态
	void SetRabbitState(int mState)
	{
		mNextType = mState;
		exSpriteAnimation anim  = (exSpriteAnimation) GetComponent(typeof (exSpriteAnimation));
		// States 0 and 1 run for 3 to 6 seconds and set mActionType to 1 so Update moves the
		// sprite. States 2 and 3 eat in place for 1 to 3 seconds. Any other value only prints,
		// keeping the old timing and clip.
		switch(mNextType)
		{
		//获取开始时间 ， 动画持续时间
		//更换动画
		case 0://向左跑动
			mStartTime = Time.fixedTime ;
			mLongTime = 3 + UnityEngine.Random.Range(0f , 3f);
			mActionType = 1;
			anim.Stop();
			anim.Play("rabbitLeft");
			break;
		case 1://向右跑动
			mStartTime = Time.fixedTime ;
			mLongTime = 3 + UnityEngine.Random.Range(0f , 3f);
			mActionType = 1;
			anim.Stop();
			anim.Play("rabbitRight");
			break;
		case 2://向左啃东西
			mStartTime = Time.fixedTime ;
			mLongTime = 1 + UnityEngine.Random.Range(0f , 2f);
			mActionType = 0;
			anim.Stop();
			anim.Play("eatLeft");
			break;
		case 3://向右啃东西
			mStartTime = Time.fixedTime ;
			mLongTime = 1 + UnityEngine.Random.Range(0f , 2f);
			mActionType = 0;
			anim.Stop();
			anim.Play("eatRight");
			break;
		default :
			print ("State is OVer Range " + Time.deltaTime);
			break;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(mActionType == 1)
		{
			//如果没有爆炸就继续走，如果爆炸了就退出
			bool bbomb = false ;
			// Movement waits while any object tagged bomb has a null parent. It starts once every
			// such object has a parent, or none exist.
			GameObject[] obj = GameObject.FindGameObjectsWithTag("bomb");
			foreach(GameObject obj1 in obj)
			{
				if(obj1.transform.parent == null)  //没有爆炸过
				{
					bbomb = true;
					break;
				}
			}
			if(bbomb)
			{
				//没有爆炸
			}
			else
			{
				
				if(mNextType == 0)
				{
					//向左
					exSpriteAnimation exspr  = (exSpriteAnimation) GetComponent(typeof (exSpriteAnimation));
					// The sprite moves only while the animation frame index is below 9, so it
					// advances during part of each run cycle.
					if(exspr.GetCurFrameIndex() < 9)
					{
						//左移
						transform.Translate(-mShudu * Time.deltaTime , 0 , 0);
						// Crossing the left bound switches to running right, which also restarts
						// the state timer.
						if(transform.position.x < 19 - mwidth)
						{
							SetRabbitState(1);
						}
					}		
				}
				else if(mNextType == 1)
				{
					//向右
					exSpriteAnimation exspr  = (exSpriteAnimation) GetComponent(typeof (exSpriteAnimation));
					if(exspr.GetCurFrameIndex() < 9)
					{
						//右移
						transform.Translate(mShudu * Time.deltaTime , 0 , 0);
						if(transform.position.x > mwidth - 19)
						{
							SetRabbitState(0);
						}
					}
				}
			}
		}
	}
	
	//左侧动画结束事件
	void LeftOver()
	{
		exSpriteAnimation anim  = (exSpriteAnimation) GetComponent(typeof (exSpriteAnimation));
		// Time.fixedTime is the same clock SetRabbitState stores in mStartTime. The integer
		// Range(0, 4) returns 0 to 3, so any of the four states can follow, regardless of
		// position.
		if((Time.fixedTime - mStartTime) < mLongTime)
		{
			//继续播放状态
			anim.Stop();
			anim.Play("rabbitLeft");
		}
		else
		{
			//随机选择新的状态
			SetRabbitState(UnityEngine.Random.Range(0 , 4));	
		}
	}
	void RightOver()
	{
		exSpriteAnimation anim  = (exSpriteAnimation) GetComponent(typeof (exSpriteAnimation));
		if((Time.fixedTime - mStartTime) < mLongTime)
		{
			//继续播放状态
			anim.Stop();
			anim.Play("rabbitRight");
		}
		else
		{
			//随机选择新的状态
			SetRabbitState(UnityEngine.Random.Range(0 , 4));	
		}
	}
	void EatLeftOver()
	{
		exSpriteAnimation anim  = (exSpriteAnimation) GetComponent(typeof (exSpriteAnimation));
		if((Time.fixedTime - mStartTime) < mLongTime)
		{
			//继续播放状态
			anim.Stop();
			anim.Play("eatLeft");
		}
		else
		{
			//随机选择新的状态
			SetRabbitState(UnityEngine.Random.Range(0 , 4));	
		}
	}
	void EatRightOver()
	{
		exSpriteAnimation anim  = (exSpriteAnimation) GetComponent(typeof (exSpriteAnimation));
		if((Time.fixedTime - mStartTime) < mLongTime)
		{
			//继续播放状态
			anim.Stop();
			anim.Play("eatRight");
		}
		else
		{
			//随机选择新的状态
			SetRabbitState(UnityEngine.Random.Range(0 , 4));	
		}
	}
}
