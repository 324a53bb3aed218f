/*
 * Each type argument T gets its own static instance, created on first access; Quit drops it so the
 * next access builds a fresh one.
 */
namespace Game_40000104
{
    /// <summary>
    /// 一类对象的缓存池。这个游戏的鱼都是生成后销毁的，池里没有对象，退出时只放掉池本身
    /// </summary>
    public class Pooling_unity<T>
    {
        private static Pooling_unity<T> myInstance;
        public static Pooling_unity<T> Instance
        {
            get
            {
                if (myInstance == null)
                {
                    myInstance = new Pooling_unity<T>();
                }
                return myInstance;
            }
        }

        public void Quit()
        {
            myInstance = null;
        }
    }
}
