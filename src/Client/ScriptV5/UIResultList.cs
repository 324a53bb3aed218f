/*
 * Shows up to four results in a row, each a SprizeResultItem with an icon and a multiplier. Each
 * AddResult call appends one CAR_TYPE to ResultList and then lays out all entries again according
 * to the count. One item is centred, two sit at minus and plus listX_2, three at -listX_3, 0 and
 * listX_3, and four at minus and plus listX_4 and three times listX_4, all at height -listY.
 * ClearAndInit hides every item and empties the list for the next round. Start registers
 * UIResultListMediator, and OnDestroy removes it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game_12201100
{
    public class UIResultList : MonoBehaviour
    {
        private GameFacade gameFacade;
        /// <summary>
        /// Grows by one with each AddResult and is emptied only by ClearAndInit. Its Count picks
        /// the layout case, so a fifth add before clearing matches no case and leaves the screen
        /// unchanged.
        /// </summary>
        private List<CAR_TYPE> ResultList = new List<CAR_TYPE>();
        public GameObject[] ItemObj;
        /// <summary>
        /// Layout offsets in local units that can be set in the inspector. Every item sits listY
        /// below the origin.
        /// </summary>
        public int listY = 56;
        public int listX_2 = 100;
        public int listX_3 = 160;
        public int listX_4 = 75;
        private void Start()
        {
            gameFacade = GameFacade.Instance as GameFacade;
            gameFacade.RegisterMediator(new UIResultListMediator(this));
        }

        public void AddResult( int carTypeIndex , int index = 0)
        {
            // The same int serves as the CAR_TYPE and, cast back, as the index into the Base
            // multiplier array.
            var carType = (CAR_TYPE) carTypeIndex;
            ResultList.Add( carType );

            switch ( ResultList.Count )
            {
                case 1:
                    ItemObj[0].transform.localPosition = new Vector3( 0 , -listY );
                    var item = ItemObj[0].GetComponent<SprizeResultItem>();
                    item.SetCarCB( ResultList[ 0 ] );
                    // When the blink controller reports no special prize, the first result's
                    // multiplier is its base plus the prize points; for example, a base of 5 with
                    // 20 prize points shows X25. Otherwise it shows only the base.
                    if (GameMainView_12201100.Instance.Blink_Controll.GetPrizeSpecial()==0)
                    {
                        item.SetBet(GameMainMgr_12201100.Instance.Base[(int)ResultList[0]] + GameMainView_12201100.Instance.Blink_Controll.GetPrizePoints(), true);
                    }
                    else
                    {
                        item.SetBet(GameMainMgr_12201100.Instance.Base[(int)ResultList[0]], true);
                    }
                    
                    ItemObj[0].SetActive( true );
                    break;
                case 2:
                    // Each larger case repositions the earlier items and sets their icons again,
                    // but sets the multiplier only on the newest item, so earlier items keep the
                    // text they got when they were added.
                    ItemObj[0].transform.localPosition = new Vector3( -listX_2 , -listY );
                    ItemObj[1].transform.localPosition = new Vector3( listX_2 , -listY );
                    ItemObj[0].GetComponent<SprizeResultItem>().SetCarCB( ResultList[ 0 ] );
                    ItemObj[1].GetComponent<SprizeResultItem>().SetCarCB( ResultList[ 1 ] );
                    ItemObj[1].GetComponent<SprizeResultItem>().SetBet(GameMainMgr_12201100.Instance.Base[(int)ResultList[1]], true);
                    
                    ItemObj[0].SetActive( true );
                    ItemObj[1].SetActive(true);
                    break;
                case 3:
                    ItemObj[0].transform.localPosition = new Vector3(-listX_3, -listY);
                    ItemObj[1].transform.localPosition = new Vector3( 0 , -listY );
                    ItemObj[2].transform.localPosition = new Vector3(listX_3, -listY);
                    ItemObj[0].GetComponent<SprizeResultItem>().SetCarCB( ResultList[ 0 ] );
                    ItemObj[1].GetComponent<SprizeResultItem>().SetCarCB(ResultList[1]);
                    ItemObj[2].GetComponent<SprizeResultItem>().SetCarCB( ResultList[ 2 ] );
                    ItemObj[2].GetComponent<SprizeResultItem>().SetBet(GameMainMgr_12201100.Instance.Base[(int)ResultList[2]], true);
                    ItemObj[0].SetActive( true );
                    ItemObj[1].SetActive(true);
                    ItemObj[2].SetActive(true);
                    break;
                case 4:
                    // With the default listX_4 of 75, the four items sit at -225, -75, 75 and 225,
                    // which spaces them 150 apart.
                    ItemObj[0].transform.localPosition = new Vector3(-listX_4 * 3, -listY);
                    ItemObj[1].transform.localPosition = new Vector3(-listX_4, -listY);
                    ItemObj[2].transform.localPosition = new Vector3(listX_4, -listY);
                    ItemObj[3].transform.localPosition = new Vector3(listX_4 * 3, -listY);
                    ItemObj[0].GetComponent<SprizeResultItem>().SetCarCB( ResultList[ 0 ] );
                    ItemObj[1].GetComponent<SprizeResultItem>().SetCarCB( ResultList[ 1 ] );
                    ItemObj[2].GetComponent<SprizeResultItem>().SetCarCB( ResultList[ 2 ] );
                    ItemObj[3].GetComponent<SprizeResultItem>().SetCarCB( ResultList[ 3 ] );
                    ItemObj[3].GetComponent<SprizeResultItem>().SetBet(GameMainMgr_12201100.Instance.Base[(int)ResultList[3]], true);
                    ItemObj[0].SetActive( true );
                    ItemObj[1].SetActive( true );
                    ItemObj[2].SetActive( true );
                    ItemObj[3].SetActive( true );
                    break;
            }
        }

        public void ClearAndInit()
        {
            for ( int i = 0; i < ItemObj.Length; i++)
            {
                ItemObj[ i ].SetActive( false );
                ResultList.Clear();
            }
        }
        

        // Update is called once per frame
        private void Update()
        {
        }

        private void OnDestroy()
        {
            gameFacade.RemoveMediator( "UIResultListMediator" );
        }
    }
}
