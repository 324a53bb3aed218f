/*
 * Drives game 12101100 on top of GameBase. Awake sets up the base, and Start begins listening one
 * frame later. HandleData routes each game message by its assistant ID to the matching
 * GameUIManager_12101100 method. When the player sits down, a request for game info goes out; the
 * ASS_GAMEINFO reply marks the data as received, closes the loading scene and starts background
 * music. Room notices about user info and low money go to the UI, and removal for lack of money
 * ends the game.
 */
using UnityEngine;
using System.Collections;

namespace Game_12101100
{
    /// <summary>
    /// 游戏 12101100 的管理类：自己坐下后请求游戏信息，把游戏消息(ConstDefine 的 ASS_MSG_TYPE)交给界面 GameUIManager_12101100，
    /// 房间的通知(金币变化、钱不够、被请出)交给界面或离开游戏
    /// </summary>
    public class GameManager_12101100 : GameBase
    {
        /// <summary>
        /// 收到了游戏信息；重连W服务器前置为 false
        /// </summary>
        [HideInInspector]
        public bool IsReceiveData = false;

        private static GameManager_12101100 myInstance;

        public static GameManager_12101100 Instance
        {
            get
            {
                if (myInstance == null)
                {
                    myInstance = FindObjectOfType(typeof(GameManager_12101100)) as GameManager_12101100;
                }
                return myInstance;
            }
        }

        /// <summary>
        /// The UI singleton is read again on every use and never stored here.
        /// </summary>
        GameUIManager_12101100 m_GameUIManager
        {
            get { return GameUIManager_12101100.Instance; }
        }

        void Awake()
        {
            GameBase_Init();
        }

        /// <summary>
        /// 界面初始化(Start)之后开始接收游戏消息
        /// </summary>
        IEnumerator Start()
        {
            // WaitForEndOfFrame resumes after the current frame has finished, which is after the
            // Start calls run in that frame.
            yield return new WaitForEndOfFrame();
            GameBase_StartListenData();
        }

        public override void HandleData(NetMessageHead headStruct, byte[] mainData)
        {
            // Assistant IDs not listed here are dropped without any effect.
            switch ((ASS_MSG_TYPE)headStruct.dwAssistantID)
            {
                // ASS_GAMEINFO_1 only fills the UI and leaves IsReceiveData and the loading scene
                // unchanged.
                case ASS_MSG_TYPE.ASS_GAMEINFO_1:
                    m_GameUIManager.SetGameInfo_1(mainData);
                    break;
                case ASS_MSG_TYPE.ASS_GAMEINFO:
                    IsReceiveData = true;
                    m_GameUIManager.SetGameInfo(mainData);
                    GameBase_HideGameLoadingScene();
                    m_GameUIManager.PlayBackgroundMusic(true);
                    break;
                case ASS_MSG_TYPE.ASS_PLAYER_ASK:
                    m_GameUIManager.SetRunData(mainData);
                    break;
                case ASS_MSG_TYPE.ASS_UPDATE_POOL:
                    m_GameUIManager.UpdatePool(mainData);
                    break;
                case ASS_MSG_TYPE.ASS_GUESSCARDCOLOR:
                    m_GameUIManager.SetColorCardData(mainData);
                    break;
                case ASS_MSG_TYPE.ASS_GUESSCARDCOLOR_ERROR:
                    m_GameUIManager.SetGuessColorError(mainData);
                    break;
                case ASS_MSG_TYPE.ASS_USER_CARD_LIST:
                    m_GameUIManager.UpdateUserCard(mainData);
                    break;
            }
        }

        /// <summary>
        /// 自己坐下：请求游戏信息
        /// </summary>
        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            // Other players sitting down are ignored, so the request is sent only for the player's
            // own sit-down.
            if (userInfo.uiUserID == MyUserInfo.uiUserID)
            {
                SendGameData((int)MAIN_MSG_TYPE.MDM_GM_GAME_FRAME, (int)ASS_MSG_TYPE.ASS_GM_GAME_INFO);
            }
        }

        public override void Action_RefleshUserInfo(SUserBaseInfo userInfo)
        {
            m_GameUIManager.UpdateUserInfo();
        }

        public override void Action_NO_MONEY_NOTI_GAME()
        {
            m_GameUIManager.NoMoneyNoteGame();
        }

        public override void Action_NoMoneyTickRoom()
        {
            // Being removed for lack of money leaves the game, while Action_NO_MONEY_NOTI_GAME
            // only passes a notice to the UI.
            GameBase_QuitGame();
        }
    }
}
