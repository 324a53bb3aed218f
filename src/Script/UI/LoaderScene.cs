/*
 * Once the shared Loading instance reports that no update is needed, starts the background music
 * and an additive async load of the Hall scene, doing so a single time. When that load finishes
 * and Loading reports the hall ready, this loader destroys itself and frees unused assets.
 */
using UnityEngine;

public class LoaderScene : MonoBehaviour
{
    float LoadLevelTime;
    public UIButton UIBtn_Background;
    void Start()
    {
        Debug.Log("Loading scene complete  time:" + Time.realtimeSinceStartup);
    }
    void OnBtnBackgroundPress()
    {
        LoadLevelTime = 0;
    }
    AsyncOperation async;
    bool IsLoadGame = false;
    /// <summary>
    /// LoadLevelTime starts at zero and only counts down, so the first gate opens as soon as the
    /// load has begun.
    /// </summary>
    void Update()
    {
        LoadLevelTime -= Time.deltaTime;


        if (LoadLevelTime <= 0 && (async != null))
        {
            // HasLoadHallFinish is cleared before the self-destroy so the shared flag does not
            // carry over to a later loader.
            if (async.progress >= 1 && Loading.Instance.HasLoadHallFinish)
            {
                Debug.Log("跳转场景 Hall");
                Loading.Instance.HasLoadHallFinish = false;
                Object.Destroy(gameObject);
                Resources.UnloadUnusedAssets();
             }
        }

        if (!Loading.Instance.IsNeedUpdate && (!Loading.Instance.IsNeedResUpdate) && (!Loading.Instance.IsMustUpdate))
        {
            if (!IsLoadGame)
            {
                // Setting this flag first keeps later frames from starting a second load or a
                // second music coroutine.
                IsLoadGame = true;
                StartCoroutine(Loading.Instance.PlayBGMusic(GameSet.BGMusicVolume));
            
                async = Application.LoadLevelAdditiveAsync("Hall");
            }            
        }
    }
    void DestroyGameOject()
    {
        Object.Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }
}
