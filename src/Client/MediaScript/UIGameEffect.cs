/*
 * Plays timed bonus effects and background music on calls from GameEffectMediator. Start waits one
 * frame and finds the label under CaiJin, then waits another second before it registers the
 * mediator. The bonus effect and the two fish effects each run a coroutine that shows an object
 * for ten seconds and then restores the earlier state. These coroutines are started by name so
 * that OnDestroy can stop them by the same names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Game_12201100
{
    public class UIGameEffect : MonoBehaviour {
        public GameObject CaiJin;
        private UILabel caijinLable;
        public GameObject DasanyuanArray;
        public GameObject NormalFish;
        public GameObject[]  FishList;

	    IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();
            // CaiJin has to have a child named "Label"; otherwise FindChild returns null and
            // GetComponent throws.
            caijinLable = CaiJin.transform.FindChild("Label").GetComponent<UILabel>();
            yield return new WaitForSeconds(1);
            GameFacade.Instance.RegisterMediator(new GameEffectMediator(this));
	    }
        private IEnumerator CaijinRotation()
        {
            CaiJin.SetActive(true);
            yield return new WaitForSeconds(10);
            CaiJin.SetActive(false);
        }
        private IEnumerator DSYFishEffect()
        {
            // The normal fish are hidden while the array object is shown, and the two are swapped
            // back after ten seconds.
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
        //三江： FanBei_BG  大三元： DSYDSX_BG 财金特效开始出来： CAIJIN_BG
        public void ShowCaiJinEffect( int caijinEffect )
        {
            GameMainView_12201100.Instance.PlayBGM("CAIJIN_BG");
            // An argument of 5 makes the label read "*5".
            caijinLable.text = "*" + caijinEffect;
            StartCoroutine("CaijinRotation");
        }
        public void ShowDSYFishEffect( )
        {
            GameMainView_12201100.Instance.PlayBGM("DSYDSX_BG");
            StartCoroutine("DSYFishEffect");
        }
        public void ShowDSXFishEffect()
        {
            GameMainView_12201100.Instance.PlayBGM("DSYDSX_BG");
            StartCoroutine("DSXFishEffect");
        }
        public void ShowDoubleEffect()
        {
            GameMainView_12201100.Instance.PlayBGM("FanBei_BG");
        }
        //显示隐藏所有鱼
        public void ShowAllFish( bool isShow )
        {
            foreach ( var item in FishList )
            {
                // Null entries in FishList are skipped, so empty slots in the inspector array
                // cause no error.
                if ( item != null )
                {
                    item.SetActive( isShow );
                }
            }
        }

	    // Update is called once per frame
	    void Update () {
	
	    }
        void OnDestroy()
        {
            StopCoroutine("CaijinRotation");
            StopCoroutine("DSYFishEffect");
            StopCoroutine("DSXFishEffect");
            GameFacade.Instance.RemoveMediator("GameEffectMediator");
        }
    }
}
