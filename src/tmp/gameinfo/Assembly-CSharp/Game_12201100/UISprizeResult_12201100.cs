/*
 * Settlement panel for the round. Start registers a SprizeResultMediator with the GameFacade and
 * looks up the child objects, and OnDestroy removes that mediator by name. ShowSprize reads the
 * player's 15 bet amounts from the main view's chip labels. It then picks a layout by PrizeSpecial
 * and fills each SprizeResultItem with a result, its amount and whether the player bet on it.
 * Enabling the TweenPosition starts a slide; when it finishes, DefenAnimation counts the score
 * label up to PlayerScore over about one second.
 */
using UnityEngine;
using System.Collections;

namespace Game_12201100
{
	//精英牛牛结算界面
	public class UISprizeResult : MonoBehaviour {

		private GameFacade facade;
		//	//背景按钮
		private GameObject OBJ_BlackCollider;
		//结算标题
		private GameObject OBJ_KJJG_Title;

		//对方得分
		private GameObject OBJ_UI_JS_DF;
		private GameObject OBJ_Label_DF;

		//开奖结果信息
		//下桌倒庄
		public GameObject SPRITE_2;
		//上桌
		public GameObject SPRITE_4;
		//上庄
		public GameObject SPRITE_5;


		private UISprite SPRITE_CB;
		private UISprite SPRITE_ZXH;

		private UILabel Label_DF;

		private TweenPosition TPosition;

		private int playerScore = 100000;
		//特殊情况押注区域
		public int PrizeSpecial = -99;

		#region 自定义的方法
		/// <summary>
		/// 资源加载
		/// </summary>
		public void ResLoad()
		{
			OBJ_BlackCollider = transform.FindChild("BlackCollider").gameObject;
			
			if(OBJ_BlackCollider == null)
			{
				Debug.LogError("加载资源失败OBJ_BlackCollider");
			}
			OBJ_KJJG_Title = transform.FindChild("UI_KJJG_Title").gameObject;
			
			if(OBJ_KJJG_Title == null)
			{
				Debug.LogError("加载资源失败OBJ_KJJG_Title");
			}
			OBJ_UI_JS_DF = transform.FindChild("UI_JS_DF").gameObject;
			if(OBJ_UI_JS_DF == null)
			{
				Debug.LogError("加载资源失败OBJ_UI_JS_DF");
			}
			OBJ_Label_DF = transform.FindChild("Label_DF").gameObject;
			if(OBJ_Label_DF == null)
			{
				Debug.LogError("加载资源失败OBJ_Label_DF");
			}

			// ResLoad must run before ShowSprize, because TPosition and Label_DF are used there
			// without null checks.
			TPosition = transform.GetComponent<TweenPosition>();

			Label_DF = OBJ_Label_DF.GetComponent<UILabel>();
			// The tween stays off until ShowSprize enables it, and its finish callback starts the
			// score count.
			TPosition.enabled = false;

			TPosition.SetOnFinished(DefenAnimation);
		}
		#endregion

		#region 初始化与游戏线程
		void Start () 
		{
			facade = GameFacade.Instance as GameFacade;
			facade.RegisterMediator(new SprizeResultMediator(this));

			ResLoad();
		}

		void Update () {
		
		}
		#endregion

		#region 显示

