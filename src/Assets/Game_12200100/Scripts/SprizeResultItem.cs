/*
 * Configures one result tile: a coloured frame and icon for a CAR_TYPE value, a marker for an
 * RRP_TYPE value, and a multiplier label. UIResultList calls SetCarCB and SetBet on its tiles as
 * results arrive. Each setter only swaps sprite names or label text, so the tile's look depends on
 * sprites existing under those names.
 */
using UnityEngine;
using Game_12200100;

public class SprizeResultItem : MonoBehaviour
{
    /// <summary>
    /// Placed before the multiplier text only when SetBet is told the result is not right.
    /// </summary>
    private const string HSCOLOR = "[747474]";
    public UISprite Box_Bg;
    public UISprite CB_Sprite;
    public UILabel Label_CB_BS;
    public UISprite ZHUANG_sprite;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 设置车标
    /// </summary>
    /// <param name="type"></param>
    public void SetCarCB(CAR_TYPE type)
    {
        // The enum suffix picks the frame colour and the family picks the icon: every _1 value
        // uses the red box, _2 green and _3 yellow, so a _2 value pairs UI_Game_IconBox_Green with
        // its family's icon. CARD_MAX and any value outside the listed cases leave both sprites as
        // they were.
        switch (type)
        {
            case CAR_TYPE.CARD_VOLKSWAGEN_1://大众
                Box_Bg.spriteName = "UI_Game_IconBox_Red";
                CB_Sprite.spriteName = "UI_Game_Icon_Volkswagen";
                break;
            case CAR_TYPE.CARD_VOLKSWAGEN_2:
                Box_Bg.spriteName= "UI_Game_IconBox_Green";
                CB_Sprite.spriteName = "UI_Game_Icon_Volkswagen";
                break;
            case CAR_TYPE.CARD_VOLKSWAGEN_3:
                Box_Bg.spriteName = "UI_Game_IconBox_Yellow";
                CB_Sprite.spriteName = "UI_Game_Icon_Volkswagen";
                break;

            case CAR_TYPE.CARD_BENZ_1://奔驰
                Box_Bg.spriteName = "UI_Game_IconBox_Red";
                CB_Sprite.spriteName = "UI_Game_Icon_Benz";
                break;
            case CAR_TYPE.CARD_BENZ_2:
                Box_Bg.spriteName = "UI_Game_IconBox_Green";
                CB_Sprite.spriteName = "UI_Game_Icon_Benz";
                break;
            case CAR_TYPE.CARD_BENZ_3:
                Box_Bg.spriteName = "UI_Game_IconBox_Yellow";
                CB_Sprite.spriteName = "UI_Game_Icon_Benz";
                break;

            case CAR_TYPE.CARD_TREASURE_1://宝马
                Box_Bg.spriteName = "UI_Game_IconBox_Red";
                CB_Sprite.spriteName = "UI_Game_Icon_BMW";
                break;
            case CAR_TYPE.CARD_TREASURE_2:
                Box_Bg.spriteName = "UI_Game_IconBox_Green";
                CB_Sprite.spriteName = "UI_Game_Icon_BMW";
                break;
            case CAR_TYPE.CARD_TREASURE_3:
                Box_Bg.spriteName = "UI_Game_IconBox_Yellow";
                CB_Sprite.spriteName = "UI_Game_Icon_BMW";
                break;
            case CAR_TYPE.CARD_AUDI_1://奥迪
                Box_Bg.spriteName = "UI_Game_IconBox_Red";
                CB_Sprite.spriteName = "UI_Game_Icon_Audi";
                break;
            case CAR_TYPE.CARD_AUDI_2:
                Box_Bg.spriteName = "UI_Game_IconBox_Green";
                CB_Sprite.spriteName = "UI_Game_Icon_Audi";
                break;
            case CAR_TYPE.CARD_AUDI_3:
                Box_Bg.spriteName = "UI_Game_IconBox_Yellow";
                CB_Sprite.spriteName = "UI_Game_Icon_Audi";
                break;
            case CAR_TYPE.CARD_MAX:
                break;
        }
    }

    /// <summary>
    /// 设置庄和平庄
    /// </summary>
    /// <param name="type"></param>
    public void SetRRP(RRP_TYPE type)
    {
        // Each of the three outcome values maps to one icon sprite; RRP_MAX and unlisted values
        // keep the current sprite.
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

    /// <summary>
    /// 设置倍数和红字
    /// </summary>
    /// <param name="bet"></param>
    /// <param name="isRight"></param>
    public void SetBet(int bet, bool isRight)
    {
        // The text is reset on every call, so repeated calls do not pile up: SetBet(3, true) shows
        // X3, and SetBet(3, false) shows the HSCOLOR tag followed by X3.
        Label_CB_BS.text = isRight ? string.Empty : HSCOLOR;
        Label_CB_BS.text += "X" + bet;
    }
}
