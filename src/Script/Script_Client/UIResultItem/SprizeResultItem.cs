/*
 * Displays one result entry: an icon chosen from the car type, an icon chosen from an RRP_TYPE,
 * and a multiplier label. Both setters map each enum value to a fixed sprite name. For the MAX
 * value, or any value the switch does not list, they leave the sprite unchanged. UIResultList
 * calls SetCarCB and SetBet on items that it lays out in a row.
 */
using UnityEngine;

namespace Game_12201100
{
    public class SprizeResultItem : MonoBehaviour
    {
        /// <summary>
        /// Put before the multiplier in the label text only when SetBet is told the result is not
        /// right.
        /// </summary>
        private const string HSCOLOR = "[747474]";

        public UISprite CB_Sprite;
        public UILabel Label_CB_BS;
        public UISprite ZHUANG_sprite;
        // Use this for initialization
        private void Start()
        {
        }

        // Update is called once per frame
        private void Update()
        {
        }


        public void SetCarCB(CAR_TYPE type)
        {
            // Every car type has three variants, and the variant number maps to the same suffix
            // for each type: _1 to R, _2 to G and _3 to Y.
            switch (type)
            {
                case CAR_TYPE.CARD_VOLKSWAGEN_1:
                    CB_Sprite.spriteName = "UI_JS_Volkswagen_R";
                    break;
                case CAR_TYPE.CARD_VOLKSWAGEN_2:
                    CB_Sprite.spriteName = "UI_JS_Volkswagen_G";
                    break;
                case CAR_TYPE.CARD_VOLKSWAGEN_3:
                    CB_Sprite.spriteName = "UI_JS_Volkswagen_Y";
                    break;
                case CAR_TYPE.CARD_BENZ_1:
                    CB_Sprite.spriteName = "UI_JS_Benz_R";
                    break;
                case CAR_TYPE.CARD_BENZ_2:
                    CB_Sprite.spriteName = "UI_JS_Benz_G";
                    break;
                case CAR_TYPE.CARD_BENZ_3:
                    CB_Sprite.spriteName = "UI_JS_Benz_Y";
                    break;
                case CAR_TYPE.CARD_TREASURE_1:
                    CB_Sprite.spriteName = "UI_JS_BWM_R";
                    break;
                case CAR_TYPE.CARD_TREASURE_2:
                    CB_Sprite.spriteName = "UI_JS_BWM_G";
                    break;
                case CAR_TYPE.CARD_TREASURE_3:
                    CB_Sprite.spriteName = "UI_JS_BWM_Y";
                    break;
                case CAR_TYPE.CARD_AUDI_1:
                    CB_Sprite.spriteName = "UI_JS_Audi_R";
                    break;
                case CAR_TYPE.CARD_AUDI_2:
                    CB_Sprite.spriteName = "UI_JS_Audi_G";
                    break;
                case CAR_TYPE.CARD_AUDI_3:
                    CB_Sprite.spriteName = "UI_JS_Audi_Y";
                    break;
                // CARD_MAX and any unlisted value keep the previous sprite, so an item reused from
                // an earlier round still shows its old icon.
                case CAR_TYPE.CARD_MAX:
                    break;
            }
        }

        public void SetRRP(RRP_TYPE type)
        {
            switch (type)
            {
                case RRP_TYPE.RRP_RANKER:
                    ZHUANG_sprite.spriteName = "UI_JS_Icon_Z";
                    break;
                case RRP_TYPE.RRP_PEACE:
                    ZHUANG_sprite.spriteName = "UI_JS_Icon_H";
                    break;
                case RRP_TYPE.RRP_PLAYER:
                    ZHUANG_sprite.spriteName = "UI_JS_Icon_X";
                    break;
                case RRP_TYPE.RRP_MAX:
                    break;
            }
        }

        public void SetBet(int bet,bool isRight)
        {
            // This line assigns rather than appends, so the text is reset first and repeated calls
            // do not pile up. A bet of 10 with isRight true gives "X10"; with isRight false it
            // gives HSCOLOR followed by "X10".
            Label_CB_BS.text = isRight ? "" : HSCOLOR;

            Label_CB_BS.text += "X" + bet.ToString();
        }
    }
}
