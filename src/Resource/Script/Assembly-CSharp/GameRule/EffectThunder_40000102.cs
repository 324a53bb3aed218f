/*
 * Animates a pooled lightning sprite. After StartEffect, its width grows to the target in about a
 * quarter second. For the last 0.35 s of the effect time it shrinks toward zero width and a height
 * of about 10, and then it despawns itself.
 */
using UnityEngine;
namespace Game_40000102
{
	public class EffectThunder_40000102 : MonoBehaviour
	{
		float ExitTime,ReduceWidthRate,ReduceHeightRate;
		float BeginReduceTime,AddWidthRate;
		int OldHeight;
		bool HasReduce,IsFinish,BeginMove;
		UISprite MyUISprite;
		int TargetWitdh;
		void Awake()
		{
			MyUISprite=GetComponent<UISprite>();
			// Caches the prefab height so each reuse can restore it after a previous shrink.
			OldHeight=MyUISprite.height;
		}
		void Update()
		{
			if(BeginMove==false) return;
			if(IsFinish==false)
			{
				if(MyUISprite.width<TargetWitdh)
				{
					MyUISprite.width+=(int)(AddWidthRate*Time.deltaTime);
				}
				else
				{
					IsFinish=true;
					MyUISprite.width=TargetWitdh;
				}
			}
			if(ExitTime>0)
			{
				ExitTime-=Time.deltaTime;
				if(HasReduce==false&&ExitTime<=BeginReduceTime)
				{
					HasReduce=true;
					// The rates are chosen so that the width reaches 0 and the height reaches 10
					// over the remaining 0.35 s.
					ReduceWidthRate=MyUISprite.width/BeginReduceTime;
					ReduceHeightRate=(MyUISprite.height-10)/BeginReduceTime;
				}
				if(ExitTime<=0)
				{
					BeginMove=false;
					GamePoolManager_40000102.Instance.ThunderSpawnPool.Despawn(transform);
					return;
				}
			}
			if(HasReduce==true)
			{
				MyUISprite.width-=(int)(Time.deltaTime*ReduceWidthRate);
				MyUISprite.height-=(int)(Time.deltaTime*ReduceHeightRate);
			}
		}
		public void StartEffect(int widthDistance,float effectTime)
		{
			// Growth rate is the target divided by 0.25 s. For a target of 400 that is 1600 pixels
			// per second, about 26 per frame at 60 fps, cast down to int each frame. With an
			// effectTime of zero or less the countdown branch never runs, so the sprite is not
			// despawned here.
			MyUISprite.width=1;
			MyUISprite.height=OldHeight;
			ExitTime=effectTime;
			BeginReduceTime=0.35f;
			HasReduce=false;
			TargetWitdh=widthDistance;
			IsFinish=false;
			BeginMove=true;
			AddWidthRate=TargetWitdh/0.25f;
		}
	}
}