		public void ShowGameObject(bool state)
		{
			if(OBJ_BlackCollider != null)
			{
				OBJ_BlackCollider.SetActive(state);
			}
			if(OBJ_KJJG_Title != null)
			{
				OBJ_KJJG_Title.SetActive(state);
			}
			if(OBJ_UI_JS_DF != null)
			{
				OBJ_UI_JS_DF.SetActive(state);
			}
			if(OBJ_Label_DF != null)
			{
				OBJ_Label_DF.SetActive(state);
			}
			// Only the layout matching PrizeSpecial is toggled: 3 maps to SPRITE_5 (four cars), 1
			// to SPRITE_4 (three cars), and anything else, including the initial -99, to SPRITE_2.
			switch(PrizeSpecial)
			{
			case 3:
				if(SPRITE_5 != null)
				{
					SPRITE_5.SetActive(state);
				}
				break;
			case 1:
				if(SPRITE_4 != null)
				{
					SPRITE_4.SetActive(state);
				}
				break;
			case 0:
			case 4:
			default:
				if(SPRITE_2 != null)
				{
					SPRITE_2.SetActive(state);
				}
				break;
			}
			// Hiding turns off all three layouts whatever PrizeSpecial is, so a layout from an
			// earlier round does not stay visible, and rewinds the tween for the next show.
			if(!state)
			{
				if(TPosition != null)
				{
					TPosition.ResetToBeginning();
				}
				if(SPRITE_2 != null)
				{
					SPRITE_2.SetActive(state);
				}
				if(SPRITE_4 != null)
				{
					SPRITE_4.SetActive(state);
				}
				if(SPRITE_5 != null)
				{
					SPRITE_5.SetActive(state);
				}
			}
		}

		private bool CheckBet(CAR_TYPE type,int[] mMyBet)
		{
			if(mMyBet == null)
			{
				Debug.LogError("Error:没有找到你的信息");
				return false;
			}
			// A car type indexes the bet list directly by its enum value.
			if(mMyBet[(int)type]> 0)
			{
				return true;
			}
			return false;
		}

		private bool CheckRRPBet(RRP_TYPE type,int [] mMyBet)
		{
			if(mMyBet == null)
			{
				Debug.LogError("Error:没有找到你的信息");
				return false;
			}
			// Red/black/tie bets sit after the car slots at offset 12, so an RRP value of 1 reads
			// MyBetList[13].
			if(mMyBet[(int)type+12] > 0)
			{
				return true;
			}
			return false;
		}
		
