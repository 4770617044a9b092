/*
 * Runs one bomb character: idle, blink and look clips, a shake clip while it moves vertically, and
 * an explosion. It explodes when it touches a LandCollider or when explode is called. mState
 * tracks the current clip, from 1 (idle) to 6 (exploding), and Update chooses shaking or a random
 * idle clip from it. Both explosion triggers first call GameCheck.PlayerDown on the main camera.
 * When the explode clip ends, ExplodeOver emits debris, pushes nearby rigidbodies and destroys the
 * object. The clip-end methods pick the next clip through RandPlay.
 */
using System;
using UnityEngine;

public class Role : MonoBehaviour
{
    // The force will be applied.
    public float power = 10.0F;  
    
    // The maximum distance that affects the objects.
    public float radius = 5.0F;
	//动画状态
	//1 无任何操作
	//2 眨眼
	//3 向左看
	//4 向右看
	//5 震动
	//6 爆炸
	public int mState;
	//动画开始时间
	public float mAnimalTime;
	//随机时间
	public float mRandTime;
	
	ManData MD = null;
	
	//播放爆炸动画
	public void playexplode()
	{
		GameCheck gck = (GameCheck) GameObject.Find("Main Camera").GetComponent(typeof (GameCheck));
		gck.PlayerDown();
		exSpriteAnimation anim = (exSpriteAnimation) GetComponent(typeof (exSpriteAnimation));
		anim.Stop();
		mState = 6;
		anim.Play("explode");
	}
	
	//系统动画
	void Start () 
	{
		mState = 1;
		mAnimalTime = Time.fixedTime;
		// The integer Range(1, 3) gives 1 or 2, so the first idle period lasts 3 or 4 seconds
		// before a random clip plays.
		mRandTime = 2 + UnityEngine.Random.Range(1 , 3);

		//设置数据
		GameObject data = GameObject.FindGameObjectWithTag("data");
	    MD = (ManData) data.GetComponent(typeof (ManData));
	}
	
	//动画播放完了就播放一个随机的动画
	void RandPlay()
	{
		exSpriteAnimation anim = (exSpriteAnimation) GetComponent(typeof (exSpriteAnimation));
		// Range(1, 5) gives 1 to 4. Only 4 returns to idle and restarts the idle timer, so after
		// each clip there is a one-in-four chance of a new 3 or 4 second wait.
		int RandV = UnityEngine.Random.Range(1 , 5);
		if(RandV == 1)
		{
			anim.Stop();
			mState = 2;
			anim.Play("blink");
		}
		else if(RandV == 2)
		{
			anim.Stop();
			mState = 3;
			anim.Play("lookLeft");
		}
		else if(RandV == 3)
		{
			anim.Stop();
			mState = 4;
			anim.Play("lookRight");
		}
		else if(RandV == 4)
		{
			anim.Stop();
			mState = 1;
			anim.PlayDefault();
			mAnimalTime = Time.fixedTime;
			mRandTime = 2 + UnityEngine.Random.Range(1 , 3);
		}
	}
	
	void BlinkOver()
	{
		RandPlay();
	}
		
	void ExplodeOver()
	{
		//爆炸产生炸弹碎片
		BombExplode();
		// Applies an explosion force to all nearby rigidbodies
	    Vector3 explosionPosition = transform.position;
	    // Every collider within radius that has a rigidbody gets an explosion force of power, with
	    // 3 as the upward modifier. With the defaults that is 10 within 5 units.
	    Collider[] colliders = Physics.OverlapSphere(explosionPosition, radius);
	    foreach (Collider hit in colliders)
	    {
	        if (hit.rigidbody)
	            hit.rigidbody.AddExplosionForce(power, explosionPosition, radius, 3.0F);
	    }
		
		//删除自已
		DestroyObject(gameObject);
	}
	
	void LeftOver()
	{
		RandPlay();
	}
	
	
	void RightOver()
	{
		RandPlay();	
	}
	
