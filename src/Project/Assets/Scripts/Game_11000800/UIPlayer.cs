/*
 * Holds the NGUI references for one seat, filled once by the constructor, with no behaviour of its
 * own.
 */
namespace Game_11000800
{
    /// <summary>
    /// 投注区的一个座位(PlayerTeam/Player_0N)：座位号、头像、昵称和中奖的两个特效
    /// </summary>
    public class UIPlayer
    {
        public int ID;
        public UISprite Num;
        public UITexture Head;
        public UILabel Name;
        public UISpriteAnimation playerEffect0;
        public UISpriteAnimation playerEffect1;

        public UIPlayer(int id, UISprite num, UITexture head, UILabel name, UISpriteAnimation effect0, UISpriteAnimation effect1)
        {
            ID = id;
            Num = num;
            Head = head;
            Name = name;
            playerEffect0 = effect0;
            playerEffect1 = effect1;
        }
    }
}
