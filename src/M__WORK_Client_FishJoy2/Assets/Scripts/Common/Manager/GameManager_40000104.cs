/*
 * Runs the client side of a fish-shooting table. Start hands 19 handlers for MSG_MAIN_BUYU
 * sub-messages to M.Instance.RegisterM, HandleData passes each incoming packet to
 * M.Instance.call_M_D, and OnDestroy calls RemoveM with the same 19 keys. The handlers cut raw
 * byte packets into a fixed-size header struct plus a trailing array of structs, then drive
 * GameUIManager_40000104: its player groups, fish dictionary, hit and gold animations. Ordinary
 * fish traces are parsed into FishByteDataList and special traces are queued raw in
 * SpecailFishByteDataList; the IEParseFishData coroutine takes up to one entry from each queue
 * every 0.15 seconds, but only while the UI's FishStopTime is not positive. Fish formations come
 * instead from an XML file named by the change-scene packet, which LoadFishXml reads and spawns
 * through delayed coroutines, and every point list is mapped from a 1440 by 900 grid to centred
 * design coordinates and smoothed by SetFishMovePointList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DaltaRia;
using System;
using System.Security;
using Mono.Xml;
using Game_Fish;
using UnityEngine.UI;
using System.Linq;
using GameResLoad;


namespace Game_40000104
{
    /// <summary>
    /// A scene component reached through Instance. Fields marked NonSerialized or HideInInspector
    /// hold runtime state that the packet handlers set, so values typed into the editor do not
    /// matter for them.
    /// </summary>
    public class GameManager_40000104 : GameBase
    {
        [NonSerialized]
        public CMD_S_CONFIG_INFO ConfigData;            //服务器第一次发下的配置信息
        [NonSerialized]
        public byte MyGunLevel;                         //我的炮等级
        [NonSerialized]
        public GameState CurrentGameState = GameState.GameState_Init;  //当前游戏状态
        [NonSerialized]
        public ushort BulletIDControl = 1;              //子弹ID

        /// <summary>
        /// A first-in, first-out queue of parsed ordinary traces. ParseFishTrace appends to it,
        /// IEParseFishData removes entries from the front one per tick, and
        /// RemoveOnFishByteDataList, RemoveSaemKindOnFishList and DestroyAllFish drop entries
        /// before they are spawned.
        /// </summary>
        public List<FishDataS> FishByteDataList = new List<FishDataS> ();    //解析一个鱼轨迹，以便时间错开后生成
        /// <summary>
        /// Holds whole special-trace packets exactly as received. They are only split and turned
        /// into fish when IEParseFishData hands them to ParseSpecialFishTrace.
        /// </summary>
        public List<byte[]> SpecailFishByteDataList = new List<byte[]> ();    //解析一个鱼轨迹，以便时间错开后生成
        /// <summary>
        /// These three byte sizes are computed in Awake from the struct layouts. They are the
        /// offsets at which trace packets are split into a header and a point array, so any change
        /// to those structs changes the split points.
        /// </summary>
        int TraceLength;                                //描述一个轨迹头部的所占字节数
        int PointLength;                                //一个轨迹点的字节数
        int SpecialTraceLength;                         //一个特殊鱼轨迹服务器读取到的字节数
        /// <summary>
        /// Replaced by the decoded name in SUB_S_CHANGE_SCENE. LoadFishXml adds ".xml" when the
        /// suffix is missing and refuses any name that contains a slash or backslash.
        /// </summary>
        string FishTraceXmlFile = "Temp.xml";           //当前鱼场景xml
        /// <summary>
        /// Set from the change-scene packet. LoadFishXml compares it with the root element's
        /// version attribute, and on a mismatch it logs an error and spawns no formation.
        /// </summary>
        int FileVersion = 1;                            //鱼场景xml版本

        /// <summary>
        /// When this is true, OnApplicationQuit cancels the application quit and opens the
        /// settlement screen instead. This file only reads the flag.
        /// </summary>
        [HideInInspector] public bool IsLoadingFinish; //场景是否加载好了

        [HideInInspector] public bool IsGameBegin = false;  //游戏是否开始

        /// <summary>
        /// Recomputed on every config packet by comparing the player's money with
        /// ConfigData.iClientLessMoneyTip.
        /// </summary>
        [HideInInspector] public bool IsEnoughMoneyOnStart = true;  //进来是是否开始提示金币不足

        /// <summary>
        /// Set to true by SUB_S_CONFIG_INFO, and nothing in this file resets it.
        /// </summary>
        [HideInInspector] public bool HasReceiveConfigData;  //缓存标示_配置信息

        /// <summary>
        /// Set to true by LoadGameScene once the background has loaded and the state has been
        /// applied.
        /// </summary>
        [HideInInspector] public bool HasReceiveSenceData;  //缓存标示_场景状态信息

        /// <summary>
        /// This file only reads the flag. While it is false, OnApplicationQuit goes on to the base
        /// call and the settlement handling.
        /// </summary>
        bool IsQuitGame = false;

        public MSG_PaoDian_Config PaoDian_Config;   //跑点配置

        public MSG_PaoDian_UserData PaoDian_UserData;   //跑点统计数据

        [HideInInspector] public float PaoDianLeftTime = 0;   //跑点——是否展示


        /// <summary>
        /// Looks up GameUIManager_40000104.Instance on every access rather than keeping a cached
        /// copy, so it follows whatever that singleton currently returns.
        /// </summary>
        GameUIManager_40000104 m_GameUIManager
        {
            get
            {
               
                return GameUIManager_40000104.Instance;
            }
        }

        private static GameManager_40000104 myInstance;
        /// <summary>
        /// Finds the component in the scene the first time it is needed and caches it. While no
        /// such component exists, FindObjectOfType returns null and the search runs again on each
        /// access.
        /// </summary>
        public static GameManager_40000104 Instance
        {
            get
            {
                if (myInstance ==null)
                {
                    myInstance = FindObjectOfType(typeof(GameManager_40000104)) as GameManager_40000104;
                }
                return myInstance;
            }
        }

        /// <summary>
        /// The design resolution. ScreenPointToRealPoint and its inverse scale against these sizes
        /// and centre on half of them, so with 1136 by 640 the centre is at 568 by 320.
        /// </summary>
        public float ResolutionWidth = 1136f;                 //设计宽度
        public float ResolutionHeigth = 640f;                //设计高度

        /// <summary>
        /// Runs before Start, so the three trace lengths are ready before the parse coroutine
        /// starts and before any trace packet can be split.
        /// </summary>
        void Awake()
        {
            TraceLength = DataParse.GetStructLength<CMD_S_FishTrace>();
            PointLength = DataParse.GetStructLength<FishTracePoint>();
            SpecialTraceLength = DataParse.GetStructLength<CMD_S_FishSpecialTrace1>();
        }

        /// <summary>
        /// Each handler is registered under MSG_MAIN_BUYU and its own assistant id. Any handler
        /// added here needs a matching RemoveM in OnDestroy.
        /// </summary>
        void Start()
        {
            //地图数据
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_GAME_SCENE, SUB_S_GAME_SCENE);
            //配置数据
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_CONFIG_INFO, SUB_S_CONFIG_INFO);
            //切换场景
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_CHANGE_SCENE, SUB_S_CHANGE_SCENE);
            //发炮
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_USER_SHOOT, SUB_S_USER_SHOOT);
            //击中鱼
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_HIT_FISH, SUB_S_HIT_FISH);
            //金钱更新
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_MONEY_NOTIFY, SUB_S_MONEY_NOTIFY);
            //更新鱼的轨迹
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_TRACE_POINT, SUB_S_TRACE_POINT);
            //生成特殊鱼  生成鱼潮类型1
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_SPECIAL_TRACE1, SUB_S_SPECIAL_TRACE1);
            //生成特殊鱼  生成鱼潮类型2
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_SPECIAL_TRACE2, SUB_S_SPECIAL_TRACE2);
            //炮的能量回复和炸弹引爆范围修改
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_CANNON_EN_ZL, SUB_S_CANNON_EN_ZL);
            //锁定状态
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_LOCK_FISH_NOTIFY, SUB_S_LOCK_FISH_NOTIFY);
            //捕获鱼个数等
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_FISH_CAPTURED_COUNT, SUB_S_FISH_CAPTURED_COUNT);
            //天地以内所有的鱼
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_SEND_PARTBOMB_KILLED_LT, SUB_S_SEND_PARTBOMB_KILLED_LT);
            //龙啸九天抓鱼ID列表
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_LXJT_GET_CAPTURE_FISH_LIST, SUB_S_LXJT_GET_CAPTURE_FISH_LIST);
            //龙啸九天捕捉鱼
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_LXJT_DO_CAPTURE_FISH, SUB_S_LXJT_DO_CAPTURE_FISH);
            //宝箱击中鱼
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_BAOXIANG_HIT_FISH, SUB_S_BAOXIANG_HIT_FISH);
            //宝箱炸弹爆炸
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_BAOXIANG_BALL_BAOZHA, SUB_S_BAOXIANG_BALL_BAOZHA);
            //天鹅打死鱼
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_TIANE_HIT_FISH, SUB_S_TIANE_HIT_FISH);
            //机器人射击
            M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_ROBOT_SHOOT, SUB_S_ROBOT_SHOOT);
            // The coroutine loops for as long as this component lives. Unity stops it when the
            // component's GameObject is destroyed.
            StartCoroutine(IEParseFishData());
        }

        /// <summary>
        /// Shuts down the fish pool first, then removes every key that Start registered, in the
        /// same order.
        /// </summary>
        void OnDestroy()
        {
            Pooling_unity<Fish_40000104>.Instance.Quit();
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_GAME_SCENE);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_CONFIG_INFO);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_CHANGE_SCENE);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_USER_SHOOT);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_HIT_FISH);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_MONEY_NOTIFY);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_TRACE_POINT);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_SPECIAL_TRACE1);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_SPECIAL_TRACE2);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_CANNON_EN_ZL);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_LOCK_FISH_NOTIFY);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_FISH_CAPTURED_COUNT);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_SEND_PARTBOMB_KILLED_LT);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_LXJT_GET_CAPTURE_FISH_LIST);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_LXJT_DO_CAPTURE_FISH);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_BAOXIANG_HIT_FISH);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_BAOXIANG_BALL_BAOZHA);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_TIANE_HIT_FISH);
            M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_ROBOT_SHOOT);

        }

        /// <summary>
        /// 接收服务器传来的消息
        /// </summary>
        /// <param name="headStruct">   消息头 </param>
        /// <param name="mainData">     消息体 </param>
        public override void HandleData(NetMessageHead headStruct, byte[] mainData)
        {
            // The message ids are cast to int and passed on together with the raw body. Decoding
            // happens only inside the registered SUB_S_ handler.
            M.Instance.call_M_D((int)headStruct.dwMainID, (int)headStruct.dwAssistantID, mainData);
        }

        /// <summary>
        /// 退出时发送quit
        /// </summary>
        public override void OnApplicationQuit()
        {
            // Once IsQuitGame is set, the quit goes ahead without the base call or the settlement
            // prompt.
            if (IsQuitGame) return;
            base.OnApplicationQuit();
            if (IsLoadingFinish)
            {
                // With a loaded scene, the quit is cancelled. The settlement view is opened
                // through OnBtnJieSuan only when UI_Settlement is still null, so a second quit
                // attempt does not open it twice.
                Application.CancelQuit();
                if (m_GameUIManager.UI_Settlement == null)
                {
                    m_GameUIManager.OnBtnJieSuan();
                }
            }
           
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void QuitGame()
        {

            // Sends SUB_C_QUIT_GAME under MSG_MAIN_GAME with no body. This method does not close
            // any local state itself.
            NetController.Instance.WServerManager.WServerSocket.SendData((int)MsgMainId.MSG_MAIN_GAME, (int)MsgAssistId.SUB_C_QUIT_GAME);
        }

        /// <summary>
        ///  删除指定鱼的轨迹数据
        /// </summary>
        public void RemoveOnFishByteDataList(uint FishID)
        {
            // Only entries still waiting in the spawn queue are matched here, by the dwFishID in
            // their trace header. Fish that already exist on screen are not touched.
            for (int i = 0; i < FishByteDataList.Count; i++)
            {
                FishDataS FishDa = FishByteDataList[i];
                if (FishDa.tempMsg.dwFishID == FishID)
                {
                    FishByteDataList.Remove(FishByteDataList[i]);
                }
            }
        }
        /// <summary>
        ///  删除所有同种类的鱼
        /// </summary>
        public void RemoveSaemKindOnFishList(int FishKind)
        {
            // The i-- after each removal makes the loop check the element that slides into slot i.
            // For example, with kinds [3,3,5] and FishKind 3, both 3s are removed and 5 stays.
            for (int i = 0; i < FishByteDataList.Count; i++)
            {
                FishDataS tempData = FishByteDataList[i];
                if (tempData.tempMsg.btFishKind == FishKind)
                {
                    FishByteDataList.Remove(FishByteDataList[i]);
                    i--;
                }
            }
        }

        public void HandlePaoDian(NetMessageHead headStruct, byte[] mainData)
        { 
            
        }

        #region  解析接收到的包

        /// <summary>
        /// 接到地图数据包
        /// </summary>
        void SUB_S_GAME_SCENE(byte[] mainData)
        {
            // Runs as a coroutine because the background image download has to finish before the
            // state is applied and the loading screen is hidden.
            StartCoroutine(LoadGameScene(mainData));
        }

        IEnumerator LoadGameScene(byte[] mainData)
        {
            CMD_S_GameScene msg = DataParse.BytesToStruct<CMD_S_GameScene>(mainData);
            // Waits for the background of btCureSeaSceneKind to download. Only after that are
            // CurrentGameState and HasReceiveSenceData updated.
            yield return StartCoroutine(m_GameUIManager.DownLoadBackgroundIMG(msg.btCureSeaSceneKind));
            //零状态，1-普通鱼群，2-鱼阵，3-BOSS来袭，4-海啸，5-锁屏鱼潮, 5
            CurrentGameState = (GameState)(int)Enum.Parse(typeof(GameState), msg.btStatus.ToString());
            HasReceiveSenceData = true;
            //收到鱼阵提示 清除已经存在的鱼
            if (CurrentGameState == GameState.GameState_FishZhen)
            {
                // When the table is in a formation, the queued and live fish are wiped by
                // DestroyAllFish and the notice is shown. ResetGameState hides the notice again
                // when the next trace packet arrives.
                Debug.LogError( "提示正在鱼陈，并删除所有的鱼");
                m_GameUIManager.IsYuZhenNote = true;
                m_GameUIManager.Obj_YuZhenNote.SetActive(true);
                DestroyAllFish();
            }
            // The loading scene is hidden only after the background and the game state are in
            // place.
            GameBase_HideGameLoadingScene();
            Debug.Log("@@@@@ 获取场景信息" + "  btCureSeaSceneKind:" + msg.btCureSeaSceneKind + "  btStatus:" + msg.btStatus);
        }


        /// <summary>
        /// 接到配置数据包
        /// </summary>
        void SUB_S_CONFIG_INFO(byte[] mainData)
        {
            ConfigData = DataParse.BytesToStruct<CMD_S_CONFIG_INFO>(mainData);
            HasReceiveConfigData = true;
            // For example, with 500 in money and an iClientLessMoneyTip of 1000,
            // IsEnoughMoneyOnStart becomes false. Equal values count as enough.
            if (MyUserInfo.iMoney < ConfigData.iClientLessMoneyTip)
            {
                IsEnoughMoneyOnStart = false;
            }
            else
            {
                IsEnoughMoneyOnStart = true;
            }

            // Only active player groups are updated. Each one shows the first cannon level value,
            // and it shows Obj_Gun_Two when the first show number is 2 and Obj_Gun_Three for any
            // other value.
            for (int i = 0; i < m_GameUIManager.PlayerGroups.Length; i++)
            {
                if (m_GameUIManager.PlayerGroups[i].gameObject.activeInHierarchy)
                {
                    m_GameUIManager.PlayerGroups[i].UILbl_GunLevel.text = ConfigData.nCannonLevelValList[0].ToString();
                    int LEVEL = 0;
                    if (m_GameUIManager.PlayerGroups[i].UserInfo != null)
                    {
                        LEVEL = m_GameUIManager.GetGunLevelByVIPLevel(m_GameUIManager.PlayerGroups[i].UserInfo.iVipLevel);
                    }
                    if (ConfigData.nCannonShowNumList[0] == 2)
                    {
                        m_GameUIManager.PlayerGroups[i].Obj_Gun_Two.SetActive(true);
                    }
                    else
                    {
                        m_GameUIManager.PlayerGroups[i].Obj_Gun_Three.SetActive(true);
                    }
                    m_GameUIManager.PlayerGroups[i].ShowExpInfo();
                }
            }
            // Sent after the UI setup, as SUB_C_RESET_SYS_TIME under MSG_MAIN_BUYU with no body.
            SendGameData((int)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_C_RESET_SYS_TIME);
            Debug.Log("@@@@@ 获取游戏配置信息 time:" + Time.realtimeSinceStartup + "  dateTime:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " nCannonLevelValSize:" + ConfigData.nCannonLevelValSize + " nBulletCountInSereen:" + ConfigData.nBulletCountInSereen + " iClientLessMoneyTip:" + ConfigData.iClientLessMoneyTip + " iClientExitTimes:" + ConfigData.iClientExitTimes); 
        }
        
        /// <summary>
        /// 自己同意游戏
        /// </summary>
        /// <param name="msg"></param>
        public void Action_UserAgree(MSG_GR_R_UserAgree msg)
        {
            // Only logs the desk, seat and agree flag. It changes no state.
            Debug.Log("游戏同意, DeskNO: " + msg.bDeskNO + " DeskStation: " + msg.bDeskStation + " AgreeGame: " + msg.bAgreeGame);
            
        }

        /// <summary>
        /// 切换场景包
        /// </summary>
        void SUB_S_CHANGE_SCENE(byte[] mainData)
        {
            Debug.Log("@@@ 切换场景");
            CMD_S_ChangeScene msg = DataParse.BytesToStruct<CMD_S_ChangeScene>(mainData);
            // The fixed byte array is decoded with Encoding.Default. Trailing NUL padding and then
            // whitespace are trimmed, so "trace01\0\0\0" becomes "trace01".
            string fileName = System.Text.Encoding.Default.GetString(msg.szTraceFile).Trim('\0').Trim();
            FileVersion = msg.szFileVersion;
             // FishTraceXmlFile is assigned only after ChangeSence has been started. Any code in
             // that coroutine that runs before its first yield still sees the previous file name.
             StartCoroutine (m_GameUIManager.ChangeSence(msg.CureSeaSceneKind));
            Debug.Log("  fileName:" + fileName + "  fileVersion:" + FileVersion + "  indexLength" + fileName.IndexOf('.') + " CureSeaSceneKind:" + msg.CureSeaSceneKind);
            FishTraceXmlFile = fileName;
        }

        /// <summary>
        /// 收到金钱变动包
        /// </summary>
        void SUB_S_MONEY_NOTIFY(byte[] mainData)
        {
            CMD_S_MONEY_NOTIFY msg = DataParse.BytesToStruct<CMD_S_MONEY_NOTIFY>(mainData);
            int direction = GetFishPlayerDirection(msg.wChairID);
            // Chair directions outside 0 to 5 are logged and ignored, because they have no player
            // group slot.
            if (direction >= 0 && direction <= 5)
            {
                // DasiTianeteXiao turns IsCanShuaXinGold off while it plays out a swan payout.
                // Money packets arriving in that window leave the label and UserInfo as they are.
                if (m_GameUIManager.PlayerGroups[direction].IsCanShuaXinGold)
                {
                    if (m_GameUIManager.PlayerGroups[direction].gameObject.activeInHierarchy)
                    {
                        m_GameUIManager.PlayerGroups[direction].UserInfo.iMoney = msg.iMoney;
                        m_GameUIManager.PlayerGroups[direction].UILbl_LeftBullet.text = msg.iMoney.ToString();
                    }
                    else
                    {
                        Debug.LogError("玩家信息没有显示出来");
                    }
                }
				// After any valid money packet, whichever chair it was for, the shared user info
				// and the settlement callback are loaded from the local player's group.
				CommonBase._MyUserInfo.iMoney = GameUIManager_40000104.Instance.MyPlayerGroup.UserInfo.iMoney;
				if(UISettlement.ReSetMyMoney!=null)
				{
					UISettlement.ReSetMyMoney(GameUIManager_40000104.Instance.MyPlayerGroup.UserInfo.iMoney);
				}

            }
            else
            {
                Debug.Log("错误！！！   direction:" + direction);
            }
        }


        /// <summary>
        /// 收到服务器计算的鱼轨迹数据 包长度不确定
        /// </summary>
        void SUB_S_TRACE_POINT(byte[] mainData)
        {
            // Hides the formation notice and moves the state back to a normal fish group before
            // the new traces are queued.
            ResetGameState();
            // Traces whose btFishKind or FishKindGroup1 equals 50 are dropped by ParseFishTrace
            // and never queued.
            ParseFishTrace(mainData, 50);
        }

        /// <summary>
        /// 收到特殊轨迹1
        /// </summary>
        void SUB_S_SPECIAL_TRACE1(byte[] mainData)
        {
            ResetGameState();
            // Kept unparsed. IEParseFishData splits it later through ParseSpecialFishTrace at the
            // queue's pace.
            SpecailFishByteDataList.Add(mainData);
        }

        /// <summary>
        /// 收到特殊轨迹2
        /// </summary>
        void SUB_S_SPECIAL_TRACE2(byte[] mainData)
        {
            CMD_S_FishSpecialTrace2 msg = DataParse.BytesToStruct<CMD_S_FishSpecialTrace2>(mainData);
            // Unlike the other trace types, this one is decoded and handed to the UI's circle
            // spawner at once, without passing through either queue.
            StartCoroutine(m_GameUIManager.CreateCircleFish(msg, 65));
        }


        void SUB_S_USER_SHOOT(byte[] mainData)
        {
            CMD_S_UserShoot msg = DataParse.BytesToStruct<CMD_S_UserShoot>(mainData);
            int _dir = GetFishPlayerDirection(msg.wChairID);
            // The cannon level index selects both the double-barrel look (show number 2) and the
            // level value. fAngle / 10 gives the angle, so 450 becomes 45. The trailing false and
            // 0 are the robot flag and robot chair, which SUB_S_ROBOT_SHOOT fills in.
            m_GameUIManager.PlayerGroups[_dir].ShotGun(ConfigData.nCannonShowNumList[msg.byCannonLevelIndex] == 2, msg.dwBulletID, ConfigData.nCannonLevelValList[msg.byCannonLevelIndex], msg.fAngle / 10, false, 0);
        }

        /// <summary>
        /// A static counter that goes up once per hit packet and keeps its value across instances
        /// of the class.
        /// </summary>
        public static long dasiyuNum = 0; 
        void SUB_S_HIT_FISH(byte[] mainData)
        {
            dasiyuNum++;
            // The packet is a CMD_S_HitFish header followed by optional HitSubFishItem structs.
            // The header bytes are copied out first so that BytesToStruct sees exactly one struct.
            int baseStructLength = DataParse.GetStructLength<CMD_S_HitFish>();
            byte[] baseData = new byte[baseStructLength];
            Array.Copy(mainData, baseData, baseStructLength);
            CMD_S_HitFish msg = DataParse.BytesToStruct<CMD_S_HitFish>(baseData);
            List<HitSubFishItem> hitSubFishItemList = new List<HitSubFishItem>();
            // The trailing bytes are decoded only when the header reports floating fish, and their
            // number comes from the byte count rather than from nFloatFishCount. With no floating
            // fish, an empty list is passed on.
            if (msg.nFloatFishCount > 0)
            {
                byte[] hitFishItemsData = new byte[mainData.Length - baseStructLength];
                Array.Copy(mainData, baseStructLength, hitFishItemsData, 0, mainData.Length - baseStructLength);
                hitSubFishItemList = DataParse.ByteListToStructList<HitSubFishItem>(hitFishItemsData);
            }
            m_GameUIManager.HandleHitFish(msg, hitSubFishItemList);
        }



        /// <summary>
        /// 炮的能量和 炸弹能量
        /// </summary>
        void SUB_S_CANNON_EN_ZL(byte[] mainData)
        {
            // Power updates for chair directions outside 0 to 5 are ignored.
            CMD_S_CannonEnergyAndZhongli msg = DataParse.BytesToStruct<CMD_S_CannonEnergyAndZhongli>(mainData);
            int _dir = GetFishPlayerDirection(msg.wChairID);
            if (_dir >= 0 && _dir <= 5)
            {
                m_GameUIManager.PlayerGroups[_dir].SetPower(msg.btFlag);
            }
        }


        /// <summary>
        /// 捕获鱼个数等
        /// </summary>
        void SUB_S_FISH_CAPTURED_COUNT(byte[] mainData)
        {
            Debug.Log("@@@@ 获取捕获鱼个数等分数信息 Time:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            int fishInfoLength = DataParse.GetStructLength<CMD_S_CptrFishInfo>();
            // A packet needs at least one byte past the CptrFishInfo header. A packet that holds
            // exactly the header is logged and ignored, so the settlement view is not updated.
            if (mainData.Length <= fishInfoLength)
            {
                Debug.LogError(" mainData.Length <= fishInfoLength");
                return;
            }
            byte[] fishInfoData = new byte[fishInfoLength];
            byte[] fishItemData = new byte[mainData.Length - fishInfoLength];
            Array.Copy(mainData, fishInfoData, fishInfoLength);
            Array.Copy(mainData, fishInfoLength, fishItemData, 0, fishItemData.Length);
            CMD_S_CptrFishInfo fishInfo = DataParse.BytesToStruct<CMD_S_CptrFishInfo>(fishInfoData);
            List<CMD_S_CptrFishItem> fishItemList = DataParse.ByteListToStructList<CMD_S_CptrFishItem>(fishItemData);

            // There are 31 counters, and fish kind k is stored at index k-1, so kinds 1 to 31 fill
            // the slots. When the same kind appears twice, the later item's count replaces the
            // earlier one.
            uint[] fishCountList = new uint[31];
            for (int i = 0; i < fishItemList.Count; i++)
            {
                var fishItem = fishItemList[i];
                fishCountList[fishItem.btFishKind - 1] = fishItem.wFishCount;
            }
            // Shows the round's winnings, the local player's current money and the per-kind counts
            // on the settlement view, which must already exist.
            m_GameUIManager.UI_Settlement.ShowInfo(fishInfo.iWinMoney, m_GameUIManager.MyPlayerGroup.UserInfo.iMoney, fishCountList);
        }


        /// <summary>
        /// 锁定成功
        /// </summary>
        void SUB_S_LOCK_FISH_NOTIFY(byte[] mainData)
        {
            CMD_S_LockFish msg = DataParse.BytesToStruct<CMD_S_LockFish>(mainData);
            int direction = GetFishPlayerDirection(msg.wChairID);
            if (direction >= 0 && direction <= 5)
            {
                // When btLock is 1, every kind's list is searched for the fish ID, and only a fish
                // that IsCanHit is locked. With no match, the player's current lock stays as it
                // was.
                if (msg.btLock == 1)
                {
                    var DicCollection = m_GameUIManager.FishList.Values;
                    foreach (var each in DicCollection)
                    {
                        foreach (var fish in each)
                        {
                            if (msg.dwFishID == fish.FishData.dwFishID && fish.IsCanHit)
                            {
                                m_GameUIManager.PlayerGroups[direction].SetLockFish(fish);
                                return;
                            }
                        }
                    }
                  
                }
                else
                {
                    // Any other btLock value clears the lock of that chair's player group.
                    m_GameUIManager.PlayerGroups[direction].SetLockFish(null);
                }
            }
          
        }

        /// <summary>
        /// 龙啸九天请求捕鱼列表
        /// </summary>
        /// <param name="mainData"></param>
        void SUB_S_LXJT_GET_CAPTURE_FISH_LIST(byte[] mainData)
        {
            // After the header, each byte of the packet is a fish kind the server allows. The
            // client picks one kind, chooses some of its fish, and sends their kinds and IDs back.
            int structLength = DataParse.GetStructLength<CMD_S_LXJT_GetCaptureFishList>();
            byte[] msgBytes = new byte[structLength];
            byte[] dataListBytes = new byte[mainData.Length - structLength];
            Array.Copy(mainData, 0, msgBytes, 0, structLength);
            Array.Copy(mainData, structLength, dataListBytes, 0, mainData.Length - structLength);
            Debug.Log("龙啸九天抓鱼ID列表:" + dataListBytes.Length);
            CMD_S_LXJT_GetCaptureFishList msg = DataParse.BytesToStruct<CMD_S_LXJT_GetCaptureFishList>(msgBytes);
            List<sLxjtCatchFishInfo> catchFishList = new List<sLxjtCatchFishInfo>();

            CMD_C_LXJT_SetCaptureFishList returnMsg = new CMD_C_LXJT_SetCaptureFishList() ;

            //选出可捕数量最多的同一种类鱼，随机取若干条发送给服务器
            int newCutNum = 0;
            // Random.Range with int arguments excludes the maximum, so trueReduceNum is 1, 2 or 3.
            int trueReduceNum = UnityEngine.Random.Range(1,4);
            int maxFishList = 0;  
            int maxListFishKind = 0;
            foreach (byte fishKind in dataListBytes)
            {
                int fishingCount = 0;
                // A kind is only considered when its list holds more entries than trueReduceNum,
                // counting dead or unhittable entries too. Only live, hittable fish then count
                // towards choosing the kind.
                if (GameUIManager_40000104.Instance.FishList.ContainsKey(fishKind)
                    && GameUIManager_40000104.Instance.FishList[fishKind].Count > trueReduceNum)
                {
                    foreach (var fish in GameUIManager_40000104.Instance.FishList[fishKind])
                    {
                        if (fish && fish.IsCanHit && !fish._IsDead)
                        {
                            fishingCount++;
                        }
                    }
                    // The comparison is strict, so on a tie the kind listed earlier in the packet
                    // wins.
                    if (fishingCount > maxFishList)
                    {
                        maxFishList = fishingCount;
                        maxListFishKind = fishKind;
                    }
                }
            }
            // A chosen kind of 0 means no listed kind qualified. In that case no fish are picked
            // and the reply carries a count of 0.
            if (maxListFishKind != 0)
            {
                int listCount = GameUIManager_40000104.Instance.FishList[maxListFishKind].Count - 1;
                // The list is walked from its end. Each hittable fish is added before the count is
                // checked, so with trueReduceNum 2 the loop adds three fish and then breaks. That
                // gives between 2 and 4 fish in total, or fewer if the list runs out.
                for (int i = listCount; i >= 0; i--)
                {
                    if (GameUIManager_40000104.Instance.FishList[maxListFishKind][i])
                    {
                        var maxFish = GameUIManager_40000104.Instance.FishList[maxListFishKind][i];
                        if (maxFish.IsCanHit && !maxFish.IsDead)
                        {
                            catchFishList.Add(new sLxjtCatchFishInfo()
                            {
                                btFishKind = GameUIManager_40000104.Instance.FishList[maxListFishKind][i].FishData.btFishKind,
                                dwFishIDList = GameUIManager_40000104.Instance.FishList[maxListFishKind][i].FishData.dwFishID
                            });
                         
                            if (newCutNum>=4 || newCutNum >= trueReduceNum)
                            {
                                break;
                            }
                            else
                            {
                                newCutNum++;
                            }
                        }
                    }
                }
            }
            returnMsg.btFishCount = (byte)catchFishList.Count;
            
            // The reply is the CMD_C_LXJT_SetCaptureFishList header followed by the
            // sLxjtCatchFishInfo structs packed end to end. The item at position n starts at n
            // times the struct size.
            byte[] baseData = DataParse.StructToBytes(returnMsg);
            byte[] fishItemData = new byte[DataParse.GetStructLength<sLxjtCatchFishInfo>() * catchFishList.Count];
            int destIndex = 0;
            foreach (sLxjtCatchFishInfo item in catchFishList)
            {
                byte[] temp = DataParse.StructToBytes(item);
                Array.Copy(temp, 0, fishItemData, destIndex * temp.Length, temp.Length);
                destIndex++;
            }
            byte[] finishData = new byte[baseData.Length + fishItemData.Length];
            Array.Copy(baseData, 0, finishData, 0, baseData.Length);
            Array.Copy(fishItemData, 0, finishData, baseData.Length, fishItemData.Length);
            Debug.Log("发送数据:龙啸九天抓鱼,1、");
            // Sent under MSG_MAIN_BUYU. When no fish were chosen, only the header with a count of
            // 0 goes out.
            SendGameData(finishData, (int)MsgMainId.MSG_MAIN_BUYU, (int)MsgAssistId.SUB_C_LXJT_SetCaptureFishList);
        }

        void SUB_S_SEND_PARTBOMB_KILLED_LT(byte[] mainData)
        {
            Debug.Log("局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹");
            //拆分数据
            int structLength = DataParse.GetStructLength<CMD_S_PartBombKilledList>();
            byte[] baseData = new byte[structLength];
            byte[] fishData = new byte[mainData.Length - structLength];

            // Splits the packet at the CMD_S_PartBombKilledList size. Bytes before that go to the
            // header and the rest go to the fish ID block.
            for (int i = 0; i < mainData.Length; i++)
            {
                if (i < structLength)
                {
                    baseData[i] = mainData[i];
                    continue;
                }
                fishData[i - structLength] = mainData[i];
            }

            CMD_S_PartBombKilledList msg = DataParse.BytesToStruct<CMD_S_PartBombKilledList>(baseData);
            uint[] fishDeadList = new uint[msg.nListCount];

            // Builds a CMD_S_HitFish from the bomb packet with btFishKind 99, so the normal
            // HandleHitFish path handles the bomb fish and the fish it killed.
            CMD_S_HitFish msg1 = new CMD_S_HitFish();
            msg1.btFishKind = 99;
            msg1.byCannonLevelIndex = msg.byCannonLevelIndex;
            msg1.dwBulletID = msg.dwBulletID;
            msg1.dwFishID = msg.dwBombFishID;
            msg1.wChairID = msg.btChairID;
            msg1.iFishScore = msg.iFishScore;
            msg1.nCaptureNetX = msg.nCaptureNetX;
            msg1.nCaptureNetY = msg.nCaptureNetY;
            msg1.nFloatFishCount = msg.nListCount;
            List<HitSubFishItem> hitSubFishItemList = new List<HitSubFishItem>();
            // The ID block is read as consecutive 4-byte unsigned integers in the machine's byte
            // order. For example, 12 bytes give three IDs, and any leftover bytes that do not make
            // up a whole ID are ignored.
            for (int i = 0; i < fishData.Length / 4; i++)
            {
                HitSubFishItem hitSubFishItem = new HitSubFishItem() { dwFishID = BitConverter.ToUInt32(fishData, i * 4) };
                hitSubFishItemList.Add(hitSubFishItem);
            }
            m_GameUIManager.HandleHitFish(msg1, hitSubFishItemList);
        }


        void SUB_S_LXJT_DO_CAPTURE_FISH(byte[] mainData)
        {
            // The header is followed by sLxjtCatchFishInfo structs. Both are decoded before the
            // chair check, and a chair direction outside 0 to 5 discards the packet.
            int structLength = DataParse.GetStructLength<CMD_S_LXJT_DO_CAPTURE_FISH>();
            byte[] baseData = new byte[structLength];
            byte[] fishInfoData = new byte[mainData.Length - structLength];
            Array.Copy(mainData, 0, baseData, 0, structLength);
            Array.Copy(mainData, structLength, fishInfoData, 0, mainData.Length - structLength);
            CMD_S_LXJT_DO_CAPTURE_FISH msg = DataParse.BytesToStruct<CMD_S_LXJT_DO_CAPTURE_FISH>(baseData);
            List<sLxjtCatchFishInfo> fishInfoList = DataParse.ByteListToStructList<sLxjtCatchFishInfo>(fishInfoData);
            int _direction = GetFishPlayerDirection(msg.btChairID);
            if (_direction < 0 || _direction > 5)
            {
                return;
            }
            GameUIManager_40000104.Instance.PlayerGroups[_direction].SetLongXiaoJiuTian(msg, fishInfoList);
        }

        void SUB_S_BAOXIANG_HIT_FISH(byte[] mainData)
        {
            // The header is followed by FishTracePoint structs, which give the path for the
            // treasure-box fish that this hit releases.
            int structLength = DataParse.GetStructLength<CMD_S_BaoXiangHitFish>();
            byte[] baseData = new byte[structLength];
            byte[] fishPointData = new byte[mainData.Length - structLength];
            Array.Copy(mainData, 0, baseData, 0, structLength);
            Array.Copy(mainData, structLength, fishPointData, 0, mainData.Length - structLength);
            // Kept in msg_Baoxiang, because SUB_S_BAOXIANG_BALL_BAOZHA later only handles an
            // explosion whose dwFishID matches it.
            msg_Baoxiang = DataParse.BytesToStruct<CMD_S_BaoXiangHitFish>(baseData);
            List<FishTracePoint> fishPointList = DataParse.ByteListToStructList<FishTracePoint>(fishPointData);
            CMD_S_FishTrace FISH = new CMD_S_FishTrace();
            FISH.btFishKind = 101;    //宝箱鱼的种类
            FISH.nInitCount = msg_Baoxiang.nInitCount;          //移动步数
            FISH.dwFishID = msg_Baoxiang.dwFishID;          //宝箱鱼ID 

            List<FishPoint> tempList = new List<FishPoint>();
            Fish_40000104 fish = GameUIManager_40000104.Instance.GetInFishList(msg_Baoxiang.btFishKind, msg_Baoxiang.dwFishID);
            // The fish that was hit is looked up by kind and ID. When it is not on screen,
            // removing and exploding it is skipped, but the treasure-box fish below is still
            // created.
            if (fish)
            {
                int _direction = GetFishPlayerDirection(msg_Baoxiang.wChairID);
                // An out-of-range chair returns from the whole method, so in that case neither the
                // removal nor the treasure-box fish happens.
                if (_direction < 0 || _direction > 5)
                {
                    return;
                }
                // When the local player had this fish locked, an unlock request is sent so the
                // lock does not outlive the fish.
                if (fish.Equals(GameUIManager_40000104.Instance.MyPlayerGroup.FollowTargetFish))
                {
                    GameUIManager_40000104.Instance.Send_LockFish(false, fish.FishData.dwFishID);
                }

                StartCoroutine(GameUIManager_40000104.Instance.CreateXiao(fish.transform.localPosition, "Particle_ChinaFish_DSY"));
                if (fish)
                {
                    fish.IsCanMove = false;
                    fish.FishStopID = 0;
                    fish.IsDead = true;
                }
                // The fish is taken out of the UI list at once and hidden. Its GameObject is
                // destroyed one second later.
                GameUIManager_40000104.Instance.RemoveFishInFishList(fish);
                fish.gameObject.SetActive(false);
                Destroy(fish.gameObject, 1f);
            }

            for (int i = 0; i < fishPointList.Count; i++)
            {
                FishPoint point = new FishPoint();
                point.MovePoint = ScreenPointToRealPoint(fishPointList[i].nInitX, fishPointList[i].nInitY);
                Debug.Log(fishPointList[i].nInitX + " :: " + fishPointList[i].nInitY);
                // Speeds arrive scaled by 100, so an nSpead of 150 becomes 1.5. Each point's
                // StopTime is 0, so the box fish never pauses.
                point.MoveSpeed = (fishPointList[i].nSpead) * 0.01f;   //移动速度
                point.StopTime = 0f;

                tempList.Add(point);
            }
            GameUIManager_40000104.Instance.GetFishAudioPathByFishKind(27);
            // The path is smoothed by SetFishMovePointList before spawning. The returned object is
            // kept so the explosion handler can take its position as the net centre.
            BaoXiangShanDian = m_GameUIManager.CreateFish(FISH, SetFishMovePointList(tempList), m_GameUIManager.GetFishDepthByFishKind(FISH.btFishKind), true);
        }
        private GameObject BaoXiangShanDian;
        private CMD_S_BaoXiangHitFish msg_Baoxiang;
        void SUB_S_ROBOT_SHOOT(byte[] mainData)
        {
            CMD_S_RobotShoot msg = DataParse.BytesToStruct<CMD_S_RobotShoot>(mainData);
            int _dir = GetFishPlayerDirection(msg.btRobotChairID);
            // Stores the chair of the user whose process drives this robot on the robot's player
            // group, then fires with the robot flag and chair set.
            m_GameUIManager.PlayerGroups[_dir].HelJiQiRen_ID = msg.btProcUserChairID;
            m_GameUIManager.PlayerGroups[_dir].ShotGun(ConfigData.nCannonShowNumList[msg.btCannonLevelIndex] == 2, msg.dwBulletID, ConfigData.nCannonLevelValList[msg.btCannonLevelIndex], msg.fAngle / 10 ,true, msg.btRobotChairID);
        }

        void SUB_S_BAOXIANG_BALL_BAOZHA(byte[] mainData)
        {
            // fishData is sized to the bytes past the CMD_S_BaoXiangBallBaoZha header before it is
            // passed by ref. The returned header bytes and the trailing HitSubFishItem block are
            // decoded separately.
            byte[] fishData = new byte[mainData.Length - DataParse.GetStructLength<CMD_S_BaoXiangBallBaoZha>()];
            byte[] baseData = DaltaRia_Read.RebackStructOfByte<CMD_S_BaoXiangBallBaoZha>(mainData, ref fishData);
            CMD_S_BaoXiangBallBaoZha msg = DataParse.BytesToStruct<CMD_S_BaoXiangBallBaoZha>(baseData);
            List<HitSubFishItem> hitSubFishItemList = DataParse.ByteListToStructList<HitSubFishItem>(fishData);

            CMD_S_HitFish hitFishMsg = new CMD_S_HitFish();
            hitFishMsg.btFishKind = 101;
            hitFishMsg.byCannonLevelIndex = msg.byCannonLevelIndex;
            hitFishMsg.dwFishID = msg.dwFishID;
            hitFishMsg.wChairID = msg.wChairID;
            hitFishMsg.iFishScore = msg.iFishScore;
            // The net position comes from the treasure-box fish's world position, cast to short.
            // When that object has been destroyed, Unity's null check fails and the net falls back
            // to 0,0.
            if (BaoXiangShanDian)
            {
                hitFishMsg.nCaptureNetX = (short)BaoXiangShanDian.transform.position.x;
                hitFishMsg.nCaptureNetY = (short)BaoXiangShanDian.transform.position.y;
            }
            else
            {
                hitFishMsg.nCaptureNetX = 0;
                hitFishMsg.nCaptureNetY = 0;
            }
            hitFishMsg.nFloatFishCount = msg.nFishCount;
            // HandleHitFish runs only when this explosion's fish ID matches the last treasure-box
            // packet. Otherwise only an error is logged.
            if (msg_Baoxiang.dwFishID == msg.dwFishID)
            {
                m_GameUIManager.HandleHitFish(hitFishMsg, hitSubFishItemList);
            }
            else
            {
                UnityEngine.Debug.LogError("找不到打死的宝箱！");
            }
        }

        void SUB_S_TIANE_HIT_FISH(byte[] mainData)
        {
            CMD_S_TianEHitFish msg = DataParse.BytesToStruct<CMD_S_TianEHitFish>(mainData);
            List<int> goldSubListInfo = new List<int>();
            // Reads at most btEveryShowCount payout segments and never more than the array holds.
            // For example, a count of 3 with an array of 10 reads three values.
            for (int i = 0; i < msg.btEveryShowCount && i < msg.iEveryShowScore.Length; i++)
            {
                goldSubListInfo.Add(msg.iEveryShowScore[i]);
            }
            float deadDelayTime = 1f;
            List<MoneyPoint> tempList = new List<MoneyPoint>();
            int direction = GetFishPlayerDirection(msg.wChairID);
            // Packets for chair directions outside 0 to 5 are dropped before the swan fish is
            // looked up.
            if (direction < 0 || direction > 5)
            {
                return;
            }
            Fish_40000104 Tiane = GameUIManager_40000104.Instance.GetInFishList(msg.btFishKind, msg.dwFishID);
            if (Tiane)
            {
                // Integer division of the fish score by the cannon level value. For example, 5000
                // at level value 100 gives a multiplier of 50, which is passed to the gold
                // animation and the payout coroutine.
                int goldAdd = msg.iFishScore / ConfigData.nCannonLevelValList[msg.byCannonLevelIndex];
                m_GameUIManager.PlayDeadAnimation(Tiane, m_GameUIManager.PlayerGroups[direction], 0, 0, tempList, ref deadDelayTime);
                m_GameUIManager.PlayGoldAnimation(Tiane.GetFishLocalPosition(), m_GameUIManager.PlayerGroups[direction], msg.iFishScore, goldAdd, tempList);

                if (Tiane.Equals(GameUIManager_40000104.Instance.MyPlayerGroup.FollowTargetFish))
                {
                    GameUIManager_40000104.Instance.Send_LockFish(false, Tiane.FishData.dwFishID);
                }

                StartCoroutine(GameUIManager_40000104.Instance.CreateXiao(Tiane.gameObject.transform.position, "Particle_ChinaFish_DSY"));
                if (Tiane.IsShake)
                {
                    GameUIManager_40000104.Instance.ShakeControl.Shake();
                }
                // The raw wChairID is passed on, and DasiTianeteXiao turns it into a direction
                // itself.
                StartCoroutine(DasiTianeteXiao(Tiane, goldSubListInfo, msg.wChairID, goldAdd));
                GameUIManager_40000104.Instance.GetFishAudioPathByFishKind(24);
            }
        }

        /// <summary>
        /// Plays the swan payout in steps. It stops money refreshes for that chair, flies the dead
        /// sprite to the origin, plays audio and fireworks, pays out each positive segment with
        /// animations, and then turns refreshes back on and destroys the sprite.
        /// </summary>
        IEnumerator DasiTianeteXiao(Fish_40000104 TianE, List<int> tracePointList, int direction, int beiLv)
        {
            direction = GetFishPlayerDirection(direction);
            // Stays false for the whole sequence, so SUB_S_MONEY_NOTIFY cannot overwrite the label
            // while ChangeMoney and AddMoneyAnimation are adding up the segments.
            m_GameUIManager.PlayerGroups[direction].IsCanShuaXinGold = false;
            GameUIManager_40000104.Instance.RemoveFishInFishList(TianE);
            GameObject FishDead = TianE.UISprite_FishDead.gameObject;
            // The dead sprite is moved under the fish's parent, so it stays in place after the
            // fish itself is removed or destroyed.
            FishDead.transform.parent = TianE.transform.parent;
            FishDead.transform.position = TianE.transform.position;
            FishDead.transform.localRotation = Quaternion.Euler (Vector3.zero);
            yield return new WaitForSeconds(1f);
            FishDead.SetActive (true);
            Vector3 fromPosition = FishDead.transform.position;
            float Timesout = 0f;
            while (true)
            {
                // Progress grows by 0.8 per second, so the lerp to the origin takes about 1.25
                // seconds. The last step snaps exactly to Vector3.zero.
                Timesout += Time.deltaTime * 0.8f;
                if (Timesout > 1)
                {
                    Timesout = 1;
                    FishDead.transform.position = Vector3.zero;
                    break;
                }
                FishDead.transform.position = Vector3.Lerp(fromPosition, Vector3.zero, Timesout);
                yield return new WaitForSeconds(Time.deltaTime);
            }
            if(!GameUIManager_40000104.Instance.Audio_tiane.isPlaying)
            {
                GameUIManager_40000104.Instance.Audio_tiane.volume = GameSet.GameMusicVolume;
                GameUIManager_40000104.Instance.Audio_tiane.Play();
            }
            // FindChild searches only the sprite's direct children for "FireWork". When no child
            // has that name, no fireworks are shown.
            Transform FireWork_e = FishDead.transform.FindChild("FireWork");
            if(FireWork_e)
            {
                FireWork_e.gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(2f);
            // Each positive segment adds ChangeMoney, a gold shower of that amount and an
            // AddMoneyAnimation, and takes 1.5 seconds. Segments of zero or less are skipped
            // without any delay.
            foreach (var gold_sub in tracePointList)
            {
                List<MoneyPoint> tempList = new List<MoneyPoint>();
                if (gold_sub > 0)
                {
                    if (m_GameUIManager.PlayerGroups[direction].gameObject.activeInHierarchy)
                    {
                        m_GameUIManager.PlayerGroups[direction].ChangeMoney(gold_sub);
                    }
                    // The shower starts at the origin, where the dead sprite ended up. The money
                    // objects are only created when PlayGoldAnimation has filled tempList.
                    m_GameUIManager.PlayGoldAnimation(Vector3.zero, m_GameUIManager.PlayerGroups[direction], gold_sub, 6, tempList);
                    if (tempList.Count > 0)
                    {
                        StartCoroutine(GameUIManager_40000104.Instance.CreateMoneyGameObjectList(tempList, 0.5f));
                    }
                    yield return new WaitForSeconds(0.5f);
                    // direction > 2 is passed as the last argument, which separates seats 3 to 5
                    // from seats 0 to 2.
                    m_GameUIManager.PlayerGroups[direction].AddMoneyAnimation(gold_sub, beiLv, (direction > 2));
                    yield return new WaitForSeconds(1f);
                }
            }
            yield return new WaitForSeconds(0.5f);
            if(GameUIManager_40000104.Instance.Audio_tiane.isPlaying)
            {
                GameUIManager_40000104.Instance.Audio_tiane.Stop ();
            }
            // Money refreshes are turned back on only at the very end, after the audio has
            // stopped.
            m_GameUIManager.PlayerGroups[direction].IsCanShuaXinGold = true;
            Destroy(FishDead);
        }

        //获取房间等级名称
        string GetRoomLevelName(int level)
        {
            // Numbers with no RoomLevelNames member fall back to the fixed name. Defined numbers
            // return the member's name, for example the member whose value is 1 when level is 1.
            if (Enum.IsDefined(typeof(RoomLevelNames), level))
            {
                RoomLevelNames val = (RoomLevelNames)(int)Enum.Parse(typeof(RoomLevelNames), level.ToString());
                return val.ToString();
            }
            return "捕鱼";
        }


        #endregion
        
        
        #region  不是协议收发的逻辑

        public void Action_GameBaseInfo(SGameBaseInfo msg)
        {
        }

        /// <summary>
        /// 更新玩家经验等级
        /// </summary>
        /// <param name="updateExpLevelInfo"></param>
        public void Action_UpateExpLevel(MSG_GR_UpdateLevel updateExpLevelInfo)
        {
            // Only the first active group whose user ID matches gets the update, and it runs as
            // that group's coroutine.
            for (int i = 0; i < m_GameUIManager.PlayerGroups.Length; i++)
            {
                if (m_GameUIManager.PlayerGroups[i].gameObject.activeInHierarchy && m_GameUIManager.PlayerGroups[i].UserInfo != null &&
                    m_GameUIManager.PlayerGroups[i].UserInfo.uiUserID == updateExpLevelInfo.iUserID)
                {
                    StartCoroutine(m_GameUIManager.PlayerGroups[i].UpdateExpLevel(updateExpLevelInfo));
                    return;
                }
            }
        }


        /// <summary>
        /// 重置游戏的状态，在收到轨迹的时候
        /// </summary>
        void ResetGameState()
        {
            // Any state whose numeric value is not 0 becomes GameState_FishQun. A value of 0 is
            // left as it is.
            if (CurrentGameState != 0)
            {
                CurrentGameState = GameState.GameState_FishQun;
            }
            if(m_GameUIManager.IsYuZhenNote)
            {
                m_GameUIManager.IsYuZhenNote = false;
                m_GameUIManager.Obj_YuZhenNote.SetActive(false);
            }
        }

        /// <summary>
        /// 间断性的分解鱼Data
        /// </summary>
        IEnumerator IEParseFishData()
        {
            // Each tick takes at most one ordinary trace and at most one special trace. The whole
            // step is skipped while the UI's FishStopTime is above zero, so queued fish wait
            // rather than being dropped.
            while (true)
            {
                if (m_GameUIManager.FishStopTime <= 0)
                {
                    if (FishByteDataList.Count > 0)
                    {
                        // The entry is removed before it is spawned, so if ReadAFishOn throws, the
                        // catch simply drops that one fish and the queue keeps moving.
                        try
                        {
                            FishDataS FishDa = FishByteDataList[0];
                            FishByteDataList.RemoveAt(0);
                            ReadAFishOn(FishDa);
                        }
                        catch
                        {
                        }
                      
                    }
                    if (SpecailFishByteDataList.Count > 0 && SpecailFishByteDataList.Count > 0)
                    {
                        byte[] mainData = SpecailFishByteDataList[0];
                        SpecailFishByteDataList.RemoveAt(0);
                        ParseSpecialFishTrace(mainData);
                    }
                }
               // This 0.15 second wait sets the spawn pace, so a packet that carries many traces
               // turns into fish spread out over time.
               yield return new WaitForSeconds(0.15f);
            }
        }

        void ReadAFishOn(FishDataS FishDa)
        {

            // The trace points are smoothed here, at spawn time, rather than when the packet is
            // parsed.
            m_GameUIManager.CreateFish(FishDa.tempMsg, SetFishMovePointList(FishDa.FishPoint), m_GameUIManager.GetFishDepthByFishKind(FishDa.tempMsg.btFishKind));
        }

        /// <summary>
        /// 解析服务器发来的特殊轨迹，并且生成鱼
        /// </summary>
        void ParseSpecialFishTrace(byte[] mainData)
        {
            // The first SpecialTraceLength bytes form the CMD_S_FishSpecialTrace1 header. Every
            // byte after them belongs to the FishTracePoint array.
            byte[] SpecialMsgByteData = new byte[SpecialTraceLength];
            byte[] pointByteData = new byte[mainData.Length - SpecialTraceLength]; //特殊鱼轨迹后半部分

            for (int i = 0; i < mainData.Length; i++)
            {
                if (i >= 0 && i < SpecialMsgByteData.Length)
                {
                    SpecialMsgByteData[i] = mainData[i];
                }
                else
                {
                    pointByteData[i - SpecialMsgByteData.Length] = mainData[i];
                }
            }
            CMD_S_FishSpecialTrace1 msg = DataParse.BytesToStruct<CMD_S_FishSpecialTrace1>(SpecialMsgByteData);

            //解析 一个轨迹点表
            List<FishTracePoint> fishPointList = DataParse.ByteListToStructList<FishTracePoint>(pointByteData);
            //转化为 类可以方便使用的轨迹
            List<FishPoint> tempList = new List<FishPoint>();           
            for (int i = 0; i < fishPointList.Count; i++)
            {
                FishPoint point = new FishPoint();
                point.MovePoint = ScreenPointToRealPoint(fishPointList[i].nInitX, fishPointList[i].nInitY);
                // Speeds are scaled down by 100. StopTime stays at its default, and
                // SetFishMovePointList then spreads out the smoothed points.
                point.MoveSpeed = (fishPointList[i].nSpead) * 0.01f;   //移动速度
                tempList.Add(point);
            }
            tempList = SetFishMovePointList(tempList);

            m_GameUIManager.CreateSpecialFish(msg, tempList, m_GameUIManager.GetFishDepthByFishKind(msg.btFishKind));
        }

        /// <summary>
        /// 解析服务器发来的鱼轨迹
        /// </summary>
        /// <param name="mainData">  </param>
        /// <param name="exceptFishKind"> 忽略的鱼种类 避免锁定时发现轨迹触发鱼 </param>
        /// <returns></returns>
        void ParseFishTrace(byte[] mainData, int exceptFishKind)
        {
            // A packet must hold at least one header and two points, or it is logged and dropped.
            // The same check applies to each recursive call on the leftover bytes.
            if (mainData.Length < (TraceLength + 2 * PointLength))
            {
                Debug.LogError(" ParseFishTrace  解析鱼的轨迹时收到的数据不对");
                return;
            }
            byte[] baseData = new byte[TraceLength];

            for (int i = 0; i < baseData.Length; i++)
            {
                baseData[i] = mainData[i];
            }
            CMD_S_FishTrace msg = DataParse.BytesToStruct<CMD_S_FishTrace>(baseData);

            // The header's nInitCount gives the number of points. For example, with 5 points of 12
            // bytes each after a 20-byte header, totalLength is 80.
            int FishPointLength = msg.nInitCount * PointLength;
            int totalLength = TraceLength + FishPointLength;

            if (totalLength > mainData.Length)
            {
                Debug.LogError(" ParseFishTrace  解析鱼的轨迹时收到的数据不对 totalLength > mainData.Length");
                return;
            }

            //鱼轨迹点的数据
            byte[] fishmsgbyte = new byte[FishPointLength];  
            
            //剩余数据
            byte[] otherbyte = new byte[ mainData.Length- totalLength];
            
            // Splits the bytes after the header into this trace's points and a remainder. The
            // remainder is the next trace packed into the same packet.
            for (int i = TraceLength; i < mainData.Length; i++)
            {
                if (i >= TraceLength && i < totalLength)
                {
                    fishmsgbyte [i - TraceLength] = mainData [i];
                }
                else if(i>=totalLength && i < mainData.Length)
                {
                    otherbyte [i - totalLength] = mainData [i];
                }
            }

            // The trace is queued only when neither btFishKind nor FishKindGroup1 equals
            // exceptFishKind. The remainder is parsed either way.
            if (msg.btFishKind != exceptFishKind && msg.FishKindGroup1 != exceptFishKind)
            {
                //将鱼的轨迹点拆分为单个轨迹点
                List<FishTracePoint> fishPointList = DataParse.ByteListToStructList<FishTracePoint>(fishmsgbyte);

                List<FishPoint> tempList = new List<FishPoint>();
                for (int i = 0; i < fishPointList.Count; i++)
                {
                    FishPoint point = new FishPoint();
                    point.MovePoint = ScreenPointToRealPoint(fishPointList[i].nInitX, fishPointList[i].nInitY);

                    point.MoveSpeed = (fishPointList[i].nSpead) * 0.01f;   //移动速度

                    tempList.Add(point);
                }

                FishDataS tempFish = new FishDataS();
                tempFish.tempMsg = msg;
                tempFish.FishPoint = tempList;
                FishByteDataList.Add(tempFish);
            }

            // Parses a packet holding several traces one after another by recursion. For example,
            // three traces mean three nested calls, each queueing one FishDataS.
            if (otherbyte.Length > 0)
            {
                ParseFishTrace(otherbyte, exceptFishKind);
            }
        }

        /// <summary>
        /// A trace header paired with its converted but not yet smoothed points, as stored in
        /// FishByteDataList until IEParseFishData spawns it.
        /// </summary>
        public struct FishDataS
        {
            public CMD_S_FishTrace tempMsg;
            public List<FishPoint> FishPoint;
        }

        /// <summary>
        /// 设置鱼的巡游路线
        /// </summary>
        public List<FishPoint> SetFishMovePointList(List<FishPoint> fishPointList)
        {
            // Lists of more than two points are fitted with a Spline and resampled into a dense
            // point list. Lists of two or fewer points are returned as the same list object.
            int PointCount = fishPointList.Count;
            if (PointCount > 2)
            {
                List<FishPoint> _tempPointList = new List<FishPoint>();
                try
                {
                    POINT[] controlpoint = new POINT[PointCount];
                    for (int i = 0; i < PointCount; i++)
                    {
                        controlpoint[i].x = (int)fishPointList[i].MovePoint.x;
                        controlpoint[i].y = (int)fishPointList[i].MovePoint.y;
                    }

                    Spline t = new Spline(controlpoint, PointCount);
                    t.Generate();
                    // Room is made for 500 curve points. After GetCurve, only the first m entries
                    // of x and y are read.
                    float[] x = new float[500];
                    float[] y = new float[500];
                    int m = 0;
                    t.GetCurve(x, y, ref m);
                    float stopTime = fishPointList[0].StopTime;
                    float speed = fishPointList[0].MoveSpeed;
                    int index = 1;
                    for (int i = 0; i < m; i++)
                    {
                        FishPoint point = new FishPoint();
                        Vector3 vec3 = new Vector3(x[i], y[i], fishPointList[0].MovePoint.z);
                        if (_tempPointList.Count > 0)
                        {
                            // A point that repeats the previous one is skipped. Unity's normalized
                            // returns zero for a zero or very short difference, so near-duplicates
                            // are dropped too.
                            if ((vec3 - _tempPointList[_tempPointList.Count - 1].MovePoint).normalized.Equals(Vector3.zero))
                            {
                                continue;
                            }
                        }
                        point.MovePoint = vec3;
                        if (index <= PointCount - 1)
                        {
                            // When a curve point comes within 2 units of the next control point,
                            // that control point's speed and stop time apply from there on, and
                            // matching moves on to the control point after it.
                            if ((point.MovePoint - fishPointList[index].MovePoint).magnitude < 2f)
                            {
                                stopTime = fishPointList[index].StopTime;
                                speed = fishPointList[index].MoveSpeed;
                                index++;
                            }
                        }
                        point.MoveSpeed = speed;
                        point.StopTime = stopTime;
                        // A stop time is put on only the first curve point that carries it, then
                        // cleared, so the fish pauses once at each control point rather than at
                        // every sample after it.
                        if (stopTime > 0)
                        {
                            stopTime = 0;
                        }
                        _tempPointList.Add(point);
                    }
                }
                catch
                {
                }
                // If the spline throws or produces no points, the caller gets the original control
                // points back.
                if (_tempPointList.Count > 0)
                {
                    return _tempPointList;
                }
                else
                {
                    return fishPointList;
                }
            }
            else
            {
                return fishPointList;
            }
        }

        #endregion

        #region 鱼阵的生成逻辑
        /// <summary>
        ///销毁全部鱼
        /// </summary>
        public void DestroyAllFish()
        {

            // Both spawn queues are emptied first, so no queued trace appears after the wipe.
            FishByteDataList.Clear();
            SpecailFishByteDataList.Clear();
            if (m_GameUIManager.FishList.Count > 0)
            {
                Debug.LogError( "玩家坐下，并删除所有的鱼");
            }
            // Iterates over a copy of the keys and destroys every live fish object, then clears
            // the whole dictionary.
            foreach (int i in m_GameUIManager.FishList.Keys.ToList())
            {
                if (m_GameUIManager.FishList.ContainsKey(i))
                {
                    for (int j = 0; j < m_GameUIManager.FishList[i].Count; j++)
                    {
                        if (m_GameUIManager.FishList[i][j])
                            Destroy(m_GameUIManager.FishList[i][j].gameObject);
                    }
                }
            }
            m_GameUIManager.FishList.Clear();

            for(byte ind = 0; ind < m_GameUIManager.PlayerGroups.Length; ind ++)
            {
                // Each active group that still has a locked target is unlocked and its
                // LongXiaoJiuTian state is stopped, so no lock points at a destroyed fish.
                if (m_GameUIManager.PlayerGroups[ind].gameObject.activeInHierarchy && m_GameUIManager.PlayerGroups[ind].FollowTargetFish != null)
                {
                    m_GameUIManager.PlayerGroups[ind].SetLockFish(null);
                    m_GameUIManager.PlayerGroups[ind].StopLongXiaoJiuTian();
                }
            }
        }
        /// <summary>
        /// 读取鱼阵的XML，不得调用StopAllCoroutine才可销毁
        /// </summary>
        /// <returns></returns>
        public IEnumerator LoadFishXml()
        {

            //加载鱼场景XML 文件

            if (FishTraceXmlFile.Substring(FishTraceXmlFile.Length - 4, 4) != ".xml")
            { 
                // A name that does not end in ".xml" gets the suffix added, so "trace01" becomes
                // "trace01.xml".
                FishTraceXmlFile += ".xml";
            }
            Debug.Log("    LoadFishXml pathFile:" + FishTraceXmlFile + "  fileVersion:" + FileVersion);
            // A name containing a slash or backslash is refused, which keeps the file inside the
            // Config folder of the room's bundle path.
            if (FishTraceXmlFile.IndexOfAny(new char[] { '/', '\\' }) >= 0)
            {
                Debug.LogError("  LoadFishXml invalid file name:" + FishTraceXmlFile);
                yield break;
            }
            SecurityParser sp = new SecurityParser();
            // The path is built from the asset bundle root, the room's uNameID and
            // "/Common/Config/", followed by the file name.
            string xmlPath = CommonManager.AssetBundlePath() + NetWServer.Instance.CurrentRoomInfo.uNameID + "/Common/Config/" + FishTraceXmlFile;
            Debug.Log("   xmlPath:" + xmlPath);
            sp.LoadXml(CommonManager.GetFileData(xmlPath));
            SecurityElement se = sp.ToXml();

            if (se.Tag.Equals("config"))   //<config version="1" >
            {
                // Only a root tag of config whose version matches FileVersion is processed. Any
                // other file or version spawns nothing.
                int version = int.Parse(se.Attribute("version").Trim());
                if (version != FileVersion)
                {
                    Debug.LogError("  version!=fileVersion  version:" + version + "  fileVersion:" + FileVersion);                 
                }
                else
                {
                    foreach (SecurityElement traceItem in se.Children)  // <Trace typeid="1">
                    {
                        if (traceItem.Tag.Equals("Trace"))
                        {
                            string typeid = traceItem.Attribute("typeid");
                            int StartLoadTimes = 0;
                            // Type 1 gives every fish the same shared path. The TracePoint child
                            // has to come before PMFishCfg, because PMFishCfg copies whatever
                            // startFishPointList holds at that point.
                            if (typeid.Equals("1"))   // <TraceData typeid="1">
                            {
                                List<FishPoint> startFishPointList = new List<FishPoint>(); //轨迹的共同起始轨迹

                                foreach (SecurityElement tracePointItem in traceItem.Children)
                                {
                                    if (tracePointItem.Tag.Equals("TracePoint"))    //  <TracePoint StartPtPyDis="100">
                                    {
                                        // Called with false, so the points stay on the 1440 by 900
                                        // grid until each fish is offset and converted below.
                                        startFishPointList = GetStartFishPointList(tracePointItem, int.Parse(tracePointItem.Attribute("StartPtPyDis")), false);
                                        StartLoadTimes = int.Parse(tracePointItem.Attribute("StartLoadTimes")); 
                                    }
                                    else if (tracePointItem.Tag.Equals("PMFishCfg"))   //  <PMFishCfg>
                                    {
                                        int startInitX = 0;
                                        int startInitY = 0;
                                        for (int i = 0; i < tracePointItem.Children.Count; i++)
                                        {
                                            SecurityElement fishItem = tracePointItem.Children[i] as SecurityElement;
                                            CMD_S_FishTrace fishTraceData = new CMD_S_FishTrace();
                                            fishTraceData.btFishKind = byte.Parse(fishItem.Attribute("kind"));
                                            fishTraceData.dwFishID = uint.Parse(fishItem.Attribute("id"));
                                            fishTraceData.FishKindGroup1 = byte.Parse(fishItem.Attribute("kindGroup1"));
                                            fishTraceData.FishKindGroup2 = byte.Parse(fishItem.Attribute("kindGroup2"));
                                            fishTraceData.FishKindGroup3 = byte.Parse(fishItem.Attribute("kindGroup3"));
                                            fishTraceData.FishKindGroup4 = byte.Parse(fishItem.Attribute("kindGroup4"));

                                            List<FishPoint> fishPointList = new List<FishPoint>();
                                            for (int j = 0; j < startFishPointList.Count; j++)
                                            {
                                                FishPoint fishPoint = new FishPoint();
                                                fishPoint.MovePoint = startFishPointList[j].MovePoint;
                                                fishPoint.MoveSpeed = startFishPointList[j].MoveSpeed;
                                                fishPoint.StopTime = startFishPointList[j].StopTime;
                                                fishPointList.Add(fishPoint);
                                            }

                                            // The first fish's InitX and InitY are the reference
                                            // and its path is converted as it is. Every later fish
                                            // is shifted by its offset from that reference before
                                            // conversion, so an InitX of 160 against 100 moves all
                                            // its points 60 to the right.
                                            if (i == 0)
                                            {
                                                startInitX = int.Parse(fishItem.Attribute("InitX"));
                                                startInitY = int.Parse(fishItem.Attribute("InitY"));
                                                for (int j = 0; j < fishPointList.Count; j++)
                                                {
                                                    fishPointList[j].MovePoint = ScreenPointToRealPoint(fishPointList[j].MovePoint.x, fishPointList[j].MovePoint.y);
                                                }
                                            }
                                            else
                                            {
                                                int initX = int.Parse(fishItem.Attribute("InitX"));
                                                int initY = int.Parse(fishItem.Attribute("InitY"));
                                                for (int j = 0; j < fishPointList.Count; j++)
                                                {
                                                    fishPointList[j].MovePoint = ScreenPointToRealPoint(fishPointList[j].MovePoint.x + (initX - startInitX), fishPointList[j].MovePoint.y + (initY - startInitY));
                                                }
                                            }

                                            // Every fish of the formation waits StartLoadTimes
                                            // seconds and is then spawned with formation depth.
                                            StartCoroutine(DianJuZhen(StartLoadTimes, fishTraceData, SetFishMovePointList(fishPointList)));

                                        }
                                    }
                                }
                            }
                            else if (typeid.Equals("2"))  //圆形轨迹
                            {
                                List<FishPoint> startFishPointList = new List<FishPoint>(); //轨迹的共同起始轨迹

                                Vector3 direction = Vector3.zero;    //轨迹的方向
                                  int IsBuildOneByOne = 0;
                                foreach (SecurityElement tracePointItem in traceItem.Children)  //轨迹总开始点的数据
                                {
                                    if (tracePointItem.Tag.Equals("TracePoint"))    //  <TracePoint StartPtPyDis="100">
                                    {
                                        startFishPointList = GetStartFishPointList(tracePointItem, int.Parse(tracePointItem.Attribute("StartPtPyDis")), true);
                                        IsBuildOneByOne = int.Parse(tracePointItem.Attribute("IsBuildOneByOne"));
                                        // The direction points from the second start point back to
                                        // the first, that is, backwards along the path. This needs
                                        // at least two TracePoint children.
                                        direction = (startFishPointList[0].MovePoint - startFishPointList[1].MovePoint).normalized;    //获取方向
                                        StartLoadTimes = int.Parse(tracePointItem.Attribute("StartLoadTimes")); 
                                    }
                                    else if (tracePointItem.Tag.Equals("LMFishCfg"))   //  <LMFishCfg>
                                    {
                                        // Distances add up from fish to fish. For example, 50 and
                                        // 50 give totals of 50 and 100.
                                        float totalDistance = 0f;
                                        Vector3 startPoint = startFishPointList[0].MovePoint;
                                        for (int i = 0; i < tracePointItem.Children.Count; i++)
                                        {
                                            SecurityElement fishItem = tracePointItem.Children[i] as SecurityElement;
                                            CMD_S_FishTrace fishTraceData = new CMD_S_FishTrace();
                                            fishTraceData.btFishKind = byte.Parse(fishItem.Attribute("kind"));
                                            fishTraceData.dwFishID = uint.Parse(fishItem.Attribute("id"));
                                            fishTraceData.FishKindGroup1 = byte.Parse(fishItem.Attribute("kindGroup1"));
                                            fishTraceData.FishKindGroup2 = byte.Parse(fishItem.Attribute("kindGroup2"));
                                            fishTraceData.FishKindGroup3 = byte.Parse(fishItem.Attribute("kindGroup3"));
                                            fishTraceData.FishKindGroup4 = byte.Parse(fishItem.Attribute("kindGroup4"));
                                            int distance = int.Parse(fishItem.Attribute("Distance"));
                                            totalDistance += distance;
                                            // With IsBuildOneByOne set to 0, each fish starts
                                            // further back along the direction by its running
                                            // total, forming a line that spawns all at once.
                                            if (IsBuildOneByOne == 0)
                                            {
                                                startPoint = direction * totalDistance + startFishPointList[0].MovePoint;
                                            }
                                            List<FishPoint> fishPointList = new List<FishPoint>();
                                            for (int j = 0; j < startFishPointList.Count; j++)
                                            {
                                                FishPoint fishPoint = new FishPoint();
                                                fishPoint.MovePoint = startFishPointList[j].MovePoint;
                                                fishPoint.MoveSpeed = startFishPointList[j].MoveSpeed;
                                                fishPoint.StopTime = startFishPointList[j].StopTime;
                                                fishPointList.Add(fishPoint);
                                            }
                                            fishPointList[0].MovePoint = startPoint;
                                            // With IsBuildOneByOne set to 1, every fish uses the
                                            // same start point and is delayed by total/100 seconds
                                            // instead, so totals of 50 and 100 add 0.5 and 1.0
                                            // seconds.
                                            if (IsBuildOneByOne == 1 && totalDistance != 0)
                                            {
                                                StartCoroutine(DianJuZhen(StartLoadTimes + (totalDistance / 100), fishTraceData, SetFishMovePointList(fishPointList)));
                                            }
                                            else
                                            {
                                                StartCoroutine(DianJuZhen(StartLoadTimes, fishTraceData, SetFishMovePointList(fishPointList)));
                                            }
                                        }
                                    }
                                }
                            }
                            else if (typeid.Equals("3"))   //先圆圈分散 后离开
                            {
                                for (int i = 0; i < traceItem.Children.Count; i++)
                                {
                                    SecurityElement circleItem = traceItem.Children[i] as SecurityElement;
                                    if (circleItem.Tag.Equals("TraceData"))
                                    {
                                        StartLoadTimes = int.Parse(circleItem.Attribute("StartLoadTimes"));
                                    }
                                    else if (circleItem.Tag.Equals("Circle"))    //<Circle>
                                    {
                                        int radius = int.Parse(circleItem.Attribute("radius"));
                                        int centerX = int.Parse(circleItem.Attribute("centerPTx"));
                                        int centerY = int.Parse(circleItem.Attribute("centerPTy"));
                                        // A direction attribute of 0 maps to 1 and any other value
                                        // maps to -1. The sign sets the fish facing in
                                        // YuanXingYuZhen and the leave vector passed to
                                        // RoundFishControl.
                                        int direction1 = int.Parse(circleItem.Attribute("direction")) == 0?1:-1;
                                        float roundSpeed = int.Parse(circleItem.Attribute("RoundSpeed"));
                                        int roundTimes = int.Parse(circleItem.Attribute("RoundTimes"));
                                        // The leave speed is scaled down by 100. The round speed
                                        // is taken from its integer as it is.
                                        float leaveSpeed = int.Parse(circleItem.Attribute("LeaveSpeed")) * 0.01f;

                                        Vector3 centerPoint = ScreenPointToRealPoint(centerX, centerY);
                                        List<Fish_40000104> circleFishList = new List<Fish_40000104>();
                                        // An empty control object is placed at the circle centre
                                        // under Parent_FirstUI. Each fish of this circle is later
                                        // parented to it, so rotating the object carries the whole
                                        // ring.
                                        GameObject roundControlObj = new GameObject(i + "_Circle");
                                        roundControlObj.transform.parent = m_GameUIManager.Parent_FirstUI;
                                        roundControlObj.transform.localPosition = centerPoint;
                                        roundControlObj.transform.localScale = Vector3.one;
                                        roundControlObj.transform.localEulerAngles = Vector3.zero;
                                        if (circleItem.Children.Count > 0)
                                        {
                                            Vector3 beginDirect = Vector3.left;  //初始方向向左
                                            // Fish are spread evenly around the circle, starting
                                            // from the left. With four fish, the angles are 0, 90,
                                            // 180 and 270 degrees.
                                            float angle = 360f / circleItem.Children.Count;
                                            for (int j = 0; j < circleItem.Children.Count; j++)
                                            {
                                                SecurityElement fishItem = circleItem.Children[j] as SecurityElement;
                                                CMD_S_FishTrace fishTraceData = new CMD_S_FishTrace();
                                                fishTraceData.btFishKind = byte.Parse(fishItem.Attribute("kind"));
                                                fishTraceData.dwFishID = uint.Parse(fishItem.Attribute("id"));
                                                fishTraceData.FishKindGroup1 = byte.Parse(fishItem.Attribute("kindGroup1"));
                                                fishTraceData.FishKindGroup2 = byte.Parse(fishItem.Attribute("kindGroup2"));
                                                fishTraceData.FishKindGroup3 = byte.Parse(fishItem.Attribute("kindGroup3"));
                                                fishTraceData.FishKindGroup4 = byte.Parse(fishItem.Attribute("kindGroup4"));

                                                Vector3 newDirect = Quaternion.AngleAxis(angle * j, Vector3.forward) * beginDirect;    //开始方向旋转angle * j  度
                                                // Each fish gets a two-point path that starts on the
                                                // radius and ends 10 units further out along its own
                                                // direction.
                                                Vector3 point1 = newDirect * radius + centerPoint;
                                                Vector3 point2 = newDirect * (radius + 10) + centerPoint;
                                                List<FishPoint> fishPointList = new List<FishPoint>();
                                                FishPoint fishPoint1 = new FishPoint();
                                                fishPoint1.MovePoint = point1;
                                                FishPoint fishPoint2 = new FishPoint();
                                                fishPoint2.MovePoint = point2;
                                                fishPointList.Add(fishPoint1);
                                                fishPointList.Add(fishPoint2);
                                                StartCoroutine(YuanXingYuZhen(StartLoadTimes, roundControlObj, circleFishList, direction1, newDirect, fishTraceData, fishPointList));
                                            }
                                        }
                                        // The controller is added right away but gets
                                        // circleFishList by reference. The list fills in as the
                                        // delayed coroutines spawn their fish.
                                        RoundFishControl_40000104 roundControl = roundControlObj.AddComponent<RoundFishControl_40000104>();
                                        roundControl.MyFishList = circleFishList;
                                        //直行向量（由自身空间旋转至世界空间）
                                        roundControl.InitData(roundTimes, roundSpeed, leaveSpeed, m_GameUIManager.Parent_FirstUI.TransformDirection(Vector3.forward) * direction1);
                                    }
                                }
                            }
                            else if (typeid.Equals("4"))  //随机的闭合曲线 只用来设计 5条鱼的鱼阵
                            {
                                foreach (SecurityElement tracePointItem in traceItem.Children)
                                {
                                    if (tracePointItem.Tag.Equals("TraceData"))  
                                    {
                                        StartLoadTimes = int.Parse(tracePointItem.Attribute("StartLoadTimes"));  
                                    }
                                    else if (tracePointItem.Tag.Equals("PFish"))   //  <PFish>
                                    {
                                        CMD_S_FishTrace fishTraceData = new CMD_S_FishTrace();
                                        fishTraceData.btFishKind = byte.Parse(tracePointItem.Attribute("kind"));
                                        fishTraceData.dwFishID = uint.Parse(tracePointItem.Attribute("id"));
                                        fishTraceData.FishKindGroup1 = byte.Parse(tracePointItem.Attribute("kindGroup1"));
                                        fishTraceData.FishKindGroup2 = byte.Parse(tracePointItem.Attribute("kindGroup2"));
                                        fishTraceData.FishKindGroup3 = byte.Parse(tracePointItem.Attribute("kindGroup3"));
                                        fishTraceData.FishKindGroup4 = byte.Parse(tracePointItem.Attribute("kindGroup4"));
                                        int startPyPyDis = int.Parse(tracePointItem.Attribute("StartPtPyDis"));

                                        // Only PFish elements with at least two point children
                                        // spawn a fish. GetStartFishPointList converts the points,
                                        // and the first point is pushed back by StartPtPyDis.
                                        if (tracePointItem.Children.Count >= 2)
                                        {
                                            List<FishPoint> fishPointList = GetStartFishPointList(tracePointItem, startPyPyDis, true);
                                            for (int i = 2; i < tracePointItem.Children.Count; i++)
                                            {
                                                FishPoint fishPoint = new FishPoint();
                                                SecurityElement pointItem = tracePointItem.Children[i] as SecurityElement;
                                                int pointX = int.Parse(pointItem.Attribute("x"));
                                                int pointY = int.Parse(pointItem.Attribute("y"));
                                                fishPoint.MovePoint = ScreenPointToRealPoint (pointX, pointY);
                                                // Speeds are scaled down by 100 and stop times are
                                                // taken as whole seconds.
                                                fishPoint.MoveSpeed = int.Parse(pointItem.Attribute("v")) * 0.01f;
                                                fishPoint.StopTime = int.Parse(pointItem.Attribute("stopTime"));
                                                fishPointList.Add(fishPoint);
                                            }
                                            StartCoroutine(DianJuZhen(StartLoadTimes, fishTraceData, SetFishMovePointList(fishPointList)));
                                        }

                                    }
                                }
                            }
                            else if (typeid.Equals("5"))  //一圈鱼
                            {
                                // Defaults used when no TraceData element comes before FocusCle.
                                short centerX = 0;
                                short centerY = 0;
                                int EverySpaceTimes = 5;
                                short Spead = 50;

                                for (int i = 0; i < traceItem.Children.Count; i++)
                                {
                                    SecurityElement circleItem = traceItem.Children[i] as SecurityElement;
                                    if (circleItem.Tag.Equals("TraceData"))  
                                    {
                                        StartLoadTimes = int.Parse(circleItem.Attribute("StartLoadTimes"));
                                        centerX =  short.Parse(circleItem.Attribute("centerPTx"));
                                        centerY =  short.Parse(circleItem.Attribute("centerPTy"));
                                        Spead = short.Parse(circleItem.Attribute("Spead"));
                                        EverySpaceTimes = int.Parse(circleItem.Attribute("EverySpaceTimes"));
                                    }
                                    else if (circleItem.Tag.Equals("FocusCle"))    //<FocusCle>
                                    {

                                        if (circleItem.Children.Count > 0)
                                        {
                                            List<uint> FishID = new List<uint>();
                                            float angle = 360 / circleItem.Children.Count;
                                            CMD_S_FishSpecialTrace2 msg = new CMD_S_FishSpecialTrace2();
                                            msg.nFishCountEveryCircle = (short)circleItem.Children.Count;
                                            msg.dwRedFishID = 0;
                                            msg.nSpead = Spead;
                                            msg.nCenterPX = centerX;
                                            msg.nCenterPY = centerY;
                                            msg.btTotalCircleCount = 1;
                                            if (msg.nFishCountEveryCircle == 0)
                                            {
                                                Debug.LogError("鱼数量为 0");
                                            }
                                            for (int j = 0; j < circleItem.Children.Count; j++)
                                            {
                                                SecurityElement fishItem = circleItem.Children[j] as SecurityElement;
                                                // btFishKind is overwritten for every child, so the
                                                // last child's kind applies to the whole circle. All
                                                // children's IDs are collected in order.
                                                msg.btFishKind = byte.Parse(fishItem.Attribute("kind"));
                                                FishID.Add(uint.Parse(fishItem.Attribute("id")));

                                            }
                                             StartCoroutine(m_GameUIManager.CreaterCircleFish_YuZhen(msg, 65, FishID));
                                 
                                        }
                                        // This yield makes the whole loader wait EverySpaceTimes
                                        // seconds between circles, so LoadFishXml has to run as a
                                        // coroutine for type 5 to space out its circles.
                                        yield return new WaitForSeconds(EverySpaceTimes);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            yield return new WaitForSeconds(0.1f);
        }


        IEnumerator DianJuZhen(float StartLoadTimes, CMD_S_FishTrace fishTraceData, List<FishPoint> fishPointList)
        {
            // The delay is in seconds. Callers pass StartLoadTimes, plus total/100 for lines built
            // one by one.
            yield return new WaitForSeconds(StartLoadTimes);
            // Spawned with formation depth and the last flag set to true. MyChildObj is turned on
            // only when CreateFish returned an object.
            GameObject fishGO = m_GameUIManager.CreateFish(fishTraceData, SetFishMovePointList(fishPointList), m_GameUIManager.GetYuZhenFishDepthByFishKind(fishTraceData.btFishKind), true);
            if (fishGO != null)
            {
                Fish_40000104 fish = fishGO.GetComponent<Fish_40000104>();
                fish.MyChildObj.SetActive (true);

            }
        }
        IEnumerator YuanXingYuZhen(int StartLoadTimes, GameObject roundControlObj, List<Fish_40000104> circleFishList, int direction, Vector3 newDirect, CMD_S_FishTrace fishTraceData, List<FishPoint> fishPointList)
        {
            yield return new WaitForSeconds(StartLoadTimes);
            // Spawned with the last flag set to false, and then placed under the circle's control
            // object, so its movement comes from RoundFishControl and not from its own path.
            GameObject go = m_GameUIManager.CreateFish(fishTraceData, SetFishMovePointList(fishPointList), m_GameUIManager.GetYuZhenFishDepthByFishKind(fishTraceData.btFishKind), false);
            if (go != null)
            {
                go.transform.parent = roundControlObj.transform;
                Fish_40000104 fish = go.GetComponent<Fish_40000104>();
                fish.MyChildObj.SetActive (true);
                // The fish faces 90 degrees from its outward direction, turned by the circle's
                // sign. With sign 1, an outward direction of left becomes down.
                Vector3 forwordDirect = Quaternion.AngleAxis(direction * 90, Vector3.forward) * newDirect;    //由我控制角度不受轨迹控制，统一控制
                float fishAngle = fish.GetFishRotateAngle(forwordDirect, m_GameUIManager.Parent_FirstUI);
                fish.transform.localEulerAngles = new Vector3(fishAngle, 90f, 0f);
                circleFishList.Add(fish);

            }

        }
        /// <summary>
        /// 根据鱼的起始位置点，偏移一定轨迹，得出鱼的起始轨迹，计算出来的轨迹是虚拟坐标
        /// </summary>
        /// <param name="tracePointItem">鱼出现的定点</param>
        /// <param name="startPtPyDis">起始点偏移距离</param>
        /// <param name="needScreenPointToRealPoint">是否需要坐标转换</param>
        /// <returns></returns>
        List<FishPoint> GetStartFishPointList(SecurityElement tracePointItem, int startPtPyDis, bool needScreenPointToRealPoint)
        {
            // Fewer than two children give an empty list. Callers that read the first two points
            // need at least two.
            List<FishPoint> startFishPointList = new List<FishPoint>();
            if (tracePointItem.Children.Count < 2)
            {
                return startFishPointList;
            }
            SecurityElement pointItem1 = tracePointItem.Children[0] as SecurityElement;
            SecurityElement pointItem2 = tracePointItem.Children[1] as SecurityElement;
            Vector3 point1 = new Vector3(int.Parse(pointItem1.Attribute("x")), int.Parse(pointItem1.Attribute("y")), 0f);
            Vector3 point2 = new Vector3(int.Parse(pointItem2.Attribute("x")), int.Parse(pointItem2.Attribute("y")), 0f);
            Vector3 normalizedVector = Vector3.Normalize(point1  - point2);
            // The first point is pushed back along the line from the second point to the first.
            // For example, point1 at (100,0), point2 at (200,0) and a distance of 100 give a start
            // of (0,0).
            Vector3 preFishPoint1 = normalizedVector * startPtPyDis + point1;
            for (int m = 0; m < tracePointItem.Children.Count; m++)
            {
                FishPoint point = new FishPoint();
                SecurityElement pointItem = tracePointItem.Children[m] as SecurityElement;
                if (m == 0)
                {
                    point.MovePoint = preFishPoint1;
                }
                else
                {
                    int pointX1 = int.Parse(pointItem.Attribute("x"));
                    int pointY1 = int.Parse(pointItem.Attribute("y"));
                    point.MovePoint = new Vector3(pointX1, pointY1, 0f);
                }
                // When conversion is skipped, the points stay on the 1440 by 900 grid for the
                // caller to offset and convert.
                if (needScreenPointToRealPoint)
                {
                    point.MovePoint = ScreenPointToRealPoint(point.MovePoint.x, point.MovePoint.y);  //坐标转换
                }

                point.MoveSpeed = int.Parse(pointItem.Attribute("v")) * 0.01f;   //移动速度
                point.StopTime = int.Parse(pointItem.Attribute("stopTime"));   //停止时间
                startFishPointList.Add(point);
            }
            return startFishPointList;
        }

        #endregion
        /// <summary>
        /// 坐标转换
        /// </summary>
        public Vector3 ScreenPointToRealPoint(float xPoint, float yPoint)
        {
            // Uses a depth of 500 and applies the seat flip.
            return ScreenPointToRealPoint(xPoint, yPoint, 500,true);
        }

        /// <summary>
        /// 坐标转换
        /// </summary>
        public void RealPointToScreenPoint(ref float xPoint, ref float yPoint)
        {
            // Reverses ScreenPointToRealPoint. It moves the centre back to the corner, flips for
            // desk stations above 2, and scales up to 1440 by 900. For example, (0,0) at station 0
            // gives (720,450).
            xPoint = xPoint + ResolutionWidth / 2;
            yPoint = yPoint + ResolutionHeigth / 2;

            if (MyUserInfo.iDeskStation > 2)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }
            xPoint = xPoint * (1440f / ResolutionWidth);   //根据比例转换到一个标准屏幕下
            yPoint = yPoint * (900f / ResolutionHeigth);
        }

        /// <summary>
        /// 坐标转换
        /// </summary>
        /// <param name="xPoint">X坐标</param>
        /// <param name="yPoint">Y坐标</param>
        /// <param name="zPoint">Z坐标</param>
        /// <param name="isIgnore">是否忽略壁纸旋转</param>
        /// <returns>坐标</returns>
        public Vector3 ScreenPointToRealPoint(float xPoint, float yPoint, float zPoint, bool isIgnore)
        {
            // For example, x 1440 at 1136 wide scales to 1136. At station 3 it flips to 0 and then
            // centres to -568; at station 0 it centres to 568.
            xPoint = xPoint * (ResolutionWidth / 1440f);   //根据比例转换到设计的标准屏幕下
            yPoint = yPoint * (ResolutionHeigth / 900f);

            // Seats 3 to 5 see the table rotated by 180 degrees, so both axes are mirrored around
            // the design size.
            if (isIgnore && MyUserInfo.iDeskStation > 2)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }

            return new Vector3(xPoint - ResolutionWidth / 2, yPoint - ResolutionHeigth / 2, zPoint);
        }

        public Vector3 ScreenPointToRealPoint2(float xPoint, float yPoint, float zPoint)
        {
            // Scales by the real Screen size instead of 1440 by 900 and never flips. On a
            // 2272-pixel-wide screen, x 2272 maps to 568.
            xPoint = (ResolutionWidth / Screen.width) * xPoint;
            yPoint = (ResolutionHeigth / Screen.height) * yPoint;

            return new Vector3(xPoint - ResolutionWidth / 2, yPoint - ResolutionHeigth / 2, zPoint);
        }


        /// <summary>
        /// 显示自己的初始信息
        /// </summary>
        public void ShowUserInfo()
        {
            // Always writes into PlayerGroups[0], whichever seat the local player sits in.
            m_GameUIManager.PlayerGroups[0].UserInfo.iMoney = MyUserInfo.iMoney;
            m_GameUIManager.PlayerGroups[0].UserInfo.iBank  = MyUserInfo.iBank;
            m_GameUIManager.PlayerGroups[0].UILbl_LeftBullet.text =  m_GameUIManager.PlayerGroups[0].UserInfo.iMoney.ToString();
        }
        /// <summary>
        /// 余额不足
        /// </summary>
        public override void Action_NO_MONEY_NOTI_GAME()
        {
            // The player quits only after confirming the message box.
            ShowBoxMsg("你身上的游戏币不足！", () =>
            {
                GameBase_QuitGame();
            }); 
        }

        /// <summary>
        ///     余额不足
        /// </summary>
        public override void Action_NoMoneyTickRoom()
        {
            GameBase_QuitGame();
        }
        /// <summary>
        /// 玩家离开
        /// </summary>
        /// <param name="userInfo"></param>
        public override void Action_UserLeft(SUserBaseInfo userInfo)
        {
            // Hides the leaving player's group and clears their slot in UserInfos.
            int direction = GetFishPlayerDirection(userInfo.iDeskStation);
            m_GameUIManager.PlayerGroups[direction].gameObject.SetActive(false);
            UserInfos[direction] = null;
        }

        /// <summary>
        /// 离开游戏
        /// </summary>
        public override void Action_LeftGame()
        {
            GameBase_QuitGame();
        }

        /// <summary>
        /// 重设音效大小
        /// </summary>
        public override void Action_ResetBGVolume()
        {
            // Skipped while the UI singleton is missing, for example before the UI scene is
            // loaded.
            if (GameUIManager_40000104.Instance != null)
                GameUIManager_40000104.Instance.Audio_GameBG.volume = GameSet.BGMusicVolume;
        }

        public void Action_NormalChat(MSG_GR_RS_NormalTalk talkMsg)
        {

        }
		
		/// <summary>
		/// Stores the sitting user in the direction slot. For the local player, it also asks for
		/// base info, makes that group MyPlayerGroup, requests the scene unless the room seats
		/// players automatically, and wipes all fish.
		/// </summary>
		public override void Action_UserSit(SUserBaseInfo userInfo)
		{
			//有玩家坐下,如果是自己坐下，则开始
			int direction = GetFishPlayerDirection(userInfo.iDeskStation);
			UnityEngine.Debug.Log ("玩家坐下！！！！ szNickName:" + userInfo.szNickName + "  uiUserID:" + userInfo.uiUserID + "  direction:" + direction + "  userInfo.iDeskStation:" + userInfo.iDeskStation);
			UserInfos[direction] = userInfo;
			bool ISMySelf = false;
			if(userInfo.uiUserID==MyUserInfo.uiUserID)
			{
                UnityEngine.Debug.Log("玩家坐下！！！！ 2222222222");
				ISMySelf=true;
                SendGameData((int)MsgMainId.MSG_MAIN_GAME, (int)MsgAssistId.SUB_C_GET_BASE_INFO);
                m_GameUIManager.MyPlayerGroup = m_GameUIManager.PlayerGroups[direction];
				if (!CommonManager.IsAutoSit (NetWServer.Instance.CurrentRoomInfo.dwRoomRule)) {
					//不是默认坐下才发包
					SendGameData ((int)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_C_GET_SCENE); //准备游戏
				}
				DestroyAllFish ();
			}
            // Every sitting player's group, local or not, is shown and filled with their info.
            m_GameUIManager.PlayerGroups[direction].gameObject.SetActive(true);
			m_GameUIManager.PlayerGroups[direction].ShowUserInfo(userInfo,ISMySelf);
		}
		
		/// <summary>
		/// Quits the application for any deskStation value.
		/// </summary>
		public override void Action_UserCut (int deskStation)
		{
			UnityEngine.Debug.Log ("玩家断线了！！");
			Application.Quit ();
		}
    }
}
