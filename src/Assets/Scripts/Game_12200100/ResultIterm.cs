/*
 * A plain record of one draw; the constructor stores its three arguments in the order zxhType,
 * resultIndex, specialIndex.
 */
namespace Game_12200100
{
    /// <summary>
    /// 一条开奖记录：庄闲和、车标索引(0-11)、特殊奖(-1 没有)
    /// </summary>
    public class ResultIterm
    {
        public int byZXHType;
        public int byResultIndex;
        public int bySpecailIndex;

        public ResultIterm(int zxhType, int resultIndex, int specialIndex)
        {
            byZXHType = zxhType;
            byResultIndex = resultIndex;
            bySpecailIndex = specialIndex;
        }
    }
}