		//显示结算界面
		public void ShowSprize(SprizeResult result)
		{
			// Hiding happens before PrizeSpecial changes, so the previous round's layout is the
			// one switched off.
			ShowGameObject(false);

			if(result == null)
			{
				Debug.LogError("SprizeResult 显示结算界面");
				return;
			}
			PrizeSpecial = result.PrizeSpecial;
			int [] MyBetList = new int[15];
			for(int i = 0;i < 15;i++)
			{
				// When a label fails to parse, TryParse leaves its slot at 0, and that area counts
				// as not bet.
				if(!int.TryParse(GameMainView_12201100.Instance.XiaZhuChipList[i].text,out MyBetList[i]))
				{
					Debug.LogError("Error:查找当前下注表错误：" +i);
					NGUIDebug.Log("Error:查找当前下注表错误："+ i);
				}
			}

			// Shown again after PrizeSpecial is updated, so the layout that matches this round is
			// activated.
			ShowGameObject(true);
			switch(PrizeSpecial)
			{
			case 0:
			case 4:
			default:
			{
				SprizeResultItem t1 = SPRITE_2.transform.FindChild("UI_JS_CB_BG1").GetComponent<SprizeResultItem>();
				t1.SetCarCB(result.type1);
				t1.SetBet(result.BetCar1,CheckBet(result.type1,MyBetList));
				SprizeResultItem t3 = SPRITE_2.transform.FindChild("UI_JS_ZXH_BG").GetComponent<SprizeResultItem>();
				t3.SetRRP(result.rrp);
				t3.SetBet(result.BetRRp,CheckRRPBet(result.rrp,MyBetList));
				break;
			}
			case 3:
			{
				SprizeResultItem t1 = SPRITE_5.transform.FindChild("UI_JS_CB_BG1").GetComponent<SprizeResultItem>();
				SprizeResultItem t2 = SPRITE_5.transform.FindChild("UI_JS_CB_BG2").GetComponent<SprizeResultItem>();
				SprizeResultItem t3 = SPRITE_5.transform.FindChild("UI_JS_CB_BG3").GetComponent<SprizeResultItem>();
				SprizeResultItem t4 = SPRITE_5.transform.FindChild("UI_JS_CB_BG4").GetComponent<SprizeResultItem>();
				t1.SetCarCB(result.type1);
				t2.SetCarCB(result.type2);
				t3.SetCarCB(result.type3);
				t4.SetCarCB(result.type4);
				
				t1.SetBet(result.BetCar1,CheckBet(result.type1,MyBetList));
				t2.SetBet(result.BetCar2,CheckBet(result.type2,MyBetList));
				t3.SetBet(result.BetCar3,CheckBet(result.type3,MyBetList));
				t4.SetBet(result.BetCar4,CheckBet(result.type4,MyBetList));
				
				SprizeResultItem t5 = SPRITE_5.transform.FindChild("UI_JS_ZXH_BG").GetComponent<SprizeResultItem>();
				t5.SetRRP(result.rrp);
				t5.SetBet(result.BetRRp,CheckRRPBet(result.rrp,MyBetList));
				
				break;
			}
			case 1:
			{
				SprizeResultItem t1 = SPRITE_4.transform.FindChild("UI_JS_CB_BG1").GetComponent<SprizeResultItem>();
				SprizeResultItem t2 = SPRITE_4.transform.FindChild("UI_JS_CB_BG2").GetComponent<SprizeResultItem>();
				SprizeResultItem t3 = SPRITE_4.transform.FindChild("UI_JS_CB_BG3").GetComponent<SprizeResultItem>();
				
				t1.SetCarCB(result.type1);
				t2.SetCarCB(result.type2);
				t3.SetCarCB(result.type3);
				
				t1.SetBet(result.BetCar1,CheckBet(result.type1,MyBetList));
				t2.SetBet(result.BetCar2,CheckBet(result.type2,MyBetList));
				t3.SetBet(result.BetCar3,CheckBet(result.type3,MyBetList));
				
				SprizeResultItem t4 = SPRITE_4.transform.FindChild("UI_JS_ZXH_BG").GetComponent<SprizeResultItem>();
				t4.SetRRP(result.rrp);
				t4.SetBet(result.BetRRp,CheckRRPBet(result.rrp,MyBetList));
				
				break;
			}

			}
			// The score is stored for BlinkDefen, and the label starts at 0. Enabling the tween
			// starts the slide whose finish triggers the count-up.
			playerScore = result.PlayerScore;
			Label_DF .text = "0";
			TPosition.enabled = true;
		}

		//爆灯动画
		public void DefenAnimation( )
		{
			ShowGameObject(true);
			StartCoroutine(BlinkDefen());

		}
		//爆灯协程
		private IEnumerator BlinkDefen( ) 
		{
			// Waits for the end of the frame so the panel shown by DefenAnimation is active before
			// the label updates.
			yield return new WaitForEndOfFrame();
			
			bool isLoop = true;
			float t  = 0.0f ;
			int value = 0;
			while(isLoop)
			{
				t += Time.deltaTime;
				// t is elapsed seconds, and Lerp clamps t to 1. With playerScore at 100000 and t
				// at 0.5, the label shows 50000. A negative score counts down from 0 the same way.
				value = (int)Mathf.Lerp(0,playerScore,t);
				// After one second the loop ends, and the last write uses value, which Lerp has
				// clamped to the end score.
				if(t > 1.0f)
				{
					isLoop = false;
					Label_DF.text = playerScore.ToString();
				}
				Label_DF.text = value.ToString();
				yield return new WaitForEndOfFrame();
			}
		}

		#endregion

		#region 销毁

		void OnDestroy()
		{
			// facade is assigned in Start, so this relies on Start having run.
			facade.RemoveMediator("SprizeResultMediator");
		}

		#endregion
	}
}
