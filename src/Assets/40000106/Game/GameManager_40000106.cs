/*
 * Runs the client side of a fish-shooting table. HandleData routes each server sub-message by
 * dwAssistantID into state kept on this singleton and into calls on GameUIManager_40000106, which
 * owns the seat groups and the live fish. Normal trace packets are decoded into FishDataS entries,
 * and single-line special traces are queued as raw bytes. The IEParseFishData coroutine, started
 * in Awake after the struct sizes are measured, takes at most one item from each queue every 0.2
 * seconds. LoadFishXml turns the formation XML named by a scene change into delayed fish spawns.
 * All positions arrive in a 1440 by 900 server space and are mapped into a centred ResolutionWidth
 * by ResolutionHeigth space, mirrored for desk stations above 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Security;
using Mono.Xml;
using Game_Fish;
using LitJson;
namespace Game_40000106
{
    public class GameManager_40000106 : GameBase
    {
        /// <summary>
        /// Reads GameUIManager_40000106.Instance on every access instead of caching it, so each use
        /// sees whatever that property returns at the time of the call.
        /// </summary>
        private GameUIManager_40000106 m_GameUIManager
        {
            get { return GameUIManager_40000106.Instance; }
        }
        #region 网络数据-编解码相关

        #region 基本数据结构
        /// <summary>
        /// Pairs a decoded CMD_S_FishTrace header with its path points, already converted to real
        /// space. ParseFishTrace queues these in FishByteDataList, and IEParseFishData hands them
        /// one at a time to ReadAFishOn, where the points are smoothed before the fish is created.
        /// </summary>
        public struct FishDataS
        {
            public CMD_S_FishTrace tempMsg;
            public List<FishPoint> FishPoint;
        }
        #endregion

        #endregion


        #region 大厅配置和曲线资源处理

        /// <summary>
        /// Filled by the SUB_S_CONFIG_INFO handler. The shoot and robot-shoot handlers index
        /// nCannonShowNumList and nCannonLevelValList with the message's cannon level index, so
        /// they rely on this having been set first; HasReceiveConfigData records that it has.
        /// </summary>
        [System.NonSerialized]
        public CMD_S_CONFIG_INFO ConfigData;

        #endregion


        #region 静态相关
        /// <summary>
        /// Set by Awake. Until then the Instance getter falls back to a scene search with
        /// FindObjectOfType, and it returns null if no such component exists.
        /// </summary>
        private static GameManager_40000106 myInstance;
        public static GameManager_40000106 Instance
        {
            get
            {
                if (myInstance == null)
                {
                    myInstance = FindObjectOfType(typeof(GameManager_40000106)) as GameManager_40000106;
                }
                return myInstance;
            }
        }
        #endregion
        #region 通用变量

        /// <summary>
        /// Starts at GameState_Init. LoadGameScene replaces it with the server status, a scene
        /// change sets GameState_Jiesuan, and ResetGameState moves it to GameState_FishQun once it
        /// is no longer Init.
        /// </summary>
        [System.NonSerialized]
        public GameState CurrentGameState = GameState.GameState_Init;

        [System.NonSerialized]
        public byte MyGunLevel;
        [System.NonSerialized]
        public ushort BulletIDControl = 1;

        #endregion
        #region 鱼相关变量和方法
        /// <summary>
        /// 鱼游动的数据
        /// </summary>
        public List<FishDataS> FishByteDataList = new List<FishDataS>();
        /// <summary>
        /// Raw payloads of single-line big-fish messages, kept undecoded until IEParseFishData
        /// passes one to ParseSpecialFishTrace. A scene change and DestroyAllFish both clear it, so
        /// pending entries from an old scene are dropped.
        /// </summary>
        public List<byte[]> SpecailFishByteDataList = new List<byte[]>();
        /// <summary>
        /// TraceLength, PointLength and SpecialTraceLength are byte sizes of the wire structs,
        /// measured once in Awake. The trace parsers split incoming buffers at these offsets.
        /// </summary>
        private int TraceLength;
        private int PointLength;
        private int SpecialTraceLength;

        #endregion

        #region 重大事件时间

        [HideInInspector]
        public bool IsLoadingFinish;

        [HideInInspector]
        public bool IsGameBegin;

        private bool IsQuitGame = false;

        [HideInInspector]
        public bool HasReceiveConfigData;

        /// <summary>
        /// Set only at the end of LoadGameScene, after the background image download has finished
        /// and the state has been applied.
        /// </summary>
        [HideInInspector]
        public bool HasReceiveSenceData;
        #endregion

        /// <summary>
        /// The struct sizes are measured before the parse coroutine starts, so the first queued
        /// trace is split with the correct lengths. Assigning myInstance here overrides any earlier
        /// lookup made through the Instance getter.
        /// </summary>
        void Awake()
        {

            myInstance = this;
            TraceLength = DataParse.GetStructLength<CMD_S_FishTrace>();
            PointLength = DataParse.GetStructLength<FishTracePoint>();
            SpecialTraceLength = DataParse.GetStructLength<CMD_S_FishSpecialTrace1>();
            StartCoroutine(IEParseFishData());
        }
        void Start()
        {

        }
        public void HandlePaoDian(NetMessageHead headStruct, byte[] mainData)
        {
            switch (headStruct.dwAssistantID)
            {
                case (uint)GameMsg.SUB_S_PAO_DIAN_POP://弹出计时
                    {
                        // Only logs the current countdown, the handle code and the award money.
                        // The next sub ID (pop plus one) is accepted and does nothing.
                        Debug.Log("@@@@@@@@  PaoDianLeftTime:" + PaoDianLeftTime + " dwHandleCode:" + headStruct.dwHandleCode + "  iCurAwardMoney:" + PaoDian_UserData.iCurAwardMoney);
                        break;
                    }
                case (uint)GameMsg.SUB_S_PAO_DIAN_POP + 1://通知客户端用户领取金币
                    {
                        break;
                    }
            }
        }
       
        /// <summary>
        /// Each case decodes mainData with DataParse into the struct for its sub ID. Seat-related
        /// cases map the server chair to a PlayerGroups index through GetFishPlayerDirection; the
        /// money, energy and lock cases ignore indexes outside 0 to 5. Unknown sub IDs reach the
        /// empty default case.
        /// </summary>
        public override void HandleData(NetMessageHead headStruct, byte[] mainData)
        {
            switch (headStruct.dwAssistantID)
            {
                case (uint)GameMsg.SUB_S_GAME_SCENE: //场景信息开始
                    // Runs as a coroutine because the background image for the sea scene has to
                    // finish downloading before the scene state is applied.
                    StartCoroutine(LoadGameScene(mainData));
                    break;
                case (uint)GameMsg.SUB_S_CONFIG_INFO://房间配置信息
                    {
                        Debug.LogError("房间配置信息 ");
                        ConfigData = DataParse.BytesToStruct<CMD_S_CONFIG_INFO>(mainData);
                        HasReceiveConfigData = true;
                        // Compares current money with the configured tip threshold. With
                        // iClientLessMoneyTip 100, money 99 gives false and money 100 gives true.
                        if (MyUserInfo.iMoney < ConfigData.iClientLessMoneyTip)
                        {
                            IsEnoughMoneyOnStart = false;
                        }
                        else
                        {
                            IsEnoughMoneyOnStart = true;
                        }
                        // For every visible seat, shows the first cannon level value and picks the
                        // gun model. A show number of 2 in the first slot activates Obj_Gun_Two,
                        // and any other value activates Obj_Gun_Three. The other model is always
                        // turned off.
                        for (int i = 0; i < m_GameUIManager.PlayerGroups.Length; i++)
                        {
                            if (m_GameUIManager.PlayerGroups[i].gameObject.activeInHierarchy)
                            {
                                m_GameUIManager.PlayerGroups[i].UILbl_GunLevel.text = ConfigData.nCannonLevelValList[0].ToString();

                                if (ConfigData.nCannonShowNumList[0] == 2)
                                {
                                    m_GameUIManager.PlayerGroups[i].Obj_Gun_Two.SetActive(true);
                                    m_GameUIManager.PlayerGroups[i].Obj_Gun_Three.SetActive(false);
                                }
                                else
                                {
                                    m_GameUIManager.PlayerGroups[i].Obj_Gun_Three.SetActive(true);
                                    m_GameUIManager.PlayerGroups[i].Obj_Gun_Two.SetActive(false);
                                }
                                m_GameUIManager.PlayerGroups[i].ShowExpInfo();
                                m_GameUIManager.PlayerGroups[i].UpDateUserInfo();
                            }
                        }
                        // The fish trace request goes out only after the config arrives. Trace
                        // messages therefore come after ConfigData is set, completing the chain
                        // that starts when the local user sits.
                        SendGameData((int)GameMsg.SUB_C_REQUEST_FISHTRACE, 1);
                        Debug.Log("@@@@@ 获取游戏配置信息 time:" + Time.realtimeSinceStartup + "  dateTime:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " nCannonLevelValSize:" + ConfigData.nCannonLevelValSize + " nBulletCountInSereen:" + ConfigData.nBulletCountInSereen + " iClientLessMoneyTip:" + ConfigData.iClientLessMoneyTip + " iClientExitTimes:" + ConfigData.iClientExitTimes);
                        break;
                    }
                case (uint)GameMsg.SUB_S_CHANGE_SCENCE://Can't Be Remove!!!
                    {
                        Debug.Log("@@@ 切换场景");
                        CMD_S_ChangeScene msg = DataParse.BytesToStruct<CMD_S_ChangeScene>(mainData);
                        // Marks the settlement state and reads the trace file name from the fixed
                        // byte field: Encoding.Default decoding, then trailing NUL padding and
                        // whitespace trimmed. FileVersion is stored for the version check in
                        // LoadFishXml.
                        CurrentGameState = GameState.GameState_Jiesuan;
                        string FileName = System.Text.Encoding.Default.GetString(msg.szTraceFile).Trim('\0').Trim();
                        FileVersion = msg.szFileVersion;
                        // Clearing both queues stops fish from the previous scene from being
                        // spawned by IEParseFishData after the switch. Fish that are not IsCanSeen
                        // only have their component disabled; their objects are not destroyed
                        // here.
                        FishByteDataList.Clear();
                        SpecailFishByteDataList.Clear();
                        for (int i = 0; i < m_GameUIManager.FishList.Count; i++)
                        {
                            if (!m_GameUIManager.FishList[i].IsCanSeen)
                            {
                                m_GameUIManager.FishList[i].enabled = false;
                            }
                        }
                        // Releases every seat's fish lock so no gun keeps following a fish from
                        // the outgoing scene.
                        for (byte i = 0; i < m_GameUIManager.PlayerGroups.Length; i++)
                        {
                            if (m_GameUIManager.PlayerGroups[i].gameObject.activeInHierarchy)
                            {
                                if (m_GameUIManager.PlayerGroups[i].FollowTargetFish != null)
                                {
                                    m_GameUIManager.PlayerGroups[i].SetLockFish(null);
                                }
                            }
                        }


                        StartCoroutine(m_GameUIManager.ChangeSence(msg.CureSeaSceneKind));
                        Debug.Log("  fileName:" + FileName + "  fileVersion:" + FileVersion + "  indexLength" + FileName.IndexOf('.') + " CureSeaSceneKind:" + msg.CureSeaSceneKind);
                        // LoadFishXml reads this later and rejects it unless
                        // IsRelativeConfigFileName accepts it.
                        FishTraceXmlFile = FileName;
                        break;
                    }
                case (uint)GameMsg.SUB_S_USER_INFO://更新用户金币信息
                    {
                        CMD_S_MONEY_NOTIFY msg = DataParse.BytesToStruct<CMD_S_MONEY_NOTIFY>(mainData);
                        // Only seats 0 to 5 are updated. Afterwards the shared
                        // CommonBase._MyUserInfo money is copied from MyPlayerGroup, whichever
                        // seat the message was for.
                        int direction = GetFishPlayerDirection(msg.wChairID);
                        if (direction >= 0 && direction <= 5)
                        {
                            if (m_GameUIManager.PlayerGroups[direction].gameObject.activeInHierarchy)
                            {
                                m_GameUIManager.PlayerGroups[direction].UserInfo.iMoney = msg.iMoney;
                                m_GameUIManager.PlayerGroups[direction].UpDateUserInfo();
                            }
                            else
                            {
                                Debug.LogError("玩家信息没有显示出来");
                            }
                            CommonBase._MyUserInfo.iMoney = GameUIManager_40000106.Instance.MyPlayerGroup.UserInfo.iMoney;
                        }
                        else
                        {
                            Debug.Log("错误！！！   direction:" + direction);
                        }
                        break;
                    }
                #region 鱼的轨迹等相关
                case (uint)GameMsg.SUB_S_FISHTRACE://鱼的轨迹开始
                    {
                        // Every trace message first calls ResetGameState, which ends a formation
                        // and hides its note. The payload is parsed at once with fish kind 50
                        // excluded, and the resulting fish are queued rather than created.
                        ResetGameState();
                        ParseFishTrace(mainData, 50);
                        break;
                    }
                case (uint)GameMsg.SUB_S_FISHTRACE + 2://单条线大鱼
                    {
                        ResetGameState();
                        // Only queued here. Decoding waits for IEParseFishData, which takes one
                        // entry per 0.2 second tick.
                        SpecailFishByteDataList.Add(mainData);
                        break;
                    }
                case (uint)GameMsg.SUB_S_FISHTRACE + 3://网鱼
                    {
                        // Net-fish messages skip the queues: they are decoded and handed straight
                        // to CreateCircleFish with the value 65.
                        CMD_S_FishSpecialTrace2 msg = DataParse.BytesToStruct<CMD_S_FishSpecialTrace2>(mainData);
                        StartCoroutine(m_GameUIManager.CreateCircleFish(msg, 65));
                        break;
                    }
                #endregion
                case (uint)GameMsg.SUB_S_USER_SHOOT://发射子弹
                    {
                        // fAngle arrives in tenths of a degree, so 900 becomes 90.0.
                        // byCannonLevelIndex selects both the two-barrel flag (show number equal
                        // to 2) and the cannon value from ConfigData. The final false and 0 mark
                        // this as a player shot rather than a robot shot.
                        CMD_S_UserShoot UserShootData = DataParse.BytesToStruct<CMD_S_UserShoot>(mainData);
                        int direction = GetFishPlayerDirection(UserShootData.wChairID);
                        m_GameUIManager.PlayerGroups[direction].ShotGun(ConfigData.nCannonShowNumList[(int)UserShootData.byCannonLevelIndex] == 2, UserShootData.dwBulletID, ConfigData.nCannonLevelValList[(int)UserShootData.byCannonLevelIndex], (UserShootData.fAngle / 10.0f), false, 0);
                        break;
                    }
                case (uint)GameMsg.SUB_S_HIT_FISH://捕获鱼成功
                    {
                        // The payload is a CMD_S_HitFish header followed, when nFloatFishCount is
                        // positive, by packed HitSubFishItem records. For example, with a 20-byte
                        // header and a 44-byte message, the trailing 24 bytes are decoded as the
                        // sub-fish list. With a zero count the list passed on stays empty.
                        int hitFishInfoLength = DataParse.GetStructLength<CMD_S_HitFish>();
                        byte[] hitFishDataBuffer = new byte[hitFishInfoLength];
                        Array.Copy(mainData, hitFishDataBuffer, hitFishInfoLength);
                        CMD_S_HitFish HitFishData = DataParse.BytesToStruct<CMD_S_HitFish>(hitFishDataBuffer);
                        List<HitSubFishItem> subFishList = new List<HitSubFishItem>();
                        if (HitFishData.nFloatFishCount > 0)
                        {
                            byte[] hitSubFishDataBuffer = new byte[mainData.Length - hitFishInfoLength];
                            Array.Copy(mainData, hitFishInfoLength, hitSubFishDataBuffer, 0, mainData.Length - hitFishInfoLength);
                            subFishList = DataParse.ByteListToStructList<HitSubFishItem>(hitSubFishDataBuffer);
                        }
                        m_GameUIManager.HandleHitFish(HitFishData, subFishList);
                        break;
                    }
                case (uint)GameMsg.SUB_S_NOTIFY_CANON_ENERGY_AND_ZHONGLI://大炮的能量改变
                    {
                        CMD_S_CannonEnergyAndZhongli PowerMsg = DataParse.BytesToStruct<CMD_S_CannonEnergyAndZhongli>(mainData);
                        int direction = GetFishPlayerDirection(PowerMsg.wChairID);
                        if (direction >= 0 && direction <= 5)
                        {
                            m_GameUIManager.PlayerGroups[direction].SetPower(PowerMsg.btFlag);
                        }
                        break;
                    }
                case (uint)GameMsg.SUB_S_CPTRFISHINFO://游戏结束后收到的捕鱼信息
                    {
                        Debug.Log("@@@@ 获取捕获鱼个数等分数信息 Time:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        // The message must be longer than the CMD_S_CptrFishInfo header; otherwise
                        // it is logged and HandleData returns. The remainder is decoded as packed
                        // CMD_S_CptrFishItem records.
                        int fishInfoLength = DataParse.GetStructLength<CMD_S_CptrFishInfo>();
                        if (mainData.Length <= fishInfoLength)
                        {
                            Debug.LogError(" mainData.Length <= fishInfoLength");
                            return;
                        }
                        byte[] fishInfoBuffer = new byte[fishInfoLength];
                        byte[] fishListBuffer = new byte[mainData.Length - fishInfoLength];
                        Array.Copy(mainData, fishInfoBuffer, fishInfoLength);
                        Array.Copy(mainData, fishInfoLength, fishListBuffer, 0, fishListBuffer.Length);
                        CMD_S_CptrFishInfo fishInfoData = DataParse.BytesToStruct<CMD_S_CptrFishInfo>(fishInfoBuffer);
                        List<CMD_S_CptrFishItem> fishInfoList = DataParse.ByteListToStructList<CMD_S_CptrFishItem>(fishListBuffer);
                        // Counts are stored by kind minus one, so kind 1 lands in slot 0 and kind
                        // 31 in slot 30. A later item with the same kind overwrites the earlier
                        // count.
                        uint[] fishCountArray = new uint[31];
                        for (int i = 0; i < fishInfoList.Count; i++)
                        {
                            CMD_S_CptrFishItem fishItem = fishInfoList[i];
                            fishCountArray[fishItem.btFishKind - 1] = fishItem.wFishCount;
                        }
                        m_GameUIManager.UI_Settlement.ShowInfo(fishInfoData.iWinMoney, m_GameUIManager.MyPlayerGroup.UserInfo.iMoney, fishCountArray);

                        break;
                    }
                case (uint)GameMsg.SUB_S_LOCK_FISH://锁定鱼
                    {
                        CMD_S_LockFish LockFishInfo = DataParse.BytesToStruct<CMD_S_LockFish>(mainData);
                        int direction = GetFishPlayerDirection(LockFishInfo.wChairID);
                        if (direction >= 0 && direction <= 5)
                        {
                            // A lock value of 1 searches FishList for the first fish with the
                            // matching dwFishID; if none matches, the seat's lock is left
                            // unchanged. Any other value clears the lock.
                            if (LockFishInfo.btLock == 1)//锁定
                            {
                                for (int i = 0; i < m_GameUIManager.FishList.Count; i++)
                                {
                                    if (LockFishInfo.dwFishID == m_GameUIManager.FishList[i].FishData.dwFishID)
                                    {
                                        m_GameUIManager.PlayerGroups[direction].SetLockFish(m_GameUIManager.FishList[i]);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                m_GameUIManager.PlayerGroups[direction].SetLockFish(null);
                            }
                        }
                        break;
                    }
                    
                case (uint)GameMsg.SUB_S_ROBOT_SHOOT:
                    {
                        CMD_S_RobotShoot RobotShootData = DataParse.BytesToStruct<CMD_S_RobotShoot>(mainData);
                        // The seat is taken from the robot's chair. HelJiQiRen_ID records
                        // btProcUserChairID from the message, and ShotGun receives true with the
                        // robot chair, unlike the player shot case.
                        int direction = GetFishPlayerDirection(RobotShootData.btRobotChairID);

                        m_GameUIManager.PlayerGroups[direction].HelJiQiRen_ID = RobotShootData.btProcUserChairID;
                        m_GameUIManager.PlayerGroups[direction].ShotGun(ConfigData.nCannonShowNumList[(int)RobotShootData.btCannonLevelIndex] == 2, RobotShootData.dwBulletID, ConfigData.nCannonLevelValList[(int)RobotShootData.btCannonLevelIndex], (RobotShootData.fAngle / 10.0f), true, RobotShootData.btRobotChairID);
                        break;
                    }
                default:
                    break;
            }
        }
        /// <summary>
        /// Waits for the background download before applying anything. btStatus is converted
        /// through its decimal text with Enum.Parse, so a status of 3 becomes "3" and then the
        /// GameState whose value is 3. Entering GameState_FishZhen shows the formation note and
        /// removes all current fish before the loading screen is hidden.
        /// </summary>
        IEnumerator LoadGameScene(byte[] mainData)
        {
            CMD_S_GameScene msg = DataParse.BytesToStruct<CMD_S_GameScene>(mainData);
            yield return StartCoroutine(m_GameUIManager.DownLoadBackgroundIMG(msg.btCureSeaSceneKind));
            CurrentGameState = (GameState)(int)Enum.Parse(typeof(GameState), msg.btStatus.ToString());
            HasReceiveSenceData = true;
            if (CurrentGameState == GameState.GameState_FishZhen)
            {
                m_GameUIManager.IsYuZhenNote = true;
                m_GameUIManager.Obj_YuZhenNote.SetActive(true);
                DestroyAllFish();
            }
            GameBase_HideGameLoadingScene();
            Debug.Log("@@@@@ 获取场景信息  btCureSeaSceneKind:" + msg.btCureSeaSceneKind + "  btStatus:" + msg.btStatus);
        }
        /// <summary>
        /// 炮点相关
        /// </summary>
        public MSG_PaoDian_Config PaoDian_Config;
        public MSG_PaoDian_UserData PaoDian_UserData;
        [HideInInspector]
        public float PaoDianLeftTime = 0;
        /// <summary>
        /// Finds the first visible seat with a non-null UserInfo whose uiUserID matches the
        /// message's iUserID. It starts that seat's UpdateExpLevel coroutine and stops searching.
        /// </summary>
        public override void Action_UpateExpLevel(MSG_GR_UpdateLevel updateExpLevelInfo)
        {
            for (int i = 0; i < m_GameUIManager.PlayerGroups.Length; i++)
            {
                if (m_GameUIManager.PlayerGroups[i].gameObject.activeInHierarchy)
                {
                    if (m_GameUIManager.PlayerGroups[i].UserInfo != null)
                    {
                        if (m_GameUIManager.PlayerGroups[i].UserInfo.uiUserID == updateExpLevelInfo.iUserID)
                        {
                            StartCoroutine(m_GameUIManager.PlayerGroups[i].UpdateExpLevel(updateExpLevelInfo));
                            break;
                        }
                    }
                }
            }
        }
        public override void Action_ResetBGVolume()
        {
            // Sets the background music volume only when the UI manager instance exists.
            if (GameUIManager_40000106.Instance != null)
            {
                GameUIManager_40000106.Instance.Audio_GameBG.volume = GameSet.BGMusicVolume;
            }
        }
        /// <summary>
        /// Trace data that arrives while the state is still GameState_Init leaves it unchanged. Any
        /// other state becomes GameState_FishQun. The formation note is hidden only when it is
        /// flagged as showing.
        /// </summary>
        void ResetGameState()
        {
            if (CurrentGameState != GameState.GameState_Init)
            {
                CurrentGameState = GameState.GameState_FishQun;
            }
            if (m_GameUIManager.IsYuZhenNote)
            {
                m_GameUIManager.IsYuZhenNote = false;
                m_GameUIManager.Obj_YuZhenNote.SetActive(false);
            }
        }
        /// <summary>
        /// Loops for the life of this component. While FishStopTime is not positive, each tick
        /// creates at most one queued normal fish and parses at most one special trace, so up to
        /// five of each per second. An entry is removed before it is processed, so one that throws
        /// is logged and dropped, not retried. The wait sits outside the try because C# does not
        /// allow yield return inside a try that has a catch.
        /// </summary>
        IEnumerator IEParseFishData()
        {
            while (true)
            {
                try
                {
                    if (m_GameUIManager.FishStopTime <= 0)
                    {
                        if (FishByteDataList.Count > 0)//优先级比较高的鱼（解析轨迹的时候直接生成的鱼）
                        {
                            FishDataS FishDa = FishByteDataList[0];
                            FishByteDataList.RemoveAt(0);
                            ReadAFishOn(FishDa);
                        }
                        if (SpecailFishByteDataList.Count > 0 && SpecailFishByteDataList.Count > 0)
                        {
                            byte[] mainData = SpecailFishByteDataList[0];
                            SpecailFishByteDataList.RemoveAt(0);
                            ParseSpecialFishTrace(mainData);
                        }
                    }

                }
                catch (Exception e)
                {
                    Debug.LogError("生成一条鱼出错了！！！" + e.Message);
                }
                yield return new WaitForSeconds(0.2f);
            }

        }
        /// <summary>
        /// Smooths the queued points with SetFishMovePointList and picks the draw depth from the
        /// fish kind before handing both to CreateFish.
        /// </summary>
        void ReadAFishOn(FishDataS FishDa)
        {
            //解析完毕，创建鱼对象
            m_GameUIManager.CreateFish(FishDa.tempMsg, SetFishMovePointList(FishDa.FishPoint), m_GameUIManager.GetFishDepthByFishKind(FishDa.tempMsg.btFishKind), true, true);
        }
        void ParseSpecialFishTrace(byte[] mainData)
        {
            //此处又到了解析轨迹的部分CMD_S_FishTrace
            byte[] TraceData = new byte[SpecialTraceLength];
            // The first SpecialTraceLength bytes become the CMD_S_FishSpecialTrace1 header and the
            // rest the packed points. A payload shorter than the header gives a negative array
            // size; the exception then ends in the catch of IEParseFishData.
            byte[] PointData = new byte[mainData.Length - SpecialTraceLength];
            for (int i = 0; i < mainData.Length; i++)
            {
                if (i >= 0 && i < TraceData.Length)
                {
                    TraceData[i] = mainData[i];
                }
                else
                {
                    PointData[i - TraceData.Length] = mainData[i];
                }
            }
            CMD_S_FishSpecialTrace1 TraceMsg = DataParse.BytesToStruct<CMD_S_FishSpecialTrace1>(TraceData);
            List<FishTracePoint> PointList = DataParse.ByteListToStructList<FishTracePoint>(PointData);
            List<FishPoint> FishPoints = new List<FishPoint>();

            for (int i = 0; i < PointList.Count; i++)
            {
                FishPoint tempP = new FishPoint();
                tempP.MovePoint = ScreenPointToRealPoint(PointList[i].nInitX, PointList[i].nInitY);
                // Server speeds are in hundredths, so an nSpead of 250 becomes 2.5. Positions go
                // through ScreenPointToRealPoint, which scales and applies seat mirroring.
                tempP.MoveSpeed = (float)(PointList[i].nSpead * 0.01);
                FishPoints.Add(tempP);
            }
            FishPoints = SetFishMovePointList(FishPoints);
            m_GameUIManager.CreateSpecialFish(TraceMsg, FishPoints, m_GameUIManager.GetFishDepthByFishKind(TraceMsg.btFishKind));
        }



        /// <summary>
        /// 解析单条轨迹
        /// </summary>
        /// <param name="mainData"></param>
        void ParseFishTrace(byte[] mainData, int exceptFishKind)
        {
            // The payload is a run of records, each a CMD_S_FishTrace header followed by
            // nInitCount points; one record is parsed and the method recurses on the rest. At
            // least a header and two points are required. With TraceLength 40, PointLength 8 and
            // nInitCount 3, a record is 64 bytes, so a 128-byte payload recurses once on the last
            // 64 bytes.
            if (mainData.Length < TraceLength + 2 * PointLength)
            {
                Debug.LogError(" ParseFishTrace  解析鱼的轨迹时收到的数据不对");
                return;
            }
            byte[] TraceData = new byte[TraceLength];
            for (int i = 0; i < TraceData.Length; i++)
            {
                TraceData[i] = mainData[i];
            }
            CMD_S_FishTrace FishTraceData = DataParse.BytesToStruct<CMD_S_FishTrace>(TraceData);
            int PointLengthTotal = FishTraceData.nInitCount * PointLength;
            int TPLength = TraceLength + PointLengthTotal;
            // If nInitCount claims more points than the buffer holds, the current record and
            // everything after it are dropped.
            if (TPLength > mainData.Length)
            {
                Debug.LogError(" ParseFishTrace  解析鱼的轨迹时收到的数据不对 totalLength > mainData.Length");
                return;
            }
            byte[] PointData = new byte[PointLengthTotal];
            byte[] RemainData = new byte[mainData.Length - TPLength];

            for (int i = TraceLength; i < mainData.Length; i++)
            {
                if (i < TPLength)
                {
                    PointData[i - TraceLength] = mainData[i];
                }
                else if (i >= TPLength && i < mainData.Length)
                {
                    RemainData[i - TPLength] = mainData[i];
                }
            }
            // Records whose btFishKind or FishKindGroup1 equals exceptFishKind are skipped, but
            // their bytes are still consumed so later records parse from the right offset.
            if (FishTraceData.btFishKind != exceptFishKind && FishTraceData.FishKindGroup1 != exceptFishKind)
            {
                List<FishTracePoint> PointList = DataParse.ByteListToStructList<FishTracePoint>(PointData);
                List<FishPoint> FishPoints = new List<FishPoint>();
                for (int i = 0; i < PointList.Count; i++)
                {
                    FishPoint tempP = new FishPoint();
                    tempP.MovePoint = ScreenPointToRealPoint(PointList[i].nInitX, PointList[i].nInitY);
                    tempP.MoveSpeed = (float)(PointList[i].nSpead * 0.01);
                    FishPoints.Add(tempP);
                }
                FishDataS temp;
                temp = new FishDataS();
                temp.tempMsg = FishTraceData;
                temp.FishPoint = FishPoints;
                // Queued entries with the same dwFishID are removed before the new one is
                // appended, so the newest trace for a fish is the one that gets created.
                for (int i = 0; i < FishByteDataList.Count; i++)
                {
                    FishDataS tempE = FishByteDataList[i];
                    if (tempE.tempMsg.dwFishID == FishTraceData.dwFishID)
                    {
                        FishByteDataList.Remove(FishByteDataList[i]);
                    }
                }
                FishByteDataList.Add(temp);
            }
            if (RemainData.Length > 0)
            {
                ParseFishTrace(RemainData, exceptFishKind);
            }
        }
        public List<FishPoint> SetFishMovePointList(List<FishPoint> fishPointList)
        {
            // With two points or fewer the input list is returned unchanged. Otherwise a Spline
            // through the integer-truncated x and y of each control point is sampled into 500-slot
            // buffers, and GetCurve reports how many samples were written. Every sample takes the
            // z of the first control point.
            int pointCount = fishPointList.Count;
            if (pointCount > 2)
            {
                List<FishPoint> returnFishPointList = new List<FishPoint>();
                try
                {
                    POINT[] pointArray = new POINT[pointCount];
                    for (int i = 0; i < pointCount; i++)
                    {
                        pointArray[i].x = (int)fishPointList[i].MovePoint.x;
                        pointArray[i].y = (int)fishPointList[i].MovePoint.y;
                    }
                    Spline tempF = new Spline(pointArray, pointCount);
                    tempF.Generate();
                    float[] xPoints = new float[500];
                    float[] yPoints = new float[500];
                    int numPointsOnCurve = 0;
                    tempF.GetCurve(xPoints, yPoints, ref numPointsOnCurve);

                    // Samples start with the speed and stop time of control point 0, which is why
                    // pPI starts at 1. When a sample falls within 2 units of the next control
                    // point, that point's speed and stop time are adopted and pPI advances. With
                    // points A at speed 1 and B at speed 2, samples keep speed 1 until one lands
                    // near B.
                    float movePointStopTime = fishPointList[0].StopTime;
                    float moveSpeed = fishPointList[0].MoveSpeed;
                    int pPI = 1;
                    for (int j = 0; j < numPointsOnCurve; j++)
                    {
                        FishPoint fishPoint = new FishPoint();
                        Vector3 CemreaPoint = new Vector3(xPoints[j], yPoints[j], fishPointList[0].MovePoint.z);
                        // A sample equal to the previous one normalises to zero and is skipped, so
                        // the path never holds two identical consecutive positions.
                        if (returnFishPointList.Count > 0)
                        {
                            Vector3 normalizePoint = (CemreaPoint - returnFishPointList[returnFishPointList.Count - 1].MovePoint).normalized;
                            if (normalizePoint.Equals(Vector3.zero))
                            {
                                continue;
                            }
                        }
                        fishPoint.MovePoint = CemreaPoint;
                        if (pPI <= pointCount - 1)
                        {
                            if ((fishPoint.MovePoint - fishPointList[pPI].MovePoint).magnitude < 2.0f)
                            {
                                movePointStopTime = fishPointList[pPI].StopTime;
                                moveSpeed = fishPointList[pPI].MoveSpeed;
                                pPI++;
                            }
                        }
                        fishPoint.MoveSpeed = moveSpeed;
                        fishPoint.StopTime = movePointStopTime;
                        // A stop time is kept only on the single sample where it was adopted;
                        // later samples get 0 until another control point is reached.
                        if (movePointStopTime > 0)
                        {
                            movePointStopTime = 0f;
                        }
                        returnFishPointList.Add(fishPoint);
                    }
                }
                catch { }
                // Any exception from the spline is swallowed. If nothing was produced, the caller
                // gets the original points back, so a failed smoothing still leaves a usable path.
                // Callers such as DianJuZhen pass lists that have already been through this
                // method.
                if (returnFishPointList.Count > 0)
                {
                    return returnFishPointList;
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
        [HideInInspector]
        public bool IsEnoughMoneyOnStart = true;
        #region 鱼背景相关

        /// <summary>
        /// Size of the design space that fish coordinates are mapped into. Positions are centred on
        /// the origin, so x runs from minus half to plus half of ResolutionWidth.
        /// </summary>
        public float ResolutionWidth = 1136f;
        public float ResolutionHeigth = 640f;
        /// <summary>
        /// Replaced by the scene-change handler. FileVersion must equal the XML root's version
        /// attribute, or LoadFishXml stops before reading any traces.
        /// </summary>
        private string FishTraceXmlFile = "Temp.xml";
        private int FileVersion = 1;
        #endregion
        #region 进度条
        public IEnumerator LoadFishXml()
        {
            // The path is AssetBundlePath, then the room's uNameID, then "/Common/Config/", then
            // the validated file name. The root tag must be "config" with a matching version. Each
            // Trace child is handled by its typeid from 1 to 5. Most fish are scheduled through
            // DianJuZhen or YuanXingYuZhen after StartLoadTimes seconds, so this coroutine ends
            // before they appear; typeid 5 instead waits inside this coroutine between circles.
            SecurityParser sp = new SecurityParser();
            if (!IsRelativeConfigFileName(FishTraceXmlFile))
            {
                Debug.LogError("  invalid trace file name:" + FishTraceXmlFile);
                yield break;
            }
            string xmlPath = CommonManager.AssetBundlePath() + NetWServer.Instance.CurrentRoomInfo.uNameID + "/Common/Config/" + FishTraceXmlFile;
            Debug.Log("   xmlPath:" + xmlPath);
            sp.LoadXml(CommonManager.GetFileData(xmlPath));
            SecurityElement se = sp.ToXml();
            if (se.Tag.Equals("config"))
            {
                int version = int.Parse(se.Attribute("version").Trim());
                if (version != FileVersion)
                {
                    Debug.LogError("  version!=fileVersion  version:" + version + "  fileVersion:" + FileVersion);

                    yield return new WaitForSeconds(0.1f);
                    yield break;
                }
                foreach (SecurityElement traceItem in se.Children)
                {
                    if (traceItem.Tag.Equals("Trace"))
                    {
                        string typeid = traceItem.Attribute("typeid");
                        int StartLoadTimes = 0;
                        // Typeid 1: a TracePoint child supplies a template path in server units,
                        // so it must come before PMFishCfg or the template stays empty. Each
                        // PMFishCfg fish gets fresh FishPoint copies of the template. This is
                        // needed because FishPoint is modified through the list, which means it is
                        // a reference type and edits would otherwise change the shared template.
                        if (typeid.Equals("1"))//单条线游动
                        {
                            List<FishPoint> startFishPointList = new List<FishPoint>();
                        
                            foreach (SecurityElement tracePointItem in traceItem.Children)
                            {
                                if (tracePointItem.Tag.Equals("TracePoint"))
                                {
                                    startFishPointList = GetStartFishPointList(tracePointItem, int.Parse(tracePointItem.Attribute("StartPtPyDis")), false);
                                    StartLoadTimes = int.Parse(tracePointItem.Attribute("StartLoadTimes"));
                                }
                                else if (tracePointItem.Tag.Equals("PMFishCfg"))
                                {
                                    int StartInitX = 0;
                                    int StartInitY = 0;
                                    for (int i = 0; i < tracePointItem.Children.Count; i++)
                                    {
                                    SecurityElement fishItem = tracePointItem.Children[i] as SecurityElement;
                                    CMD_S_FishTrace fishTraceData;
                                        fishTraceData = new CMD_S_FishTrace();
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
                                        // The first fish's InitX and InitY are the reference.
                                        // Later fish shift the whole template by their offset from
                                        // it before conversion: a first InitX of 100 and a fish
                                        // InitX of 160 moves that fish's path 60 server units
                                        // along x.
                                        if (i == 0)
                                        {
                                            StartInitX = int.Parse(fishItem.Attribute("InitX"));
                                            StartInitY = int.Parse(fishItem.Attribute("InitY"));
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
                                                fishPointList[j].MovePoint = ScreenPointToRealPoint(fishPointList[j].MovePoint.x + (initX - StartInitX), fishPointList[j].MovePoint.y + (initY - StartInitY));
                                            }
                                        }
                                        StartCoroutine(DianJuZhen(StartLoadTimes, fishTraceData, SetFishMovePointList(fishPointList)));
                                    }

                                }
                            }

                        }
                        else if (typeid.Equals("2"))//直线队列
                        {
                            // Typeid 2: the template needs at least two points. The direction runs
                            // from the second template point back through the first, pointing
                            // behind where the line of fish starts.
                            List<FishPoint> startFishPointList = new List<FishPoint>();
                            Vector3 direction = Vector3.zero;
                            int IsBuildOneByOne = 0;
                            foreach (SecurityElement tracePointItem in traceItem.Children)
                            {
                                if (tracePointItem.Tag.Equals("TracePoint"))
                                {
                                    startFishPointList = GetStartFishPointList(tracePointItem, int.Parse(tracePointItem.Attribute("StartPtPyDis")), false);
                                    IsBuildOneByOne = int.Parse(tracePointItem.Attribute("IsBuildOneByOne"));
                                    Vector3 dir = startFishPointList[0].MovePoint - startFishPointList[1].MovePoint;
                                    direction = dir.normalized;
                                    StartLoadTimes = int.Parse(tracePointItem.Attribute("StartLoadTimes"));
                                }
                                else if (tracePointItem.Tag.Equals("LMFishCfg"))
                                {
                                    float totalDistance = 0;
                                    Vector3 startPoint = startFishPointList[0].MovePoint;
                                    for (int i = 0; i < tracePointItem.Children.Count; i++)
                                    {
                                        SecurityElement fishItem = tracePointItem.Children[i] as SecurityElement;
                                        CMD_S_FishTrace fishTraceData;
                                        fishTraceData = new CMD_S_FishTrace();
                                        fishTraceData.btFishKind = byte.Parse(fishItem.Attribute("kind"));
                                        fishTraceData.dwFishID = uint.Parse(fishItem.Attribute("id"));
                                        fishTraceData.FishKindGroup1 = byte.Parse(fishItem.Attribute("kindGroup1"));
                                        fishTraceData.FishKindGroup2 = byte.Parse(fishItem.Attribute("kindGroup2"));
                                        fishTraceData.FishKindGroup3 = byte.Parse(fishItem.Attribute("kindGroup3"));
                                        fishTraceData.FishKindGroup4 = byte.Parse(fishItem.Attribute("kindGroup4"));
                                        int distance = int.Parse(fishItem.Attribute("Distance"));

                                        // Distances add up along the queue. With IsBuildOneByOne
                                        // 0, every fish spawns at StartLoadTimes, each placed
                                        // totalDistance further behind the template start. With
                                        // IsBuildOneByOne 1 they all start at the template start,
                                        // and each is delayed by totalDistance / 100 seconds:
                                        // distances 0, 50 and 50 give extra delays of 0, 0.5 and
                                        // 1.0.
                                        totalDistance += distance;
                                        if (IsBuildOneByOne == 0)
                                        {
                                            startPoint = direction * totalDistance + startFishPointList[0].MovePoint;
                                        }
                                        List<FishPoint> fishPointList = new List<FishPoint>();
                                        for (int j = 0; j < startFishPointList.Count; j++)
                                        {
                                            FishPoint fishPoint = new FishPoint();
                                            fishPoint.MovePoint = ScreenPointToRealPoint(startFishPointList[j].MovePoint.x, startFishPointList[j].MovePoint.y);
                                            fishPoint.MoveSpeed = startFishPointList[j].MoveSpeed;
                                            fishPoint.StopTime = startFishPointList[j].StopTime;
                                            fishPointList.Add(fishPoint);
                                        }
                                        // Only the first point is replaced by the computed start.
                                        // startPoint is still in server units, so it is converted
                                        // here like the other points.
                                        fishPointList[0].MovePoint = ScreenPointToRealPoint(startPoint.x, startPoint.y);//解决直线鱼 ，鱼对象创建时的位置
                                        if (IsBuildOneByOne == 1 && totalDistance != 0)//出现在队伍中时，需要延迟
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
                        else if (typeid.Equals("3"))//圆形阵列
                        {


                            // Typeid 3: a TraceData child sets StartLoadTimes and must come before
                            // the Circle children it should apply to. A direction attribute of 0
                            // gives 1 and any other value gives -1. RoundSpeed is parsed as an
                            // integer, and LeaveSpeed is scaled by 0.01.
                            for (int i = 0; i < traceItem.Children.Count; i++)
                            {
                                SecurityElement circleItem = traceItem.Children[i] as SecurityElement;
                                if (circleItem.Tag.Equals("TraceData"))
                                {
                                    StartLoadTimes = int.Parse(circleItem.Attribute("StartLoadTimes"));

                                }
                                else if (circleItem.Tag.Equals("Circle"))
                                {
                                    int radius = int.Parse(circleItem.Attribute("radius"));
                                    int centerX = int.Parse(circleItem.Attribute("centerPTx"));
                                    int centerY = int.Parse(circleItem.Attribute("centerPTy"));
                                    int direction = int.Parse(circleItem.Attribute("direction")) == 0 ? 1 : -1;//0是顺时针  1 是逆时针
                                    float roundSpeed = int.Parse(circleItem.Attribute("RoundSpeed"));
                                    int roundTimes = int.Parse(circleItem.Attribute("RoundTimes"));
                                    float leaveSpeed = int.Parse(circleItem.Attribute("LeaveSpeed")) * 0.01f;
                                    Vector3 centerPoint = ScreenPointToRealPoint(centerX, centerY);
                                    List<Fish_40000106> circleFishList = new List<Fish_40000106>();


                                    //创建旋转控制中心
                                    GameObject roundControlObj = new GameObject(i + "_Circle");
                                    roundControlObj.transform.parent = m_GameUIManager.Parent_FirstUI;
                                    roundControlObj.transform.localPosition = centerPoint;
                                    roundControlObj.transform.localScale = Vector3.one;
                                    roundControlObj.transform.localEulerAngles = Vector3.zero;

                                    if (circleItem.Children.Count > 0)
                                    {
                                        Vector3 beginDirect = Vector3.left;
                                        // Fish are spaced evenly, starting from Vector3.left and
                                        // rotating about forward: four fish sit at 0, 90, 180 and
                                        // 270 degrees. Each gets two points, one on the circle and
                                        // one 10 units further out along the same radius.
                                        float angle = 360.0f / circleItem.Children.Count;
                                        for (int j = 0; j < circleItem.Children.Count; j++)
                                        {
                                            SecurityElement fishItem = circleItem.Children[j] as SecurityElement;
                                            CMD_S_FishTrace fishTraceData;
                                            fishTraceData = new CMD_S_FishTrace();
                                            fishTraceData.btFishKind = byte.Parse(fishItem.Attribute("kind"));
                                            fishTraceData.dwFishID = uint.Parse(fishItem.Attribute("id"));
                                            fishTraceData.FishKindGroup1 = byte.Parse(fishItem.Attribute("kindGroup1"));
                                            fishTraceData.FishKindGroup2 = byte.Parse(fishItem.Attribute("kindGroup2"));
                                            fishTraceData.FishKindGroup3 = byte.Parse(fishItem.Attribute("kindGroup3"));
                                            fishTraceData.FishKindGroup4 = byte.Parse(fishItem.Attribute("kindGroup4"));


                                            Vector3 newDirect = Quaternion.AngleAxis(angle * j, Vector3.forward) * beginDirect;
                                            Vector3 point1 = newDirect * radius + centerPoint;
                                            Vector3 point2 = newDirect * (radius + 10) + centerPoint;//加10个像素防止转弯时阻力
                                            List<FishPoint> fishPointList = new List<FishPoint>();
                                            FishPoint fishPoint1 = new FishPoint();
                                            fishPoint1.MovePoint = point1;
                                            FishPoint fishPoint2 = new FishPoint();
                                            fishPoint2.MovePoint = point2;

                                            fishPointList.Add(fishPoint1);
                                            fishPointList.Add(fishPoint2);
                                            StartCoroutine(YuanXingYuZhen(StartLoadTimes, roundControlObj, circleFishList, direction, newDirect, fishTraceData, fishPointList));
                                        }
                                    }

                                    // The control component is added right away and shares the
                                    // same circleFishList object, so fish that YuanXingYuZhen adds
                                    // after their delay also appear in MyFishList. The rotation
                                    // axis is Parent_FirstUI's world forward times the circle
                                    // direction.
                                    RoundFishControl_40000106 roundControl = roundControlObj.AddComponent<RoundFishControl_40000106>();
                                    roundControl.MyFishList = circleFishList;
                                    roundControl.InitData(roundTimes, roundSpeed, leaveSpeed, m_GameUIManager.Parent_FirstUI.TransformDirection(Vector3.forward) * direction);


                                }
                            }
                        }
                        else if (typeid.Equals("4"))//点聚阵列
                        {
                            // Typeid 4: each PFish is a standalone fish with its own path. Fewer
                            // than two point children means no fish is created. Points are built
                            // by GetStartFishPointList with conversion to real space and scheduled
                            // through DianJuZhen after StartLoadTimes.
                            foreach (SecurityElement tracePointItem in traceItem.Children)
                            {
                                if (tracePointItem.Tag.Equals("TraceData"))
                                {
                                    StartLoadTimes = int.Parse(tracePointItem.Attribute("StartLoadTimes"));
                                }
                                else if (tracePointItem.Tag.Equals("PFish"))
                                {
                                    CMD_S_FishTrace fishTraceData;
                                    fishTraceData = new CMD_S_FishTrace();
                                    fishTraceData.btFishKind = byte.Parse(tracePointItem.Attribute("kind"));
                                    fishTraceData.dwFishID = uint.Parse(tracePointItem.Attribute("id"));
                                    fishTraceData.FishKindGroup1 = byte.Parse(tracePointItem.Attribute("kindGroup1"));
                                    fishTraceData.FishKindGroup2 = byte.Parse(tracePointItem.Attribute("kindGroup2"));
                                    fishTraceData.FishKindGroup3 = byte.Parse(tracePointItem.Attribute("kindGroup3"));
                                    fishTraceData.FishKindGroup4 = byte.Parse(tracePointItem.Attribute("kindGroup4"));
                                    int startPyPyDis = int.Parse(tracePointItem.Attribute("StartPtPyDis"));
                                    if (tracePointItem.Children.Count >= 2)
                                    {
                                        List<FishPoint> fishPointList = GetStartFishPointList(tracePointItem, startPyPyDis, true);
                                        for (int i = 2; i < tracePointItem.Children.Count; i++)
                                        {
                                            SecurityElement pointItem = tracePointItem.Children[i] as SecurityElement;
                                            FishPoint fishPoint = new FishPoint();

                                            int pointX = int.Parse(pointItem.Attribute("x"));
                                            int pointY = int.Parse(pointItem.Attribute("y"));
                                            fishPoint.MovePoint = ScreenPointToRealPoint(pointX, pointY);
                                            fishPoint.MoveSpeed = (float)(int.Parse(pointItem.Attribute("v")) * 0.01);
                                            fishPoint.StopTime = int.Parse(pointItem.Attribute("stopTime"));
                                            fishPointList.Add(fishPoint);
                                        }
                                        StartCoroutine(DianJuZhen(StartLoadTimes, fishTraceData, SetFishMovePointList(fishPointList)));
                                    }
                                }
                            }
                        }
                        else if (typeid.Equals("5"))//点聚阵列表现  特殊鱼
                        {
                            // Typeid 5: the defaults of centre 0, interval 5 and speed 50 hold
                            // until a TraceData child sets them, so that child must come before
                            // the FocusCle children. Each FocusCle becomes one
                            // CMD_S_FishSpecialTrace2 with one circle, no red fish, the fish IDs
                            // in child order, and the kind of the last child.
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
                                    centerX = short.Parse(circleItem.Attribute("centerPTx"));
                                    centerY = short.Parse(circleItem.Attribute("centerPTy"));
                                    Spead = short.Parse(circleItem.Attribute("Spead"));
                                    EverySpaceTimes = int.Parse(circleItem.Attribute("EverySpaceTimes"));
                                }
                                else if (circleItem.Tag.Equals("FocusCle"))
                                {
                                    if (circleItem.Children.Count > 0)
                                    {
                                        List<uint> FishID = new List<uint>();
                                        float angle = 360 / circleItem.Children.Count;
                                        CMD_S_FishSpecialTrace2 msg = new CMD_S_FishSpecialTrace2();
                                        msg.nFishCountEveryCircle = (short)(circleItem.Children.Count);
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
                                            msg.btFishKind = byte.Parse(fishItem.Attribute("kind"));
                                            FishID.Add(uint.Parse(fishItem.Attribute("id")));
                                        }
                                        StartCoroutine(m_GameUIManager.CreaterCircleFish_YuZhen(msg, 65, FishID));

                                    }
                                    // The wait runs inside LoadFishXml itself, even after an empty
                                    // FocusCle. Loading therefore takes about EverySpaceTimes
                                    // seconds for each FocusCle before the next circle is sent.
                                    yield return new WaitForSeconds(EverySpaceTimes);

                                }
                            }
                        }

                    }
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
        /// <summary>
        /// Accepts only names that stay under the config folder. Null, a leading slash or
        /// backslash, any colon, and any segment that trims to "..", splitting on both separators,
        /// are all rejected. "a/b.xml" passes, while "../x.xml", "C:\x.xml" and "a/ .. /b" fail.
        /// </summary>
        private static bool IsRelativeConfigFileName(string fileName)
        {
            if (fileName == null)
            {
                return false;
            }
            if (fileName.StartsWith("/") || fileName.StartsWith("\\") || fileName.IndexOf(':') >= 0)
            {
                return false;
            }
            foreach (string part in fileName.Split('/', '\\'))
            {
                if (part.Trim() == "..")
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Waits the float delay, so fractional queue delays from typeid 2 take effect, then
        /// smooths the path. Depth comes from the formation depth table rather than the normal one.
        /// MyChildObj is turned on only when CreateFish returns an object.
        /// </summary>
        IEnumerator DianJuZhen(float StartLoadTimes, CMD_S_FishTrace fishTraceData, List<FishPoint> fishPointList)
        {
            yield return new WaitForSeconds(StartLoadTimes);
            GameObject fishGO = m_GameUIManager.CreateFish(fishTraceData, SetFishMovePointList(fishPointList), m_GameUIManager.GetYuZhenFishDepthByFishKind(fishTraceData.btFishKind), true, true);
            if (fishGO != null)
            {
                Fish_40000106 fish = fishGO.GetComponent<Fish_40000106>();
                fish.MyChildObj.SetActive(true);
            }



        }
        /// <summary>
        /// The delay is whole seconds. CreateFish gets false as its fourth argument, unlike
        /// DianJuZhen. Parenting under roundControlObj makes the fish follow that object's
        /// transform.
        /// </summary>
        IEnumerator YuanXingYuZhen(int StartLoadTimes, GameObject roundControlObj, List<Fish_40000106> circleFishList, int direction, Vector3 newDirect, CMD_S_FishTrace fishTraceData, List<FishPoint> fishPointList)
        {
            yield return new WaitForSeconds(StartLoadTimes);

            GameObject go = m_GameUIManager.CreateFish(fishTraceData, SetFishMovePointList(fishPointList), m_GameUIManager.GetYuZhenFishDepthByFishKind(fishTraceData.btFishKind), false, true);
            if (go != null)
            {
                go.transform.parent = roundControlObj.transform;

                Fish_40000106 fish = go.GetComponent<Fish_40000106>();
                fish.MyChildObj.SetActive(true);
                // The radial direction is turned 90 degrees times the circle direction about
                // forward to get the tangent the fish faces. For direction 1 and a radial of
                // Vector3.left, the tangent is Vector3.down. GetFishRotateAngle converts it to the
                // x Euler angle, and y is fixed at 90.
                Vector3 forwordDirect = Quaternion.AngleAxis(direction * 90, Vector3.forward) * newDirect;
                float fishAngle = fish.GetFishRotateAngle(forwordDirect, m_GameUIManager.Parent_FirstUI);
                fish.transform.localEulerAngles = new Vector3(fishAngle, 90, 0);
                circleFishList.Add(fish);
            }

        }
        /// <summary>
        /// Both queues are cleared before anything is destroyed, so IEParseFishData cannot create a
        /// pending fish afterwards. Unity's Destroy removes the objects at the end of the frame,
        /// and FishList is emptied at once.
        /// </summary>
        public void DestroyAllFish()
        {
            FishByteDataList.Clear();
            SpecailFishByteDataList.Clear();
            for (int i = 0; i < m_GameUIManager.FishList.Count; i++)
            {
                Destroy(m_GameUIManager.FishList[i].gameObject);
            }
            m_GameUIManager.FishList.Clear();
        }


        List<FishPoint> GetStartFishPointList(SecurityElement tracePointItem, int startPtPyDis, bool needScreenPointToRealPoint)
        {
            List<FishPoint> fishPointList = new List<FishPoint>();
            // Fewer than two children returns an empty list. The first point is moved startPtPyDis
            // units from child 0 away from child 1. With child 0 at (100,100), child 1 at
            // (200,100) and a distance of 50, the path starts at (50,100). Speed is v times 0.01,
            // and stop time is the integer stopTime of each child, the first one included.
            if (tracePointItem.Children.Count < 2)
            {
                return fishPointList;
            }
            SecurityElement secondPointItem = tracePointItem.Children[0] as SecurityElement;
            SecurityElement thrirdPointItem = tracePointItem.Children[1] as SecurityElement;
            Vector3 vect3_1 = new Vector3(int.Parse(secondPointItem.Attribute("x")), int.Parse(secondPointItem.Attribute("y")), 0);
            Vector3 vect3_2 = new Vector3(int.Parse(thrirdPointItem.Attribute("x")), int.Parse(thrirdPointItem.Attribute("y")), 0);
            Vector3 newDirect = (vect3_1 - vect3_2).normalized;
            Vector3 startPoint = newDirect * startPtPyDis + vect3_1;
            for (int i = 0; i < tracePointItem.Children.Count; i++)
            {
                FishPoint fishPoint = new FishPoint();
                SecurityElement pointItem = tracePointItem.Children[i] as SecurityElement;
                if (i == 0)
                {
                    fishPoint.MovePoint = startPoint;
                }
                else
                {
                    int pointX = int.Parse(pointItem.Attribute("x"));
                    int pointY = int.Parse(pointItem.Attribute("y"));
                    fishPoint.MovePoint = new Vector3(pointX, pointY, 0);
                }
                // Callers that pass false convert the points themselves later, for example after
                // applying a per-fish offset in server units.
                if (needScreenPointToRealPoint)
                {
                    fishPoint.MovePoint = ScreenPointToRealPoint(fishPoint.MovePoint.x, fishPoint.MovePoint.y);
                }
                fishPoint.MoveSpeed = (float)(int.Parse(pointItem.Attribute("v")) * 0.01);
                fishPoint.StopTime = int.Parse(pointItem.Attribute("stopTime"));
                fishPointList.Add(fishPoint);
            }
            return fishPointList;
        }





        #region 屏幕坐标与实际坐标互相转化

        public Vector3 ScreenPointToRealPoint(float xPoint, float yPoint)
        {
            // Uses z 500 and applies seat mirroring.
            return ScreenPointToRealPoint(xPoint, yPoint, 500.0f, true);
        }

        //鱼数据往大厅沟通坐标系
        public void RealPointToScreenPoint(ref float xPoint, ref float yPoint)
        {

            // Reverses the forward mapping: shift to a corner origin, mirror for desk stations
            // above 2, then scale to 1440 by 900. With 1136 by 640, the real point (0,0) becomes
            // (568,320) and then (720,450).
            xPoint = xPoint + ResolutionWidth / 2f;
            yPoint = yPoint + ResolutionHeigth / 2f;

            if (MyUserInfo.iDeskStation > 2)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }
            xPoint = xPoint * (1440f / ResolutionWidth);
            yPoint = yPoint * (900f / ResolutionHeigth);
        }

        /// <summary>
        /// 服务端坐标系转实际坐标系
        /// </summary>
        /// <param name="xPoint"></param>
        /// <param name="yPoint"></param>
        /// <param name="zPoint"></param>
        /// <param name="isIgnore">控制座位坐标方位是否需要镜像</param>
        /// <returns></returns>

        public Vector3 ScreenPointToRealPoint(float xPoint, float yPoint, float zPoint, bool isIgnore)
        {
            // Scales from the 1440 by 900 server space into design space, optionally mirrors, then
            // centres. (720,450) maps to (568,320) and then (0,0). For a desk station above 2,
            // (1440,900) becomes (1136,640), is mirrored to (0,0), and ends at (-568,-320).
            // Passing true for isIgnore is what applies the mirroring.
            xPoint = xPoint / 1440.0f * ResolutionWidth;
            yPoint = yPoint / 900.0f * ResolutionHeigth;
            if (isIgnore)
            {
                if (MyUserInfo.iDeskStation > 2)
                {
                    xPoint = ResolutionWidth - xPoint;
                    yPoint = ResolutionHeigth - yPoint;
                }
            }
            return new Vector3(xPoint - ResolutionWidth / 2.0f, yPoint - ResolutionHeigth / 2.0f, zPoint);
        }
        /// <summary>
        /// 假设 正常 屏幕 坐标
        /// </summary>
        /// <param name="xPoint"></param>
        /// <param name="yPoint"></param>
        /// <param name="zPoint"></param>
        /// <returns></returns>
        public Vector3 ScreenPointToRealPoint2(float xPoint, float yPoint, float zPoint)
        {
            // Scales by the real Screen pixel size rather than the server space, and never
            // mirrors. On a 2272-pixel-wide screen, x 2272 becomes 1136 and then 568 after
            // centring.
            xPoint = ResolutionWidth / Screen.width * xPoint;
            yPoint = ResolutionHeigth / Screen.height * yPoint;
            return new Vector3(xPoint - ResolutionWidth / 2.0f, yPoint - ResolutionHeigth / 2.0f, zPoint);
        }
        #endregion 
        #endregion



        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            // The seat is recorded in UserInfos by its mapped index. For the local user, the
            // config request starts the chain that leads to the fish trace request. That seat also
            // becomes MyPlayerGroup, the HELJIQIREN message is sent unless the room rule is
            // auto-sit, and all existing fish are cleared before the seat is shown.
            int direction = GetFishPlayerDirection(userInfo.iDeskStation);
            Debug.Log("玩家坐下！！！！ szNickName:" + userInfo.szNickName + "  uiUserID:" + userInfo.uiUserID + "  direction:" + direction + "  userInfo.iDeskStation:" + userInfo.iDeskStation);
            UserInfos[direction] = userInfo;
            bool IsMyself = false;
            if (userInfo.uiUserID == MyUserInfo.uiUserID)
            {
                Debug.Log("玩家坐下！！！！ 2222222222");
                IsMyself = true;
                //请求游戏配置
                SendGameData((int)GameMsg.SUB_C_REQUEST_GAME_CONFIG, 1);
                m_GameUIManager.MyPlayerGroup = m_GameUIManager.PlayerGroups[direction];
                if (!CommonManager.IsAutoSit(NetWServer.Instance.CurrentRoomInfo.dwRoomRule))
                {
                    SendGameData((int)GameMsg.SUB_C_HELJIQIREN_SEND, 1);
                }
                DestroyAllFish();
            }
            m_GameUIManager.PlayerGroups[direction].gameObject.SetActive(true);
            m_GameUIManager.PlayerGroups[direction].ShowUserInfo(userInfo, IsMyself);
        }

        public override void Action_UserCut(int deskStation)
        {
            Debug.Log("玩家断线了！！");
        }

        public void ShowUserInfo()
        {
            // Always writes into PlayerGroups[0], whichever seat the local user holds.
            // UILbl_LeftBullet is set to the money value.
            m_GameUIManager.PlayerGroups[0].UserInfo.iMoney = MyUserInfo.iMoney;
            m_GameUIManager.PlayerGroups[0].UserInfo.iBank = MyUserInfo.iBank;
            m_GameUIManager.PlayerGroups[0].UILbl_LeftBullet.text = m_GameUIManager.PlayerGroups[0].UserInfo.iMoney.ToString();
        }

        public override void Action_NO_MONEY_NOTI_GAME()
        {
            // Shows a message box and quits the game only from the box's callback.
            // Action_NoMoneyTickRoom below quits at once.
            ShowBoxMsg("你身上的富贵豆不足！", () =>
            {
                GameBase_QuitGame();
            });
        }
        public override void Action_NoMoneyTickRoom()
        {
            GameBase_QuitGame();
        }
        public override void Action_UserLeft(SUserBaseInfo userInfo)
        {
            // Hides the seat's group and clears its UserInfos slot at the same mapped index that
            // Action_UserSit used.
            int direction = GetFishPlayerDirection(userInfo.iDeskStation);
            m_GameUIManager.PlayerGroups[direction].gameObject.SetActive(false);
            UserInfos[direction] = null;
        }
        public override void Action_UserAgree(MSG_GR_R_UserAgree msg)//游戏同意协议
        {
            Debug.Log("游戏同意, DeskNO: " + msg.bDeskNO + " DeskStation: " + msg.bDeskStation + " AgreeGame: " + msg.bAgreeGame);
        }

        public override void Action_Join_Queue()
        {
        }

        public override void Action_Requeue()
        {
        }

    }
}
