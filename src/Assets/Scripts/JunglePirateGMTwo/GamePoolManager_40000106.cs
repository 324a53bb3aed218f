/*
 * Builds object pools at startup so bullets, fishing nets, coins, floating money numbers and
 * thunder effects can be reused instead of instantiated during play. Prefabs and target SpawnPools
 * are inspector fields; each Init method wraps prefabs in PrefabPool objects with a preload count
 * and logging off, then registers them with one SpawnPool. The static Instance property finds the
 * scene's single manager so other scripts can call these Init methods. Every SpawnPool and prefab
 * field a method uses must be assigned first, or that method throws a NullReferenceException.
 */
using UnityEngine;


namespace Game_40000106
{
public class GamePoolManager_40000106  : MonoBehaviour {

    //存子弹的池子
    public SpawnPool BulletSpawnPool;//子弹生成池子
    public SpawnPool NetSpawnPool;//鱼网生成池子
    public SpawnPool GoldSpawnPool;//金币生成池子
    public SpawnPool GoldNumSpawnPool;//数字生成
    public SpawnPool ThunderSpawnPool;//闪电生成

    /// <summary>
    /// Each colour has a _2 and a _3 prefab, and each variant gets its own PrefabPool inside the
    /// shared SpawnPool.
    /// </summary>
    public Transform Trans_Bullet_2;//子弹预设物
    public Transform Trans_Bullet_3;

    public Transform Trans_BulletBlue_2;//蓝色子弹预设物
    public Transform Trans_BulletBlue_3;

    public Transform Trans_BulletRed_2;//红色子弹预设物
    public Transform Trans_BulletRed_3;


    public Transform Trans_Net_2;//鱼网预设物
    public Transform Trans_Net_3;

    public Transform Trans_NetBlue_2;//蓝色鱼网预设物
    public Transform Trans_NetBlue_3;
    
    public Transform Trans_NetRed_2;//红色鱼网预设物
    public Transform Trans_NetRed_3;


    public Transform Trans_MoneyNum;//鱼死了 玩家获取的金钱 预设物

    public Transform Trans_ThunderBlue;//蓝色闪电
    public Transform Trans_ThunderPink;//紫色闪电
    public Transform Trans_ThunderYellow;//黄色闪电

    public Transform Money1Assets;//一金币
    public Transform Money5Assets;//五金币     


    /// <summary>
    /// Caches the located manager so the scene is searched only while the cache is still null.
    /// </summary>
    static GamePoolManager_40000106 myInstance;

    public static GamePoolManager_40000106 Instance
    {
        get
        {
            if (myInstance == null)
            {
                // FindObjectOfType scans the loaded scene; if no manager exists it yields null, so
                // callers get null and the next access searches again.
                myInstance = FindObjectOfType(typeof(GamePoolManager_40000106)) as GamePoolManager_40000106;
            }
            return myInstance;
        }
    }


    public void InitAsset()
    {
    }
    

    //创建闪电池子
    public void InitThunderPool()
    {
        PrefabPool thunderBluePool = new PrefabPool(Trans_ThunderBlue);
        thunderBluePool.preloadAmount = 50;
        thunderBluePool._logMessages = false;

        // Fifty pink thunder instances are preloaded so that the first strikes do not allocate.
        PrefabPool thunderPinkPool = new PrefabPool(Trans_ThunderPink);
        thunderPinkPool.preloadAmount = 50;
        thunderPinkPool._logMessages = false;
        // Only pools passed to CreatePrefabPool are registered, so this call is what makes the
        // pink thunder prefab spawnable from ThunderSpawnPool.
        ThunderSpawnPool.CreatePrefabPool(thunderPinkPool);
    }


    //创建数字池子
    public void InitMoneyNumPool()
    {
        PrefabPool moneyNumPool = new PrefabPool(Trans_MoneyNum);
        // A single money-number prefab is preloaded with 50 instances, enough for that many
        // floating numbers on screen at once.
        moneyNumPool.preloadAmount = 50;
        moneyNumPool._logMessages = false;
        GoldNumSpawnPool.CreatePrefabPool(moneyNumPool);
    }


