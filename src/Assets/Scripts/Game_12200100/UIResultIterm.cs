/*
 * Shows one history entry: from a ResultIterm it picks the Z/H/X sprite, a car sprite built from
 * brand and color, and an optional special-prize sprite, then resets its local position.
 */
using UnityEngine;

namespace Game_12200100
{
    public class UIResultIterm : MonoBehaviour
    {
        //车类型
        public UISprite Sprite_CarType = null;
        //z-x-h
        public UISprite Sprite_ZXH = null;
        //彩金背景
        public UISprite Sprite_Specail = null;

        public bool IsSpecail = false;


        string[] strColor = new string[] { "Red", "Green", "Yellow" };
        string[] strCarType = new string[] { "Benz", "BMW", "Audi", "Volkswagen" };
        string[] strZXH = new string[] { "Z", "H", "X" };
        string[] strSpeicalPrize = new string[] { "Coin", "Plane", "Gold2", "Boom" };//金币双,飞机，金币大，炸弹

        public void Init(ResultIterm iterm)
        {
            // byZXHType must be 0 to 2 to index the three letters.
            Sprite_ZXH.spriteName = "UI_Game_History_" + strZXH[iterm.byZXHType];
            Sprite_ZXH.gameObject.SetActive(true);
            // The result index carries both parts, the brand from blocks of three and the color
            // from index % 3; e.g. 7 gives Audi and Green, so UI_BT_History_Audi_Green.
            Sprite_CarType.spriteName = "UI_BT_History_" + GetCarType(iterm.byResultIndex) + "_" + GetColorType(iterm.byResultIndex);
            // Values 0 to 3 show the matching special sprite and set IsSpecail; any other value
            // hides it and clears the flag.
            if (iterm.bySpecailIndex < 4 && iterm.bySpecailIndex >= 0)
            {
                Sprite_Specail.gameObject.SetActive(true);
                Sprite_Specail.spriteName = "UI_BT_JS_" + strSpeicalPrize[iterm.bySpecailIndex];
                IsSpecail = true;
            }
            else
            {
                Sprite_Specail.gameObject.SetActive(false);
                IsSpecail = false;
            }
            //传入的一定是右边的
            transform.localPosition = Vector3.zero;

        }

        /// <summary>
        /// Returns the special-prize name for 0 to 3, and empty for larger indices.
        /// </summary>
        private string GetSpecailType(byte Index)
        {
            if (Index >= 4)
            {
                return string.Empty;
            }
            return strSpeicalPrize[Index];
        }
        /// <summary>
        /// Each block of three indices is one brand; indices outside 0 to 11 give an empty name.
        /// </summary>
        private string GetCarType(int index)
        {
            if (index >= 0 && index < 3)
            {
                return strCarType[0];
            }
            else if (index >= 3 && index < 6)
            {
                return strCarType[1];
            }
            else if (index >= 6 && index < 9)
            {
                return strCarType[2];
            }
            else if (index >= 9 && index < 12)
            {
                return strCarType[3];
            }
            return string.Empty;
        }
        private string GetColorType(int index)
        {
            string strType = string.Empty;
            // A negative index gives a negative remainder, reaching the default case and returning
            // empty.
            int a = index % 3;
            switch (a)
            {
                case 0:
                    strType = strColor[0];
                    break;
                case 1:
                    strType = strColor[1];
                    break;
                case 2:
                    strType = strColor[2];
                    break;
                default:
                    break;
            }
            return strType;
        }
    }
}
