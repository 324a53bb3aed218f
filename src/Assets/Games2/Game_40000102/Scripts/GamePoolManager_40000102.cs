/*
 * Sets up object pools for a shooting game's bullets, nets, coin pickups, floating money numbers
 * and laser effects, and exposes the scene's single manager through a lazily found static
 * instance. Each Init method builds a PrefabPool around one or more prefab transforms assigned in
 * the inspector. It sets how many copies to preload, turns off the pool's log messages and
 * registers the pool with the matching SpawnPool. None of the Init methods runs on its own, so a
 * caller must invoke each one before spawning that prefab from its pool.
 */
using System.Timers;
using UnityEngine;

namespace Game_40000102
{
    public class GamePoolManager_40000102 : MonoBehaviour
    {
        /// <summary>
        /// These SpawnPools receive the prefab pools created below and must be assigned before any
        /// Init method runs, since each method calls CreatePrefabPool on them directly.
        /// </summary>
        public SpawnPool BulletSpawnPool;
        public SpawnPool NetSpawnPool;
        public SpawnPool GoldSpawnPool;
        public SpawnPool GoldNumSpawnPool;
        public SpawnPool ThunderSpawnPool;

        /// <summary>
        /// Prefab templates handed to PrefabPool constructors; the Init method that uses each one
        /// decides which SpawnPool it lands in.
        /// </summary>
        public Transform Trans_Bullet_2;
        public Transform Trans_Bullet_3;
        public Transform Trans_BulletBlue_2;
        public Transform Trans_BulletBlue_3;
        public Transform Trans_BulletRed_2;
        public Transform Trans_BulletRed_3;
        public Transform Trans_Net_2;
        public Transform Trans_Net_3;
        public Transform Trans_NetBlue_2;
        public Transform Trans_NetBlue_3;
        public Transform Trans_NetRed_2;
        public Transform Trans_NetRed_3;
        public Transform Trans_MoneyNum;
        public Transform Trans_ThunderBlue;
        public Transform Trans_ThunderPink;
        public Transform Trans_ThunderYellow;
        public Transform Money5Assets;
        public Transform Money10Assets;

        /// <summary>
        /// Cached result of the scene search, shared by every caller of Instance.
        /// </summary>
        private static GamePoolManager_40000102 myInstance = null;

        public static GamePoolManager_40000102 Instance
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed manager as null, so a new
                // search runs after it is destroyed; if no manager exists in the scene, null is
                // returned and the search repeats on the next access.
                if (myInstance == null)
                {
                    myInstance = (GamePoolManager_40000102)FindObjectOfType(typeof(GamePoolManager_40000102));
                }

