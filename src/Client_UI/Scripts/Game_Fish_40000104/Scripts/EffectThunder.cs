/*
 * Animates a pooled beam over effectTime. Width grows from 1 to the target over the first 0.25 s,
 * width and height shrink over the last 0.35 s, and then the object returns itself to the thunder
 * pool. StartEffect resets all state for reuse.
 */
using UnityEngine;

namespace Game_40000104
{
    /// <summary>
    /// 闪电和光柱：从炸弹鱼伸长到被杀的鱼，最后一段时间收窄，然后回收
    /// </summary>
    public class EffectThunder : MonoBehaviour
    {
        private const float GrowTime = 0.25f;       //伸长的时间
        private const float ReduceTime = 0.35f;     //收窄的时间
        private UISprite MyUISprite;
        private int OldHeight;
        private int TargetWidth;
        private float ExitTime;
        private float PlayTime;
        private bool IsPlaying;

        void Awake()
        {
            MyUISprite = GetComponent<UISprite>();
            // Read once, so each reuse restores the original height.
            OldHeight = MyUISprite.height;
        }

        public void StartEffect(int widthDistance, float effectTime)
        {
            TargetWidth = widthDistance;
            ExitTime = effectTime;
            PlayTime = 0;
            MyUISprite.width = 1;
            MyUISprite.height = OldHeight;
            IsPlaying = true;
        }

        void Update()
        {
            if (!IsPlaying)
            {
                return;
            }
            PlayTime += Time.deltaTime;
            if (PlayTime >= ExitTime)
            {
                IsPlaying = false;
                GamePoolManager_40000104.Instance.ThunderSpawnPool.Despawn(transform);
                return;
            }
            // Stays at 1 until the last 0.35 s; with an effectTime of 1, at 0.825 s it is 0.5.
            float reduce = Mathf.Min((ExitTime - PlayTime) / ReduceTime, 1f);
            MyUISprite.width = Mathf.Max(1, (int)(TargetWidth * Mathf.Min(PlayTime / GrowTime, 1f) * reduce));
            // Height shrinks towards 10 rather than towards 0.
            MyUISprite.height = 10 + (int)((OldHeight - 10) * reduce);
        }
    }
}
