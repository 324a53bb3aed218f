/*
 * Registers prefab pools on five scene-assigned SpawnPool objects so that bullets, nets, gold
 * coins, money-number labels and thunder effects can be spawned from pooled instances. Each Init
 * method wraps prefab Transforms in PrefabPool objects, sets a preload count, turns off pool
 * logging and passes them to one SpawnPool through CreatePrefabPool. Other code reaches the
 * manager through the static Instance property, which locates the scene component on first use.
 * The SpawnPool fields and the prefab fields that a method reads must be assigned before that
 * method is called.
 */
using UnityEngine;

namespace Game_40000100
{
    public class GamePoolManager_40000100 : MonoBehaviour
    {
        /// <summary>
        /// Each Init method writes into exactly one of these pools, so a pool left unassigned makes
        /// its method throw a NullReferenceException at CreatePrefabPool.
        /// </summary>
        public SpawnPool BulletSpawnPool;
        public SpawnPool NetSpawnPool;
        public SpawnPool GoldSpawnPool;
        public SpawnPool GoldNumSpawnPool;
        public SpawnPool ThunderSpawnPool;

        /// <summary>
        /// The bullet prefabs follow the same six-way grouping as the net prefabs below (plain,
        /// Blue and Red, each in a _2 and _3 variant), and InitBulletPool registers all six.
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

        public Transform MoneyAnimation_1;
        public Transform MoneyAnimation_2;

        /// <summary>
        /// Holds the cached result of the scene search. It stays null until Instance is first read.
        /// </summary>
        private static GamePoolManager_40000100 myInstance;

        public static GamePoolManager_40000100 Instance
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed manager as null, which
                // triggers a new search. If no manager exists in the scene, Instance returns null
                // and repeats the search on every read.
                if (myInstance == null)
                {
                    myInstance = FindObjectOfType(typeof(GamePoolManager_40000100)) as GamePoolManager_40000100;
                }
                return myInstance;
            }
        }

        //预设资源
        public void InitAsset()
        { }

        public void InitThunderPool()
        {
            PrefabPool pool1 = new PrefabPool(Trans_ThunderBlue);
            pool1.preloadAmount = 50;
            // Setting _logMessages to false keeps this pool's spawn and despawn messages out of
            // the console, and every pool in this class does the same.
            pool1._logMessages = false;

            PrefabPool pool2 = new PrefabPool(Trans_ThunderPink);
            pool2.preloadAmount = 50;
            pool2._logMessages = false;

            ThunderSpawnPool.CreatePrefabPool(pool2);
        }

        public void InitMoneyNumPool()
        {
            // The money-number labels get 50 preloaded instances in their own pool,
            // GoldNumSpawnPool.
            PrefabPool pool1 = new PrefabPool(Trans_MoneyNum);
            pool1.preloadAmount = 50;
            pool1._logMessages = false;

            GoldNumSpawnPool.CreatePrefabPool(pool1);
        }

        public void InitMoneyGoldPool()
        {
            PrefabPool pool1 = new PrefabPool(Money5Assets);
            // preloadAmount is the number of instances created when the pool is registered, so
            // early spawns reuse them instead of instantiating. Two coin prefabs at 100 each put
            // 200 objects in GoldSpawnPool.
            pool1.preloadAmount = 100;
            pool1._logMessages = false;

            GoldSpawnPool.CreatePrefabPool(pool1);

            PrefabPool pool2 = new PrefabPool(Money10Assets);
            pool2.preloadAmount = 100;
            pool2._logMessages = false;

            GoldSpawnPool.CreatePrefabPool(pool2);
        }

        public void InitNetPool()
        {
            // The plain nets preload 30 each and the colored nets 20 each, so NetSpawnPool holds
            // 30×2 + 20×4 = 140 instances in total.
            PrefabPool pool1 = new PrefabPool(Trans_Net_2);
            pool1.preloadAmount = 30;
            pool1._logMessages = false;

            NetSpawnPool.CreatePrefabPool(pool1);

            PrefabPool pool2 = new PrefabPool(Trans_Net_3);
            pool2.preloadAmount = 30;
            pool2._logMessages = false;

            NetSpawnPool.CreatePrefabPool(pool2);

            PrefabPool pool3 = new PrefabPool(Trans_NetBlue_2);
            pool3.preloadAmount = 20;
            pool3._logMessages = false;

            NetSpawnPool.CreatePrefabPool(pool3);

            PrefabPool pool4 = new PrefabPool(Trans_NetBlue_3);
            pool4.preloadAmount = 20;
            pool4._logMessages = false;

            NetSpawnPool.CreatePrefabPool(pool4);

            PrefabPool pool5 = new PrefabPool(Trans_NetRed_2);
            pool5.preloadAmount = 20;
            pool5._logMessages = false;

            NetSpawnPool.CreatePrefabPool(pool5);

            PrefabPool pool6 = new PrefabPool(Trans_NetRed_3);
            pool6.preloadAmount = 20;
            pool6._logMessages = false;

            NetSpawnPool.CreatePrefabPool(pool6);
        }

        public void InitBulletPool()
        {
            // The bullet counts mirror the nets: 50×2 + 25×4 = 200 preloaded instances in
            // BulletSpawnPool.
            PrefabPool pool1 = new PrefabPool(Trans_Bullet_2);
            pool1.preloadAmount = 50;
            pool1._logMessages = false;

            BulletSpawnPool.CreatePrefabPool(pool1);

            PrefabPool pool2 = new PrefabPool(Trans_Bullet_3);
            pool2.preloadAmount = 50;
            pool2._logMessages = false;

            BulletSpawnPool.CreatePrefabPool(pool2);

            PrefabPool pool3 = new PrefabPool(Trans_BulletBlue_2);
            pool3.preloadAmount = 25;
            pool3._logMessages = false;

            BulletSpawnPool.CreatePrefabPool(pool3);

            PrefabPool pool4 = new PrefabPool(Trans_BulletBlue_3);
            pool4.preloadAmount = 25;
            pool4._logMessages = false;

            BulletSpawnPool.CreatePrefabPool(pool4);

            PrefabPool pool5 = new PrefabPool(Trans_BulletRed_2);
            pool5.preloadAmount = 25;
            pool5._logMessages = false;

            BulletSpawnPool.CreatePrefabPool(pool5);

            PrefabPool pool6 = new PrefabPool(Trans_BulletRed_3);
            pool6.preloadAmount = 25;
            pool6._logMessages = false;

            BulletSpawnPool.CreatePrefabPool(pool6);
        }
    }
}
