/*
 * Plays a pooled lightning strip. StartEffect resets the sprite to width 1 and its original
 * height. Update then widens it toward the target over about 0.25 s and shrinks width and height
 * during the last 0.35 s of the effect time. When the time runs out, the strip is despawned to
 * ThunderSpawnPool.
 */
using UnityEngine;


namespace Game_40000106
{
    public class EffectThunder_40000106 : MonoBehaviour
    {

        private float ExitTime;
        private float ReduceWidthRate;
        private float ReduceHeightRate;
        private float BeginReduceTime;
        private float AddWidthRate;
        private int OldHeight;
        private bool HasReduce;
        private bool IsFinish;
        private bool BeginMove;
        private UISprite MyUISprite;
        private int TargetWitdh;

        void Awake()
        {
            MyUISprite = GetComponent<UISprite>();
            // The original height is kept so that each reuse from the pool starts at full height.
            OldHeight = MyUISprite.height;
        }

        void Update()
        {
            if (!BeginMove)
            {
                return;
            }
            if (!IsFinish)
            {
                if (MyUISprite.width < TargetWitdh)
                {
                    // Growth is cut to whole pixels per frame. A target of 200 gives 800 px/s, so
                    // 12 px in a 0.016 s frame.
                    MyUISprite.width += (int)(AddWidthRate * Time.deltaTime);
                }
                else
                {
                    IsFinish = true;
                    MyUISprite.width = TargetWitdh;
                }
            }
            if (ExitTime > 0)
            {
                ExitTime -= Time.deltaTime;
                if (!HasReduce && ExitTime <= BeginReduceTime)
                {
                    HasReduce = true;
                    // Both rates are taken from the current size, so over the remaining 0.35 s the
                    // width falls by about all of it and the height toward 10.
                    ReduceWidthRate = MyUISprite.width/BeginReduceTime;
                    ReduceHeightRate = (MyUISprite.height-10) / BeginReduceTime;
                }
                if (ExitTime <= 0)
                {
                    BeginMove = false;
                    // BeginMove is cleared first, so the despawned object stays idle until
                    // StartEffect runs again.
                    GamePoolManager_40000106.Instance.ThunderSpawnPool.Despawn(transform);
                    return; 
                }
            
            }
            if (HasReduce)
            {
                MyUISprite.width -= (int)(Time.deltaTime * ReduceWidthRate);
                MyUISprite.height -= (int)(Time.deltaTime * ReduceHeightRate);
        }
        }

        public void StartEffect(int widthDistance,float effectTime)
        {
            MyUISprite.width = 1;
            MyUISprite.height = OldHeight;
            ExitTime =effectTime;
            BeginReduceTime = 0.35f;
            HasReduce = false;
            TargetWitdh = widthDistance;
            IsFinish = false;
            BeginMove = true;
            AddWidthRate = TargetWitdh /0.25f;
        }

    }
}
