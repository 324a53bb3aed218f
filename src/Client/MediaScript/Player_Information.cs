/*
 * Shows up to eight seat slots, each with a head sprite, a nickname label and two effect objects,
 * driven by notifications through Player_Information_Mediator. Start waits one frame before it
 * registers that mediator, and OnDestroy removes it by name. The show and hide methods index the
 * four arrays, which ResLoad fills by finding children under Information_Table. Seat indices start
 * at zero, but the child names are numbered from one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Game_12201100
{
    public class Player_Information : MonoBehaviour {

        private GameFacade facade;

        public UISprite[] Head;

        public UILabel[] NickName;

        public GameObject[] Effect1;

        public GameObject[] Effect2;

        // Use this for initialization
        private IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();
            facade = GameFacade.Instance as GameFacade;
            facade.RegisterMediator(new Player_Information_Mediator(this));
            yield return new WaitForEndOfFrame();
        }

        public void ResLoad()
        {
            Head = new UISprite[8];
            NickName = new UILabel[8];
            Effect1 = new GameObject[8];
            Effect2 = new GameObject[8];
            for (int index = 0; index < 8; index++)
            {
                // For index 0 the path is "Information_Table/Table01Head_BG/Head". FindChild
                // returns null for a missing name, and GetComponent then throws.
                Head[index] =
                    transform.FindChild("Information_Table/Table0" + (index + 1) + "Head_BG/Head").
                        GetComponent<UISprite>();
                NickName[index] =
                    transform.FindChild("Information_Table/Table0" + (index + 1) + "Nichen_BG/Label").
                        GetComponent<UILabel>();
                Effect1[index] = transform.FindChild("Information_Table/Table0" + (index + 1) + "Player_Effect1").gameObject;
                Effect2[index] = transform.FindChild("Information_Table/Table0" + (index + 1) + "Player_Effect2").gameObject;
            }
        }

        public void ShowPlayerTable(PlayerTable player, bool state)
        {
            // A null player, or one with an Index of 8 or more, is ignored.
            if (player != null && player.Index < 8)
            {
                Debug.Log("显示某座位头像:" + player.Index);
                Head[player.Index].gameObject.SetActive(state);
                // bBoy chooses the default boy or girl head sprite, and the nickname text comes
                // from iNick.
                Head[player.Index].spriteName = player.bBoy? "smalldefshowboy": "smalldefshowgril";
                NickName[player.Index].gameObject.SetActive(state);
                NickName[player.Index].text = player.iNick;
            }
        }
        public void InitAllTable()
        {
            for (int index = 0; index < 8; index++)
            {
                Head[index].gameObject.SetActive(false);
                NickName[index].text = string.Empty;
            }
        }

        public void ShowPlayerTableEffect(PlayerTable player, bool state)
        {
            if (player != null && player.Index < 8)
            {
                Debug.Log("有玩家中奖:" + player.Index);
                Effect1[player.Index].SetActive(state);
            }
        }
        public void HideAllTableEffect()
        {
            for (int index = 0; index < 8; index++)
            {
                Effect1[index].SetActive(false);
            }
        }
        // Update is called once per frame
        void Update()
        {

        }

        void OnDestroy()
        {
            // The literal here has to match Player_Information_Mediator.NAME, or the mediator
            // stays registered after this object is destroyed.
            facade.RemoveMediator("Player_Information_Mediator");
        }
    }
}
