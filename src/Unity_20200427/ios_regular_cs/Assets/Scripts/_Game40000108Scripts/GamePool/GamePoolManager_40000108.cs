/*
 * Builds reusable object pools for one game's bullets, nets, coins, coin-number labels and thunder
 * effects, so these short-lived objects need not be created and destroyed one at a time. Prefab
 * transforms and target SpawnPools come in through serialized public fields. The Init methods wrap
 * prefabs in PrefabPool objects, set a preload count, turn off pool logging and register the pools
 * with the matching SpawnPool. Those fields must be assigned before any Init method runs, and
 * callers reach the component through the static Instance property.
 */
using UnityEngine;

namespace Game_40000108
{
    public class GamePoolManager_40000108 : MonoBehaviour
    {
        public SpawnPool BulletSpawnPool;
        public SpawnPool NetSpawnPool;
        public SpawnPool GoldSpawnPool;
        public SpawnPool GoldNumSpawnPool;
        public SpawnPool ThunderSpawnPool;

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
        
        public Transform Money1Assets;
        public Transform Money5Assets;
        
        /// <summary>
        /// Cache behind Instance; it stays null until a lookup finds a component of this type in
        /// the loaded scenes.
        /// </summary>
        private static GamePoolManager_40000108 myInstance;
        
        public void InitAsset()
        {
            
        }

        public void InitThunderPool()
        {
            PrefabPool ThunderBlue = new PrefabPool(Trans_ThunderBlue);
            ThunderBlue.preloadAmount = 50;
            ThunderBlue._logMessages = false;

            PrefabPool ThunderPink = new PrefabPool(Trans_ThunderPink);
            ThunderPink.preloadAmount = 50;
            ThunderPink._logMessages = false;
            // Registering adds the prefab to ThunderSpawnPool with 50 preloaded copies and no pool
            // log output.
            ThunderSpawnPool.CreatePrefabPool(ThunderPink);
        }
        
        public void InitMoneyNumPool()
        {
            // Coin-number labels get 50 preloaded instances in GoldNumSpawnPool.
            PrefabPool NumPool = new PrefabPool(Trans_MoneyNum);
            NumPool.preloadAmount = 50;
            NumPool._logMessages = false;
            GoldNumSpawnPool.CreatePrefabPool(NumPool);
        }
        
        public void InitMoneyGoldPool()
        {
            // Both coin prefabs share GoldSpawnPool but get separate PrefabPools of 100 each, so
            // 200 coin objects are preloaded in total.
            PrefabPool Money1Pool = new PrefabPool(Money1Assets);
            Money1Pool.preloadAmount = 100;
            Money1Pool._logMessages = false;
            GoldSpawnPool.CreatePrefabPool(Money1Pool);
            
            PrefabPool Money5Pool = new PrefabPool(Money5Assets);
            Money5Pool.preloadAmount = 100;
            Money5Pool._logMessages = false;
            GoldSpawnPool.CreatePrefabPool(Money5Pool);
        }

        public void InitNetPool()
        {
            // Plain nets get 30 preloaded copies each and the blue and red variants 20 each, so
            // 30+30+4×20 = 140 net objects sit in NetSpawnPool after this runs.
            PrefabPool _Trans_Net_2 = new PrefabPool(Trans_Net_2);
            _Trans_Net_2.preloadAmount = 30;
            _Trans_Net_2._logMessages = false;
            NetSpawnPool.CreatePrefabPool(_Trans_Net_2);

            PrefabPool _Trans_Net_3 = new PrefabPool(Trans_Net_3);
            _Trans_Net_3.preloadAmount = 30;
            _Trans_Net_3._logMessages = false;
            NetSpawnPool.CreatePrefabPool(_Trans_Net_3);
            
            PrefabPool _Trans_NetBlue_2 = new PrefabPool(Trans_NetBlue_2);
            _Trans_NetBlue_2.preloadAmount = 20;
            _Trans_NetBlue_2._logMessages = false;
            NetSpawnPool.CreatePrefabPool(_Trans_NetBlue_2);
            
            PrefabPool _Trans_NetBlue_3 = new PrefabPool(Trans_NetBlue_3);
            _Trans_NetBlue_3.preloadAmount = 20;
            _Trans_NetBlue_3._logMessages = false;
            NetSpawnPool.CreatePrefabPool(_Trans_NetBlue_3);
            
            PrefabPool _Trans_NetRed_2 = new PrefabPool(Trans_NetRed_2);
            _Trans_NetRed_2.preloadAmount = 20;
            _Trans_NetRed_2._logMessages = false;
            NetSpawnPool.CreatePrefabPool(_Trans_NetRed_2);
            
            PrefabPool _Trans_NetRed_3 = new PrefabPool(Trans_NetRed_3);
            _Trans_NetRed_3.preloadAmount = 20;
            _Trans_NetRed_3._logMessages = false;
            NetSpawnPool.CreatePrefabPool(_Trans_NetRed_3);
        }
        public void InitBulletPool()
        {
            // Plain bullets get 50 preloaded copies each and the blue and red variants 25 each, so
            // 50+50+4×25 = 200 bullet objects are created up front in BulletSpawnPool.
            PrefabPool _Trans_Bullet_2 = new PrefabPool(Trans_Bullet_2);
            _Trans_Bullet_2.preloadAmount = 50;
            _Trans_Bullet_2._logMessages = false;
            BulletSpawnPool.CreatePrefabPool(_Trans_Bullet_2);

            PrefabPool _Trans_Bullet_3 = new PrefabPool(Trans_Bullet_3);
            _Trans_Bullet_3.preloadAmount = 50;
            _Trans_Bullet_3._logMessages = false;
            BulletSpawnPool.CreatePrefabPool(_Trans_Bullet_3);
            
            PrefabPool _Trans_BulletBlue_2 = new PrefabPool(Trans_BulletBlue_2);
            _Trans_BulletBlue_2.preloadAmount = 25;
            _Trans_BulletBlue_2._logMessages = false;
            BulletSpawnPool.CreatePrefabPool(_Trans_BulletBlue_2);
            
            PrefabPool _Trans_BulletBlue_3 = new PrefabPool(Trans_BulletBlue_3);
            _Trans_BulletBlue_3.preloadAmount = 25;
            _Trans_BulletBlue_3._logMessages = false;
            BulletSpawnPool.CreatePrefabPool(_Trans_BulletBlue_3);
            
            PrefabPool _Trans_BulletRed_2 = new PrefabPool(Trans_BulletRed_2);
            _Trans_BulletRed_2.preloadAmount = 25;
            _Trans_BulletRed_2._logMessages = false;
            BulletSpawnPool.CreatePrefabPool(_Trans_BulletRed_2);
            
            PrefabPool _Trans_BulletRed_3 = new PrefabPool(Trans_BulletRed_3);
            _Trans_BulletRed_3.preloadAmount = 25;
            _Trans_BulletRed_3._logMessages = false;
            BulletSpawnPool.CreatePrefabPool(_Trans_BulletRed_3);
        }

        /// <summary>
        /// Lazy singleton accessor: the scene search runs only while the cached value is null. If
        /// no component exists, it returns null and searches again on the next call. Unity's
        /// overloaded null check also treats a destroyed component as null, so a later call finds a
        /// replacement.
        /// </summary>
        public static GamePoolManager_40000108 Instance
        {
            get
            {
                if( myInstance == null )
                {
                    // The `as` cast turns a failed search into null instead of throwing.
                    myInstance = FindObjectOfType( typeof( GamePoolManager_40000108 ) ) as GamePoolManager_40000108;
                }
                return myInstance;
            }
        }
    }
}
