using UnityEngine;
using Game_Common.SoundUI;
using Game_40000104.Bullets;
using GameFramwork;
using PangFullTable;

namespace Game_40000104
{
    public class GamePoolManager_40000104 : MonoBehaviour
    {
        #region 相关对象池

        //子弹
        public SpawnPool BulletSpawnPool;
        //渔网
        public SpawnPool NetSpawnPool;
        // 金币
        public SpawnPool GoldSpawnPool;
        //金币数字
        public SpawnPool GoldNumSpawnPool;
        //雷电
        public SpawnPool ThunderSpawnPool;
        //罩子
        public SpawnPool zhaoziSpawnPool;

        #endregion

        #region 子弹对象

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


        //金币数字
        public Transform Trans_MoneyNum;
        //雷电效果
        public Transform Particle_Thunder_DSY;
        //火力线路效果
        public Transform Particle_FireLine_DSY;
        //金币资源
        public Transform Money5Assets;
        public Transform Money10Assets;
        //罩子
        public Transform ZhaoZi_Objet;

        #endregion

        #region 鱼转速

        //大三元的动画曲线
        public AnimationCurve Fish_Swim_9;

        #endregion

        /// <summary>
        /// 初始化资源存储
        /// </summary>
        public void InitAsset()
        {
        }

        /// <summary>
        /// 初始化雷电的初始化
        /// </summary>
        public void InitThunderPool()
        {
        }

        /// <summary>
        /// 初始化金币数目初始化
        /// </summary>
        public void InitMoneyNumPool()
        {
            PrefabPool subPrefabPool = new PrefabPool(Trans_MoneyNum);
            subPrefabPool.preloadAmount = 50; // Preload 50 instances when warming the Pool.
            subPrefabPool._logMessages = false;     // Show a debug spawn/despawn messages of activity in the Pool in the console.
            GoldNumSpawnPool.CreatePrefabPool(subPrefabPool);
        }

        /// <summary>
        /// 初始化渔网的对象池
        /// </summary>
        public void InitNetPool()
        {
            PrefabPool subPrefabPool = new PrefabPool(Trans_Net_2);
            subPrefabPool.preloadAmount = 30; // Preload 30 instances when warming the Pool.
            subPrefabPool._logMessages = false;     // Show a debug spawn/despawn messages of activity in the Pool in the console.
            NetSpawnPool.CreatePrefabPool(subPrefabPool);
            subPrefabPool = new PrefabPool(Trans_Net_3);
            subPrefabPool.preloadAmount = 30; // Preload 30 instances when warming the Pool.
            subPrefabPool._logMessages = false;
            NetSpawnPool.CreatePrefabPool(subPrefabPool);
            subPrefabPool = new PrefabPool(Trans_NetBlue_2);
            subPrefabPool.preloadAmount = 20; // Preload 20 instances when warming the Pool.
            subPrefabPool._logMessages = false;
            NetSpawnPool.CreatePrefabPool(subPrefabPool);
            subPrefabPool = new PrefabPool(Trans_NetBlue_3);
            subPrefabPool.preloadAmount = 20; // Preload 20 instances when warming the Pool.
            subPrefabPool._logMessages = false;
            NetSpawnPool.CreatePrefabPool(subPrefabPool);
            subPrefabPool = new PrefabPool(Trans_NetRed_2);
            subPrefabPool.preloadAmount = 20; // Preload 20 instances when warming the Pool.
            subPrefabPool._logMessages = false;
            NetSpawnPool.CreatePrefabPool(subPrefabPool);
            subPrefabPool = new PrefabPool(Trans_NetRed_3);
            subPrefabPool.preloadAmount = 20; // Preload 20 instances when warming the Pool.
            subPrefabPool._logMessages = false;
            NetSpawnPool.CreatePrefabPool(subPrefabPool);
        }

        /// <summary>
        /// 初始化金币对象池
        /// </summary>
        public void InitMoneyGoldPool()
        {
            PrefabPool subPrefabPool = new PrefabPool(Money5Assets);
            subPrefabPool.preloadAmount = 100; // Preload 100 instances when warming the Pool.
            subPrefabPool._logMessages = false;
            GoldSpawnPool.CreatePrefabPool(subPrefabPool);

            subPrefabPool = new PrefabPool(Money10Assets);
            subPrefabPool.preloadAmount = 100; // Preload 100 instances when warming the Pool.
            subPrefabPool._logMessages = false;     // Show a debug spawn/despawn messages of activity in the Pool in the console.
            GoldSpawnPool.CreatePrefabPool(subPrefabPool);
        }

        /// <summary>
        /// 初始化子弹的资源池
        /// </summary>
        public void InitBulletPool()
        {
            PrefabPool subPrefabPool = new PrefabPool(Trans_Bullet_2);
            subPrefabPool.preloadAmount = 50; // Preload 50 instances when warming the Pool.
            subPrefabPool._logMessages = false;     // Show a debug spawn/despawn messages of activity in the Pool in the console.
            BulletSpawnPool.CreatePrefabPool(subPrefabPool);

            subPrefabPool = new PrefabPool(Trans_Bullet_3);
            subPrefabPool.preloadAmount = 50; // Preload 50 instances when warming the Pool.
            subPrefabPool._logMessages = false;     // Show a debug spawn/despawn messages of activity in the Pool in the console.
            BulletSpawnPool.CreatePrefabPool(subPrefabPool);

            subPrefabPool = new PrefabPool(Trans_BulletBlue_2);
            subPrefabPool.preloadAmount = 25; // Preload 25 instances when warming the Pool.
            subPrefabPool._logMessages = false;     // Show a debug spawn/despawn messages of activity in the Pool in the console.
            BulletSpawnPool.CreatePrefabPool(subPrefabPool);

            subPrefabPool = new PrefabPool(Trans_BulletBlue_3);
            subPrefabPool.preloadAmount = 25; // Preload 25 instances when warming the Pool.
            subPrefabPool._logMessages = false;     // Show a debug spawn/despawn messages of activity in the Pool in the console.
            BulletSpawnPool.CreatePrefabPool(subPrefabPool);

            subPrefabPool = new PrefabPool(Trans_BulletRed_2);
            subPrefabPool.preloadAmount = 25; // Preload 25 instances when warming the Pool.
            subPrefabPool._logMessages = false;     // Show a debug spawn/despawn messages of activity in the Pool in the console.
            BulletSpawnPool.CreatePrefabPool(subPrefabPool);

            subPrefabPool = new PrefabPool(Trans_BulletRed_3);
            subPrefabPool.preloadAmount = 25; // Preload 25 instances when warming the Pool.
            subPrefabPool._logMessages = false;     // Show a debug spawn/despawn messages of activity in the Pool in the console.
            BulletSpawnPool.CreatePrefabPool(subPrefabPool);
        }

        #region
        //单例
        private static GamePoolManager_40000104 myInstance;
        public static GamePoolManager_40000104 Instance
        {
            get
            {
                if (myInstance == null)
                {
                    myInstance = GameObject.FindObjectOfType(typeof(GamePoolManager_40000104)) as GamePoolManager_40000104;
                }
                return myInstance;
            }
        }
        #endregion
    }
}
