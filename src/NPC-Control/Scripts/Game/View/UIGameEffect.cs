/*
 * Plays timed effects in response to GameEffectMediator, each paired with a background music cue
 * from GameMainView_12200100. Start waits a frame and caches the label under CaiJin, then waits
 * one more second before registering the mediator, so the mediator cannot call ShowCaiJinEffect
 * before the label is cached. Each timed effect is a coroutine started by name, which lets
 * OnDestroy stop it by the same name.
 */
using System.Collections;
using UnityEngine;
namespace Game_12200100
{
    public class UIGameEffect : MonoBehaviour
    {
        public GameObject CaiJin;
        private UILabel caijinLable;
        public GameObject DasanyuanArray;
        public GameObject NormalFish;
        public GameObject[] FishList;
        // Use this for initialization
        IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();
            caijinLable = CaiJin.transform.FindChild("Label").GetComponent<UILabel>();
            yield return new WaitForSeconds(1f);

            ((GameFacade)GameFacade.Instance).RegisterMediator(new GameEffectMediator(this));
        }

        private IEnumerator CaijinRotation()
        {
            // A second call within the ten seconds starts another coroutine, and whichever
            // finishes first hides the object.
            CaiJin.SetActive(true);


            yield return new WaitForSeconds(10);

            CaiJin.SetActive(false);
        }

        private IEnumerator DSYFishEffect()
        {
            // Swaps the normal fish for the array for ten seconds, then swaps them back.
            NormalFish.SetActive(false);
            DasanyuanArray.SetActive(true);
            yield return new WaitForSeconds(10);

            DasanyuanArray.SetActive(false);
            NormalFish.SetActive(true);
        }

        private IEnumerator DSXFishEffect()
        {
            NormalFish.SetActive(false);
            DasanyuanArray.SetActive(true);
            yield return new WaitForSeconds(10);

            DasanyuanArray.SetActive(false);
            NormalFish.SetActive(true);
        }

        public void ShowCaiJinEffect(int caijinEffect)
        {
            GameMainView_12200100.Instance.PlayBGM("CAIJIN_BG");
            // The amount follows a star, so 500 displays as *500.
            caijinLable.text = "*"+caijinEffect.ToString();
            StartCoroutine("CaijinRotation");
        }
        public void ShowDSYFishEffect()
        {
            GameMainView_12200100.Instance.PlayBGM("DSYDSX_BG");
            StartCoroutine("DSYFishEffect");
        }
        public void ShowDSXFishEffect()
        {
            GameMainView_12200100.Instance.PlayBGM("DSYDSX_BG");
            StartCoroutine("DSXFishEffect");
        }
        public void ShowDoubleEffect()
        {
            // Only the music changes; no object is toggled.
            GameMainView_12200100.Instance.PlayBGM("FanBei_BG");

        }

        public void ShowAllFish(bool isShow)
        {
            foreach (GameObject gameObject in FishList)
            {
                if (gameObject != null)
                {
                    gameObject.SetActive(isShow);
                }
            }
        }
        // Update is called once per frame
        void Update()
        {
        }
        void OnDestroy()
        {
            // Stopping by string name works only because each coroutine was started by the same
            // string.
            StopCoroutine("CaijinRotation");
            StopCoroutine("DSYFishEffect");
            StopCoroutine("DSXFishEffect");
            ((GameFacade) GameFacade.Instance).RemoveMediator("GameEffectMediator");
        }
    }
}
