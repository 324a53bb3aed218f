/// <summary>
/// 商城道具(WEB_SITE_URL/Phone/Prop/prop.xml 的一项)
/// </summary>
public class PropInfo
{
    public int Propid;                  // 道具 ID
    public int Version;                 // 图片版本
    public int Price;                   // 价格
    public int Vipprice;                // VIP 价格
    public string Propname;             // 名称
    public int MoneyType;               // 货币类型 0 富贵豆 1 元宝 2 奖券
    public string Intro;                // 介绍
    public int Proptype;                // 道具类型
    public int PresentGold;             // 赠送游戏币
}