    //创值金币池子
    public void InitMoneyGoldPool()
    {
        // Both coin prefabs share GoldSpawnPool, with 100 instances each, so 200 coins are created
        // up front.
        PrefabPool money1Pool = new PrefabPool(Money1Assets);
        money1Pool.preloadAmount = 100;
        money1Pool._logMessages = false;
        GoldSpawnPool.CreatePrefabPool(money1Pool);

        PrefabPool money5Pool = new PrefabPool(Money5Assets);
        money5Pool.preloadAmount = 100;
        money5Pool._logMessages = false;
        GoldSpawnPool.CreatePrefabPool(money5Pool);    
    }



    //创建鱼网池子
    public void InitNetPool()
    {
        // Nets preload 30 for each default variant and 20 for each blue or red variant: 30+30+20×4
        // = 140 instances in NetSpawnPool.
        PrefabPool netSpawn_2_Pool = new PrefabPool(Trans_Net_2);
        netSpawn_2_Pool.preloadAmount = 30;
        netSpawn_2_Pool._logMessages = false;
        NetSpawnPool.CreatePrefabPool(netSpawn_2_Pool);

        PrefabPool netSpawn_3_Pool = new PrefabPool(Trans_Net_3);
        netSpawn_3_Pool.preloadAmount = 30;
        netSpawn_3_Pool._logMessages = false;
        NetSpawnPool.CreatePrefabPool(netSpawn_3_Pool);



        PrefabPool netBlue_2_Pool = new PrefabPool(Trans_NetBlue_2);
        netBlue_2_Pool.preloadAmount = 20;
        netBlue_2_Pool._logMessages = false;
        NetSpawnPool.CreatePrefabPool(netBlue_2_Pool);

        PrefabPool netBlue_3_Pool = new PrefabPool(Trans_NetBlue_3);
        netBlue_3_Pool.preloadAmount = 20;
        netBlue_3_Pool._logMessages = false;
        NetSpawnPool.CreatePrefabPool(netBlue_3_Pool);



        PrefabPool netRed_2_Pool = new PrefabPool(Trans_NetRed_2);
        netRed_2_Pool.preloadAmount = 20;
        netRed_2_Pool._logMessages = false;
        NetSpawnPool.CreatePrefabPool(netRed_2_Pool);

        PrefabPool netRed_3_Pool = new PrefabPool(Trans_NetRed_3);
        netRed_3_Pool.preloadAmount = 20;
        netRed_3_Pool._logMessages = false;
        NetSpawnPool.CreatePrefabPool(netRed_3_Pool);
    }



    public void InitBulletPool()
    {
        // Default bullets preload 50 per variant and coloured ones 25: 50+50+25×4 = 200 instances
        // in BulletSpawnPool.
        PrefabPool bullet_2_Pool = new PrefabPool(Trans_Bullet_2);
        bullet_2_Pool.preloadAmount = 50;
        bullet_2_Pool._logMessages = false;
        BulletSpawnPool.CreatePrefabPool(bullet_2_Pool);

        PrefabPool bullet_3_Pool = new PrefabPool(Trans_Bullet_3);
        bullet_3_Pool.preloadAmount = 50;
        bullet_3_Pool._logMessages = false;
        BulletSpawnPool.CreatePrefabPool(bullet_3_Pool);



        PrefabPool bulletBlue_2_Pool = new PrefabPool(Trans_BulletBlue_2);
        bulletBlue_2_Pool.preloadAmount = 25;
        bulletBlue_2_Pool._logMessages = false;
        BulletSpawnPool.CreatePrefabPool(bulletBlue_2_Pool);

        PrefabPool bulletBlue_3_Pool = new PrefabPool(Trans_BulletBlue_3);
        bulletBlue_3_Pool.preloadAmount = 25;
        bulletBlue_3_Pool._logMessages = false;
        BulletSpawnPool.CreatePrefabPool(bulletBlue_3_Pool);



        PrefabPool bulletRed_2_Pool = new PrefabPool(Trans_BulletRed_2);
        bulletRed_2_Pool.preloadAmount = 25;
        bulletRed_2_Pool._logMessages = false;
        BulletSpawnPool.CreatePrefabPool(bulletRed_2_Pool);

        PrefabPool bulletRed_3_Pool = new PrefabPool(Trans_BulletRed_3);
        bulletRed_3_Pool.preloadAmount = 25;
        bulletRed_3_Pool._logMessages = false;
        BulletSpawnPool.CreatePrefabPool(bulletRed_3_Pool);
    }

}
}
