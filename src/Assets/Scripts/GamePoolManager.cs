/*
 * Registers the game's pooled objects. Inspector-assigned prefab transforms are wrapped in
 * PrefabPool objects and handed to one of four SpawnPool references, so each spawn pool gets its
 * own set of preloaded prefabs. Each Init method covers one category, and it only works once its
 * SpawnPool and prefab fields are assigned. A static Instance property finds the component in the
 * scene and caches it.
 */
using UnityEngine;
namespace Game_40000110
{
    public class GamePoolManager_40000110 : MonoBehaviour
    {
        public SpawnPool BulletSpawnPool;//子弹预制池
        public SpawnPool NetSpawnPool;//网预制池
        public SpawnPool GoldSpawnPool;//金币预制池
        public SpawnPool GoldNumSpawnPool;//金币数预制池
        /// <summary>
        /// The six bullet variants (plain, blue and red, each in a 2 and a 3 form) each become a
        /// separate prefab pool inside BulletSpawnPool.
        /// </summary>
        public Transform Trans_Bullet_2;
        public Transform Trans_Bullet_3;
        public Transform Trans_BulletBlue_2;
        public Transform Trans_BulletBlue_3;
        public Transform Trans_BulletRed_2;
        public Transform Trans_BulletRed_3;
        /// <summary>
        /// The six net variants mirror the bullet variants and are all registered into NetSpawnPool
        /// by InitNetPool.
        /// </summary>
        public Transform Trans_Net_2;
        public Transform Trans_Net_3;
        public Transform Trans_NetBlue_2;
        public Transform Trans_NetBlue_3;
        public Transform Trans_NetRed_2;
        public Transform Trans_NetRed_3;
        public Transform Trans_MoneyNum;//金币数
        /// <summary>
        /// Both coin prefabs go into the same GoldSpawnPool rather than separate spawn pools.
        /// </summary>
        public Transform Money1Assets;
        public Transform Money5Assets;
        
        /// <summary>
        /// Filled lazily by Instance and reused on later calls.
        /// </summary>
        private static GamePoolManager_40000110 myInstance;
        
        public void InitAsset()
        {
        }
        /// <summary>
        /// 初始化金币数物品
        /// </summary>
        public void InitMoneyNumPool()
        {
            PrefabPool pool_;

            // One prefab pool with 50 preloaded copies of Trans_MoneyNum.
            pool_ = new PrefabPool(Trans_MoneyNum);
            pool_.preloadAmount = 50;
            // Every pool registered in this class sets _logMessages to false.
            pool_._logMessages = false;
            GoldNumSpawnPool.CreatePrefabPool(pool_);

        }
        /// <summary>
        /// 初始化金币物品
        /// </summary>
        public void InitMoneyGoldPool()
        {
            PrefabPool pool_;

            pool_ = new PrefabPool(Money1Assets);
            pool_.preloadAmount = 100;
            pool_._logMessages = false;
            GoldSpawnPool.CreatePrefabPool(pool_);

            // pool_ is reassigned to a fresh PrefabPool each time; the previous one has already
            // been passed to the spawn pool.
            pool_ = new PrefabPool(Money5Assets);
            pool_.preloadAmount = 100;
            pool_._logMessages = false;
            GoldSpawnPool.CreatePrefabPool(pool_);
        }
        /// <summary>
        /// 初始化网物品
        /// </summary>
        public void InitNetPool()
        {
            PrefabPool pool_;

            // Preload totals for nets: 30 + 30 for the plain pair, and 20 for each of the four
            // coloured ones, giving 140 instances across six pools.
            pool_ = new PrefabPool(Trans_Net_2);
            pool_.preloadAmount = 30;
            pool_._logMessages = false;
            NetSpawnPool.CreatePrefabPool(pool_);

            pool_ = new PrefabPool(Trans_Net_3);
            pool_.preloadAmount = 30;
            pool_._logMessages = false;
            NetSpawnPool.CreatePrefabPool(pool_);

            pool_ = new PrefabPool(Trans_NetBlue_2);
            pool_.preloadAmount = 20;
            pool_._logMessages = false;
            NetSpawnPool.CreatePrefabPool(pool_);

            pool_ = new PrefabPool(Trans_NetBlue_3);
            pool_.preloadAmount = 20;
            pool_._logMessages = false;
            NetSpawnPool.CreatePrefabPool(pool_);

            pool_ = new PrefabPool(Trans_NetRed_2);
            pool_.preloadAmount = 20;
            pool_._logMessages = false;
            NetSpawnPool.CreatePrefabPool(pool_);

            pool_ = new PrefabPool(Trans_NetRed_3);
            pool_.preloadAmount = 20;
            pool_._logMessages = false;
            NetSpawnPool.CreatePrefabPool(pool_);
        }
        /// <summary>
        /// 初始化炮弹物品
        /// </summary>
        public void InitBulletPool()
        {
            PrefabPool pool_;

            // Bullet preloads follow the same pattern as the nets but larger: 50 + 50 + 4 × 25 =
            // 200 instances.
            pool_ = new PrefabPool(Trans_Bullet_2);
            pool_.preloadAmount = 50;
            pool_._logMessages = false;
            BulletSpawnPool.CreatePrefabPool(pool_);

            pool_ = new PrefabPool(Trans_Bullet_3);
            pool_.preloadAmount = 50;
            pool_._logMessages = false;
            BulletSpawnPool.CreatePrefabPool(pool_);

            pool_ = new PrefabPool(Trans_BulletBlue_2);
            pool_.preloadAmount = 25;
            pool_._logMessages = false;
            BulletSpawnPool.CreatePrefabPool(pool_);

            pool_ = new PrefabPool(Trans_BulletBlue_3);
            pool_.preloadAmount = 25;
            pool_._logMessages = false;
            BulletSpawnPool.CreatePrefabPool(pool_);

            pool_ = new PrefabPool(Trans_BulletRed_2);
            pool_.preloadAmount = 25;
            pool_._logMessages = false;
            BulletSpawnPool.CreatePrefabPool(pool_);

            pool_ = new PrefabPool(Trans_BulletRed_3);
            pool_.preloadAmount = 25;
            pool_._logMessages = false;
            BulletSpawnPool.CreatePrefabPool(pool_);

        }

        public static GamePoolManager_40000110 Instance
        {
            get
            {
                // Unity's overloaded equality also treats a destroyed component as null, so the
                // scene is searched again in that case.
                if (myInstance == null)
                {
                    // FindObjectOfType returns null when no active instance exists, so Instance
                    // can return null and callers must handle that.
                    myInstance = FindObjectOfType(typeof(GamePoolManager_40000110)) as GamePoolManager_40000110;
                }
                return myInstance;
            }
        }
    }

}
