/*
 * Controls one icon's light. ResLoad finds the IconLight child and its sprite, and must run before
 * the other methods. PlayIconBlink starts a chain of Invoke calls to Blink that flips the alpha
 * every time seconds.
 */
using UnityEngine;

namespace Game_12200100
{
    /// <summary>
    /// 跑道上一个车标的灯：亮、闪烁、熄灭
    /// </summary>
    public class BlinkCarIcon : MonoBehaviour
    {
        public UISprite Light;
        public GameObject IconLight;

        private int count;
        private float time;

        public void ResLoad()
        {
            IconLight = transform.FindChild("IconLight").gameObject;
            Light = IconLight.GetComponent<UISprite>();
        }

        /// <summary>
        /// 灯亮起并闪烁 count 次(-1 一直闪)，每 time 秒明暗交替；闪完保持亮着
        /// </summary>
        public void PlayIconBlink(int count, float time)
        {
            this.count = count;
            this.time = time;
            IconLight.SetActive(true);
            Light.alpha = 1;
            // Cancelling first keeps only one Blink chain running when the icon is restarted.
            CancelInvoke("Blink");
            Invoke("Blink", time);
        }

        public void StopIconBlink()
        {
            CancelInvoke("Blink");
            IconLight.SetActive(false);
        }

        private void Blink()
        {
            // count is the number of flips left. With 0 the first call just ends lit; with 6 the
            // light flips six times and ends at alpha 1; -1 never ends.
            if (count != -1 && --count < 0)
            {
                Light.alpha = 1;
                return;
            }
            Light.alpha = Light.alpha > 0 ? 0 : 1;
            Invoke("Blink", time);
        }
    }
}