                return myInstance;
            }
        }

        public void InitAsset()
        {
        }

        #region 激光炮资源池
        public void InitThunderPool()
        {
            new PrefabPool(this.Trans_ThunderBlue) { preloadAmount = 50 }._logMessages = false;
            // Laser effect pool, preloaded with 50 instances when registered with
            // ThunderSpawnPool.
            PrefabPool prefabPool_3 = new PrefabPool(this.Trans_ThunderPink);
            prefabPool_3.preloadAmount = 50;
            prefabPool_3._logMessages = false;
            this.ThunderSpawnPool.CreatePrefabPool(prefabPool_3);
        }
        #endregion
        #region 数字资源池
        public void InitMoneyNumPool()
        {
            // A single pool of 50 floating money-number objects backs GoldNumSpawnPool.
            PrefabPool prefabPool_3 = new PrefabPool(this.Trans_MoneyNum);
            prefabPool_3.preloadAmount = 50;
            prefabPool_3._logMessages = false;
            this.GoldNumSpawnPool.CreatePrefabPool(prefabPool_3);
        }
        #endregion
        #region 现金资源
        public void InitMoneyGoldPool()
        {
            // Both coin prefabs share GoldSpawnPool at 100 each, so 200 instances are preloaded in
            // total; the variable is reused only after the first pool is registered.
            PrefabPool prefabPool_3 = new PrefabPool(this.Money5Assets);
            prefabPool_3.preloadAmount = 100;
            prefabPool_3._logMessages = false;
            this.GoldSpawnPool.CreatePrefabPool(prefabPool_3);
            prefabPool_3 = new PrefabPool(this.Money10Assets);
            prefabPool_3.preloadAmount = 100;
            prefabPool_3._logMessages = false;
            this.GoldSpawnPool.CreatePrefabPool(prefabPool_3);
        }
        #endregion
        #region 渔网
        public void InitNetPool()
        {
            // Plain nets preload 30 each and the blue and red variants 20 each, giving 30×2 + 20×4
            // = 140 net instances in NetSpawnPool.
            PrefabPool prefabPool_3 = new PrefabPool(this.Trans_Net_2);
            prefabPool_3.preloadAmount = 30;
            prefabPool_3._logMessages = false;
            this.NetSpawnPool.CreatePrefabPool(prefabPool_3);
            prefabPool_3 = new PrefabPool(this.Trans_Net_3);
            prefabPool_3.preloadAmount = 30;
            prefabPool_3._logMessages = false;
            this.NetSpawnPool.CreatePrefabPool(prefabPool_3);
            prefabPool_3 = new PrefabPool(this.Trans_NetBlue_2);
            prefabPool_3.preloadAmount = 20;
            prefabPool_3._logMessages = false;
            this.NetSpawnPool.CreatePrefabPool(prefabPool_3);
            prefabPool_3 = new PrefabPool(this.Trans_NetBlue_3);
            prefabPool_3.preloadAmount = 20;
            prefabPool_3._logMessages = false;
            this.NetSpawnPool.CreatePrefabPool(prefabPool_3);
            prefabPool_3 = new PrefabPool(this.Trans_NetRed_2);
            prefabPool_3.preloadAmount = 20;
            prefabPool_3._logMessages = false;
            this.NetSpawnPool.CreatePrefabPool(prefabPool_3);
            prefabPool_3 = new PrefabPool(this.Trans_NetRed_3);
            prefabPool_3.preloadAmount = 20;
            prefabPool_3._logMessages = false;
            this.NetSpawnPool.CreatePrefabPool(prefabPool_3);
        }
        #endregion
        #region 子弹
        public void InitBulletPool()
        {
            // Plain bullets preload 50 each and the blue and red variants 25 each, so
            // BulletSpawnPool starts with 50×2 + 25×4 = 200 instances.
            PrefabPool prefabPool_3 = new PrefabPool(this.Trans_Bullet_2);
            prefabPool_3.preloadAmount = 50;
            prefabPool_3._logMessages = false;
            this.BulletSpawnPool.CreatePrefabPool(prefabPool_3);
            prefabPool_3 = new PrefabPool(this.Trans_Bullet_3);
            prefabPool_3.preloadAmount = 50;
            prefabPool_3._logMessages = false;
            this.BulletSpawnPool.CreatePrefabPool(prefabPool_3);
            prefabPool_3 = new PrefabPool(this.Trans_BulletBlue_2);
            prefabPool_3.preloadAmount = 25;
            prefabPool_3._logMessages = false;
            this.BulletSpawnPool.CreatePrefabPool(prefabPool_3);
            prefabPool_3 = new PrefabPool(this.Trans_BulletBlue_3);
            prefabPool_3.preloadAmount = 25;
            prefabPool_3._logMessages = false;
            this.BulletSpawnPool.CreatePrefabPool(prefabPool_3);
            prefabPool_3 = new PrefabPool(this.Trans_BulletRed_2);
            prefabPool_3.preloadAmount = 25;
            prefabPool_3._logMessages = false;
            this.BulletSpawnPool.CreatePrefabPool(prefabPool_3);
            prefabPool_3 = new PrefabPool(this.Trans_BulletRed_3);
            prefabPool_3.preloadAmount = 25;
            prefabPool_3._logMessages = false;
            this.BulletSpawnPool.CreatePrefabPool(prefabPool_3);
        }
        #endregion
    }
}