	//震动动画播放完毕
	void ShockOver()
	{
		// Only upward speed above 0.2 loops the shake clip here; otherwise a random clip follows.
		if(rigidbody.velocity.y > 0.2f)
		{
			exSpriteAnimation anim = (exSpriteAnimation) GetComponent(typeof (exSpriteAnimation));
			anim.Stop();
			anim.Play("shock");
		}
		else
		{
			RandPlay();	
		}
	}
	// Update is called once per frame
	void Update () 
	{
		//如果震动的话，就执行震动动画
		if(Mathf.Abs(rigidbody.velocity.y) > 0.2f && mState != 6)
		{
			// Vertical speed above 0.2 in either direction starts the shake clip, unless the bomb
			// is exploding (6) or already shaking. This branch takes priority over the idle timer.
			exSpriteAnimation anim = (exSpriteAnimation) GetComponent(typeof (exSpriteAnimation));
			if((mState != 5) && (!anim.IsPlaying("shock")))
			{
				anim.Stop();
				mState = 5;
				anim.Play("shock");
			}
		}
		else
			//如果当前没有动画，而且超过系统随机动画时间，则执行随机动画
			if(mState == 1 && Time.fixedTime - mAnimalTime > mRandTime)
			{
				exSpriteAnimation anim = (exSpriteAnimation) GetComponent(typeof (exSpriteAnimation));
				// Range(1, 4) gives 1 to 3, so once the idle time has passed, the result is always
				// blink, look left or look right.
				int RandV = UnityEngine.Random.Range(1 , 4);
				if(RandV == 1)
				{
					anim.Stop();
					mState = 2;
					anim.Play("blink");
				}
				else if(RandV == 2)
				{
					anim.Stop();
					mState = 3;
					anim.Play("lookLeft");
				}
				else if(RandV == 3)
				{
					anim.Stop();
					mState = 4;
					anim.Play("lookRight");
				}
			}
	}
	
	//发生接上就触发消息
	void OnCollisionEnter(Collision obj)
	{
		//boom master是底部方块， 播放爆炸动画
		if(obj.gameObject.name.IndexOf("LandCollider") >=0 && mState != 6)
		{
			// Only a collision with an object whose name contains LandCollider counts. The mState
			// check keeps an exploding bomb from calling PlayerDown a second time.
			GameCheck gck = (GameCheck) GameObject.Find("Main Camera").GetComponent(typeof (GameCheck));
			gck.PlayerDown();
			//播放爆炸动画
			exSpriteAnimation anim = (exSpriteAnimation) GetComponent(typeof (exSpriteAnimation));
			anim.Stop();
			mState = 6;
			anim.Play("explode");
		}
	}
	
	//生成碎片
	void BombExplode()
	{
		//生成小块
		GameObject explodeObj = transform.FindChild("Bomb Explode").gameObject;
		//忽略父类父类的扩展
		explodeObj.transform.parent = null;
		
		// The Bomb Explode child is detached first, so it is not destroyed along with this bomb in
		// ExplodeOver. Each of its four particle children then emits once.
		ParticleEmitter emitter = (ParticleEmitter)explodeObj.transform.FindChild("Bomb dust").gameObject.GetComponent(typeof(ParticleEmitter));
		emitter.Emit();
		emitter = (ParticleEmitter)explodeObj.transform.FindChild("Bomb explode").gameObject.GetComponent(typeof(ParticleEmitter));
		emitter.Emit();
		emitter = (ParticleEmitter)explodeObj.transform.FindChild("Bomb explode spark").gameObject.GetComponent(typeof(ParticleEmitter));
		emitter.Emit();
		emitter = (ParticleEmitter)explodeObj.transform.FindChild("Bomb piece").gameObject.GetComponent(typeof(ParticleEmitter));
		emitter.Emit();
		
		//播放声音
		MD.PlaySource("bomb" , false , 1);
	}
	
	/// <summary>
	/// True while the bomb moves faster than 0.01 on x or y, false when it is at rest.
	/// </summary>
	public bool isMoving()
	{
		if(Mathf.Abs(rigidbody.velocity.x) > 0.01 || Mathf.Abs(rigidbody.velocity.y) > 0.01)
		{
			return true;
		}		
		return false ;
	}
	
	public void explode()
	{
		playexplode();	
	}
}
