/*
 * Game-specific manager for one table game. It initializes the shared GameBase in Awake, keeps
 * UserInfos in step with seat changes, and forwards seating, incoming game data, volume resets and
 * bank money to the GameUIManager_11000800 singleton. Several overrides only call the base class.
 * When the local user sits down, it asks the server for config info and the gift package and marks
 * that seat as the owner in the UI. Both this class and the UI manager are reached through lazily
 * resolved singletons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using IniParse;
using IniParse.Configuration;

using UnityEngine.UI;
using GameFramework.Helpers;
using GameFramework;
using GameFramework.Core;
using DG.Tweening;

namespace Game_11000800
{
    public class GameManager_11000800 : GameBase
    {
        [HideInInspector]
        public bool IsReceiveData = false;
        [HideInInspector]
        public bool HasReceiveConfigData = false;
        [HideInInspector]
        public bool HasReceiveSenceData = false;
        [HideInInspector]
        public bool IsLoadingFinish = false;
        [HideInInspector]
        public bool IsGameBegin = false;
        #region Connect Net
        [HideInInspector]
        public bool IsEnoughMoneyOnStart = true;
        // Use this for initialization
        void Awake()
        {
            // Base-class setup runs in Awake, so it is finished before Start runs on this object.
            GameBase_Init();
        }

        IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();
        }

        #region GameBase，重载虚方法
        public override void Action_ShowUserInfo()
        {
            base.Action_ShowUserInfo();
        }

        public override void HandlePaoDian(NetMessageHead headStruct, Byte[] mainData)
        {
            base.HandlePaoDian(headStruct, mainData);
        }

        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            base.Action_UserSit(userInfo);

            // UserInfos is indexed by the zero-based desk station, while every UI call below takes
            // station + 1. For example, station 0 is UI seat 1.
            this.UserInfos[userInfo.iDeskStation] = userInfo;

            // Only the local player's own sit-down triggers the data requests and the owner
            // marker. Other players only update their seat display.
            if (userInfo.uiUserID == CommonBase._MyUserInfo.uiUserID)
            {
                Debug.Log("玩家坐下！！！！ 2222222222");
                SendGameData((Int32)MSG_GameData.MSG_GR_S_GameData.ConfigInfo, 1);
                SendGameData(180, 1);//游戏礼包
                GameUIManager_11000800.Instance.ShowOwner(userInfo.iDeskStation + 1);
            }

            // bBoy reaches the UI as 1 for true and 0 for false.
            Byte sex = (Byte)(userInfo.bBoy ? 1 : 0);
            GameUIManager_11000800.Instance.UpdateUIPlayer(userInfo.iDeskStation + 1, true, userInfo.szNickName, sex);
        }

        public override void Action_UserLeft(SUserBaseInfo userInfo)
        {
            base.Action_UserLeft(userInfo);
            // Clearing the slot and showing the UI seat as empty, with a null name and sex 0,
            // undoes what Action_UserSit set.
            this.UserInfos[userInfo.iDeskStation] = null;
            GameUIManager_11000800.Instance.UpdateUIPlayer(userInfo.iDeskStation + 1, false, null, 0);
        }

        public override void Action_LeftGame()
        {
            base.Action_LeftGame();

        }

        public override void Action_UserCut(int deskStation)
        {
            base.Action_UserCut(deskStation);
        }

        public override void Action_RefleshUserInfo(SUserBaseInfo userInfo)
        {
            base.Action_RefleshUserInfo(userInfo);
        }

        /// <summary>
        /// 数据收集
        /// </summary>
        /// <param name="headStruct"></param>
        /// <param name="mainData"></param>
        public override void HandleData(NetMessageHead headStruct, Byte[] mainData)
        {
            // The warning is logged only for MSG_S_C_MAX. Every message, this one included, is
            // then passed to the UI manager unchanged.
            if (headStruct.dwAssistantID == (UInt32)ASS_GAME_MSG_TYPE.MSG_S_C_MAX)
            {
                Debug.LogWarning("游戏开始：" + (ASS_GAME_MSG_TYPE)headStruct.dwAssistantID);
            }

            GameUIManager_11000800.Instance.HandleGameData(headStruct, mainData);
        }

        #endregion

        #region 升级

        public void Action_UpateExpLevel(MSG_GR_UpdateLevel updateExpLevelInfo)
        {
        }

        #endregion



        #region 主UI动画表现

        /// <summary>
        /// 重新设置背景音乐音量
        /// </summary>
        public override void Action_ResetBGVolume()
        {
            GameUIManager_11000800.Instance.ChangeMusicVolome();
        }
        #endregion


        #region 隔三差五提示反馈加入列表
        // 加入列表反馈
        void JoinDeskInterval()
        {
        }
        #endregion

        #region 发送同意创建房间反馈

        public void Action_UserAgree(MSG_GR_R_UserAgree msg)
        {

            Debug.Log("游戏同意, DeskNO: " + msg.bDeskNO + " DeskStation: " + msg.bDeskStation + " AgreeGame: " + msg.bAgreeGame);
        }
        #endregion

        #region 进入队列
        public void Action_Join_Queue()
        {
        }
        #endregion

        #region 检测银行
        public override void CheckBankMoney(int money)
        {
            // SetMoney += money reads the current value and writes back the sum, so the argument
            // acts as a change rather than a new balance, and a negative amount lowers it.
            GameUIManager_11000800.Instance.SetMoney += money;
        }
        #endregion

        #region 队列反馈
        public void Action_Requeue()
        {
        }
        #endregion

        #region 显示玩家详细信息
        public void ShowUserInfo()
        {
            Debug.Log("GameManager  ShowUserInfo");

            m_GameUIManager.RefreshUserInfo(null);
        }

        IEnumerator IDChangeDesk()
        {
            yield return new WaitForSeconds(1f);
        }

        #endregion


        #region sync message  : chat  
        public void Action_NormalChat(MSG_GR_RS_NormalTalk talkMsg)
        {
        }
        #endregion
        #endregion
        #region properties

        /// <summary>
        /// Returns the UI singleton afresh on each access instead of caching it here.
        /// </summary>
        GameUIManager_11000800 m_GameUIManager
        {
            get { return GameUIManager_11000800.Instance; }
        }
        #endregion

        private static GameManager_11000800 myInstance;
        public static GameManager_11000800 Instance
        {
            get
            {
                // The scene is searched only while the cached reference is null, which in Unity
                // also holds after the object is destroyed. If no instance exists, null is
                // returned and the search repeats on the next call.
                if (myInstance == null)
                {
                    myInstance = FindObjectOfType(typeof(GameManager_11000800)) as GameManager_11000800;
                }

                return myInstance;
            }
        }


    }


}
