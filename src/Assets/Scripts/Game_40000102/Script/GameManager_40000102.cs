/*
 * Runs the client side of a multi-seat fish-shooting table. HandleData routes each incoming game
 * message by its assistant ID, parses the byte payload into structs, and updates the UI manager's
 * player groups and fish list. Fish-trace packets are not parsed when they arrive: they are queued
 * in two byte lists, and the IEParseFishData coroutine drains them at a fixed pace, turning wire
 * points into design-space coordinates and spline-smoothed paths for CreateFish. A scene-change
 * message records an XML trace file name and version, which LoadFishXml later reads to build
 * scripted fish formations. ScreenPointToRealPoint and its inverse map between a 1440 by 900
 * source grid and the ResolutionWidth by ResolutionHeigth space, mirrored for seats above 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Mono.Xml;
using System;
using System.Security;

namespace Game_40000102
{
    public class GameManager_40000102 : GameBase
    {
        /// <summary>
        /// Filled only when the config message arrives. Shooting messages index its
        /// nCannonShowNumList and nCannonLevelValList by the cannon level index they carry, so
        /// those handlers read whatever this holds at that moment.
        /// </summary>
        [System.NonSerialized] public CMD_S_CONFIG_INFO ConfigData;
        [System.NonSerialized]
        public byte MyGunLevel = 0;
        [System.NonSerialized]
        public GameState CurrentGameState = GameState.GameState_Init;
        [System.NonSerialized]
        public ushort BulletIDControl = 1;

        /// <summary>
        /// Byte sizes of the fixed-layout wire structs, measured once in Awake. The trace parsers
        /// use them to split each packet into a header and a run of points, so they must be set
        /// before any queued packet is parsed.
        /// </summary>
        int TraceLength = 0;
        int PointLength = 0;
        int SpecialTraceLength = 0;

        /// <summary>
        /// Plain flags for other components to read. HasReceiveConfigData and HasReceiveSenceData
        /// flip to true when their messages are handled and are never reset here.
        /// </summary>
        [HideInInspector]
        public bool IsLoadingFinish = false;
        [HideInInspector]
        public bool IsGameBegin = false;
        private bool IsQuitGame = false;
        [HideInInspector]
        public bool HasReceiveConfigData = false;
        [HideInInspector]
        public bool HasReceiveSenceData = false;

        /// <summary>
        /// Cached by the Instance getter on its first successful lookup.
        /// </summary>
        private static GameManager_40000102 myInstance = null;

        /// <summary>
        /// Queues of raw trace packets, filled by HandleData and drained one packet at a time by
        /// IEParseFishData. The scene-change handler and DestroyAllFish clear them, which drops any
        /// traces not yet shown.
        /// </summary>
        public List<byte[]> FishByteDataList = new List<byte[]>();
        public List<byte[]> SpecailFishByteDataList = new List<byte[]>();
        /// <summary>
        /// Holds the name from the latest scene-change message with its extension cut off.
        /// LoadFishXml appends ".xml" again before building the path.
        /// </summary>
        private string FishTraceXmlFile = "Temp.xml";
        /// <summary>
        /// Replaced by the version in each scene-change message. LoadFishXml builds formations only
        /// when the XML root's version attribute equals this value.
        /// </summary>
        private int FileVersion = 1;


        public MSG_PaoDian_Config PaoDian_Config;
        public MSG_PaoDian_UserData PaoDian_UserData;
        [HideInInspector]
        public float PaoDianLeftTime = 0;


        [HideInInspector]
        public bool IsEnoughMoneyOnStart = true;

        /// <summary>
        /// Design-space size that every coordinate conversion scales into, against a 1440 by 900
        /// source grid; with the defaults, one source unit in x is 800/1440 of a design unit.
        /// </summary>
        public float ResolutionWidth = 800f;
        public float ResolutionHeigth = 480f;

        /// <summary>
        /// Shorthand for the UI manager's static instance, read again on every access.
        /// </summary>
        GameUIManager_40000102 m_GameUIManager
        {
            get
            {
                return GameUIManager_40000102.Instance;
            }
        }

        ///静态实例
        public static GameManager_40000102 Instance
        {
            // Lazily finds the component in the scene. Unity's FindObjectOfType yields null when
            // none exists, so the search repeats on each call until one does.
            get
            {
                if (myInstance == null)
                {
                    myInstance = FindObjectOfType(typeof(GameManager_40000102)) as GameManager_40000102;
                }
                return myInstance;
            }
        }



        void Awake()
        {
            // Sizes are taken here rather than at field initialisation so they exist before Start
            // launches the parsing coroutine.
            TraceLength = DataParse.GetStructLength<CMD_S_FishTrace>();
            PointLength = DataParse.GetStructLength<FishTracePoint>();
            SpecialTraceLength = DataParse.GetStructLength<CMD_S_FishSpecialTrace1>();
        }

        void Start()
        {
            // Starts the endless loop that turns queued trace packets into fish. It runs for the
            // lifetime of this component.
            StartCoroutine(IEParseFishData());
        }

        public override void HandlePaoDian(NetMessageHead headStruct, byte[] mainData)
        {

        }

        //处理数据
        public override void HandleData(NetMessageHead headStruct, byte[] mainData)
        {
            // Each case reads mainData as the struct belonging to that assistant ID. Most cases
            // map the sender's chair to a local PlayerGroups index through GetFishPlayerDirection,
            // and several handlers accept only indices 0 to 5.
            switch (headStruct.dwAssistantID)
            {
                case 2:
                    // Runs as a coroutine because the scene's state is applied only after the
                    // background image download finishes.
                    StartCoroutine(LoadGameScene(mainData));
                    break;
                case 536870918:
                    {
                        // Stores the config before the loop below, since the gun labels and gun
                        // objects read its first cannon entries.
                        ConfigData = (CMD_S_CONFIG_INFO)DataParse.BytesToStruct(mainData, typeof(CMD_S_CONFIG_INFO));
                        HasReceiveConfigData = true;
                        // Compares the player's money with the server's tip threshold once, when
                        // the config arrives; a later money notify does not recompute the flag.
                        if (MyUserInfo.iMoney < ConfigData.iClientLessMoneyTip)
                        {
                            IsEnoughMoneyOnStart = false;
                        }
                        else
                        {
                            IsEnoughMoneyOnStart = true;
                        }

                        // Gives every seat that is visible right now the first cannon level. Seats
                        // that become active later are not touched by this loop.
                        for (int i = 0; i < m_GameUIManager.PlayerGroups.Length; i++)
                        {
                            if (m_GameUIManager.PlayerGroups[i].gameObject.activeInHierarchy == true)
                            {
                                m_GameUIManager.PlayerGroups[i].UILbl_GunLevel.text = ConfigData.nCannonLevelValList[0].ToString();                                
                                // Stays 0 when the group has no user info, so the first gun object
                                // is used in that case.
                                int vipIndex = 0;

                                if(m_GameUIManager.PlayerGroups[i].UserInfo!=null)
                                {
                                    vipIndex = m_GameUIManager.GetGunLevelByVIPLevel(m_GameUIManager.PlayerGroups[i].UserInfo.iVipLevel);
                                }

                                // A show number of 2 selects the matching entry of Obj_GunTwos;
                                // any other value selects Obj_GunThrees.
                                if (ConfigData.nCannonShowNumList[0] == 2)
                                {
                                    m_GameUIManager.PlayerGroups[i].Obj_GunTwos[vipIndex].SetActive(true);
                                }
                                else
                                {
                                    m_GameUIManager.PlayerGroups[i].Obj_GunThrees[vipIndex].SetActive(true);
                                }

                                m_GameUIManager.PlayerGroups[i].ShowExpInfo();
                            }
                        }


                        // Sent right after the config is applied. The values 33554441 and 1 are
                        // passed through as given.
                        SendGameData(33554441, 1);
                        Debug.Log("@@@@@ 获取游戏配置信息 time:" + Time.realtimeSinceStartup + "  dateTime:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") +
                        " nCannonLevelValSize:" + ConfigData.nCannonLevelValSize + " nBulletCountInSereen:" + ConfigData.nBulletCountInSereen + "  iMoney:" + MyUserInfo.iMoney
                        + " iClientLessMoneyTip:" + ConfigData.iClientLessMoneyTip + " iClientExitTimes:" + ConfigData.iClientExitTimes);
                        break;
                    }
                case 536870919:
                    Debug.Log("@@@ 切换场景");
                    CMD_S_ChangeScene ChangeSceneData = DataParse.BytesToStruct<CMD_S_ChangeScene>(mainData);
                    // Sets the state to GameState_Jiesuan for the transition. A later trace packet
                    // moves it to GameState_FishQun through ResetGameState.
                    CurrentGameState = GameState.GameState_Jiesuan;
                    string fileName = CommonManager.TrimByteString(CommonManager.ByteArrayToString(ChangeSceneData.szTraceFile));
                    FileVersion = ChangeSceneData.szFileVersion;
                    // Drops queued traces that still belong to the old scene before the change
                    // starts.
                    FishByteDataList.Clear();
                    SpecailFishByteDataList.Clear();
                    // Turns off the fish components whose IsCanSeen is false. Visible fish keep
                    // running and are not destroyed here.
                    for (int i = 0; i < m_GameUIManager.FishList.Count; i++)
                    {
                        if (m_GameUIManager.FishList[i].IsCanSeen == false)
                        {
                            m_GameUIManager.FishList[i].enabled = false;
                        }
                    }
                    // Clears every active seat's fish lock so no cannon keeps aiming at a fish
                    // from the outgoing scene.
                    for (byte i = 0; i < m_GameUIManager.PlayerGroups.Length; i++)
                    {
                        if (m_GameUIManager.PlayerGroups[i].gameObject.activeInHierarchy == true)
                        {
                            if (m_GameUIManager.PlayerGroups[i].FollowTargetFish != null)
                            {
                                m_GameUIManager.PlayerGroups[i].SetLockFish(null);
                            }
                        }
                    }
                    StartCoroutine(m_GameUIManager.ChangeSence(ChangeSceneData.CureSeaSceneKind));


                    Debug.Log("  fileName:" + fileName + "  fileVersion:" + FileVersion + "  indexLength" + fileName.IndexOf('.'));
                    // Cuts the name at the first dot. For example "abc.xml" becomes "abc", and
                    // LoadFishXml turns it back into "abc.xml"; "a.b.xml" becomes "a".
                    if (fileName.IndexOf('.') >= 0)
                    {
                        fileName = fileName.Substring(0, fileName.IndexOf('.'));
                    }

                    FishTraceXmlFile = fileName;
                    break;
                case 536870917:
                    {
                        CMD_S_MONEY_NOTIFY gunInfo = DataParse.BytesToStruct<CMD_S_MONEY_NOTIFY>(mainData);
                        int direction = GetFishPlayerDirection(gunInfo.wChairID);
                        // Only indices 0 to 5 reach PlayerGroups; any other value is logged and
                        // the message is ignored.
                        if (direction >= 0 && direction <= 5)
                        {
                            if (m_GameUIManager.PlayerGroups[direction].gameObject.activeInHierarchy == true)
                            {
                                m_GameUIManager.PlayerGroups[direction].UserInfo.iMoney = gunInfo.iMoney;
                                // Keeps MyUserInfo in step when the notified seat is this client's
                                // own player.
                                if (m_GameUIManager.PlayerGroups[direction].UserInfo.uiUserID == MyUserInfo.uiUserID)
                                {
                                    MyUserInfo.iMoney = gunInfo.iMoney;
                                }

                                m_GameUIManager.PlayerGroups[direction].UILbl_LeftBullet.text = gunInfo.iMoney.ToString();
                            }
                            else
                            {
                                Debug.LogError("玩家信息没有显示出来");
                            }

                        }
                        else
                        {
                            Debug.Log("错误！！！   direction:" + direction);
                        }
                        break;
                    }
                case 536870920:
                    // Any trace packet moves the state from a non-initial state to
                    // GameState_FishQun and hides the formation note, before the bytes are queued
                    // for the coroutine.
                    ResetGameState();
                    FishByteDataList.Add(mainData);
                    break;
                case 536870922:
                    ResetGameState();
                    SpecailFishByteDataList.Add(mainData);
                    break;
                case 536870923:
                    CMD_S_FishSpecialTrace2 circleInfo = DataParse.BytesToStruct<CMD_S_FishSpecialTrace2>(mainData);
                    // The fixed value 65 is passed to CreateCircleFish as given.
                    StartCoroutine(m_GameUIManager.CreateCircleFish(circleInfo, 65));
                    break;
                case 536870913:
                    CMD_S_UserShoot userShootInfo = DataParse.BytesToStruct<CMD_S_UserShoot>(mainData);
                    int dir = GetFishPlayerDirection(userShootInfo.wChairID);
                    // The wire angle is divided by 10, so a value of 450 arrives at ShotGun as 45.
                    // The false and 0 arguments mark a player's shot, unlike the robot case, which
                    // passes true and its chair.
                    m_GameUIManager.PlayerGroups[dir].ShotGun(ConfigData.nCannonShowNumList[(int)userShootInfo.byCannonLevelIndex] == 2, userShootInfo.dwBulletID,
                        ConfigData.nCannonLevelValList[(int)userShootInfo.byCannonLevelIndex], userShootInfo.fAngle / 10f, false, 0);
                    break;
                case 536870914:
                    {
                        // The payload is a fixed CMD_S_HitFish header, optionally followed by
                        // HitSubFishItem records. The header is copied out first so the struct
                        // reader sees exactly its own length.
                        int hitFishInfoLength = DataParse.GetStructLength<CMD_S_HitFish>();
                        byte[] hitFishInfoLengthData = new byte[hitFishInfoLength];
                        Array.Copy(mainData, hitFishInfoLengthData, hitFishInfoLength);
                        CMD_S_HitFish hitFish = DataParse.BytesToStruct<CMD_S_HitFish>(hitFishInfoLengthData);
                        List<HitSubFishItem> subFishHitList = new List<HitSubFishItem>();
                        // The tail is decoded only when the header reports floating fish.
                        // Otherwise HandleHitFish gets an empty list and any trailing bytes are
                        // ignored.
                        if (hitFish.nFloatFishCount > 0)
                        {
                            byte[] hitFishItemListData = new byte[mainData.Length - hitFishInfoLength];
                            Array.Copy(mainData, hitFishInfoLength, hitFishItemListData, 0, mainData.Length - hitFishInfoLength);
                            subFishHitList = DataParse.ByteListToStructList<HitSubFishItem>(hitFishItemListData);
                        }
                        m_GameUIManager.HandleHitFish(hitFish, subFishHitList);
                        break;
                    }
                case 536870924:
                    CMD_S_CannonEnergyAndZhongli cannonUpgrade = DataParse.BytesToStruct<CMD_S_CannonEnergyAndZhongli>(mainData);
                    int direction1 = GetFishPlayerDirection(cannonUpgrade.wChairID);
                    if (direction1 >= 0 && direction1 <= 5)
                    {
                        // Applies btFlag to the seat's power display, only for indices 0 to 5.
                        m_GameUIManager.PlayerGroups[direction1].SetPower(cannonUpgrade.btFlag);
                    }
                    break;
                case 536870915:
                    Debug.Log("@@@@ 获取捕获鱼个数等分数信息 Time:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    int fishInfoLength = DataParse.GetStructLength<CMD_S_CptrFishInfo>();
                    // A payload no longer than the header carries no per-kind counts, so the
                    // handler logs and returns from HandleData.
                    if (mainData.Length <= fishInfoLength)
                    {
                        Debug.LogError(" mainData.Length <= fishInfoLength");
                        return;
                    }
                    byte[] fishInfoData = new byte[fishInfoLength];
                    byte[] fishNumListData = new byte[mainData.Length - fishInfoLength];
                    Array.Copy(mainData, fishInfoData, fishInfoLength);
                    Array.Copy(mainData, fishInfoLength, fishNumListData, 0, fishNumListData.Length);
                    CMD_S_CptrFishInfo captureFishInfo = DataParse.BytesToStruct<CMD_S_CptrFishInfo>(fishInfoData);
                    List<CMD_S_CptrFishItem> captureFishItemList = DataParse.ByteListToStructList<CMD_S_CptrFishItem>(fishNumListData);
                    // One slot per fish kind from 1 to 31, indexed by kind minus one. For example,
                    // kind 1 with count 4 writes captureFishNo[0] = 4; kinds absent from the list
                    // stay 0.
                    uint[] captureFishNo = new uint[31];
                    for (int i = 0; i < captureFishItemList.Count; i++)
                    {
                        CMD_S_CptrFishItem fishItem = captureFishItemList[i];
                        captureFishNo[fishItem.btFishKind - 1] = fishItem.wFishCount;
                    }
                    // The settlement shows the message's win amount next to the local player's
                    // current money taken from MyPlayerGroup.
                    m_GameUIManager.UI_Settlement.ShowInfo(captureFishInfo.iWinMoney, m_GameUIManager.MyPlayerGroup.UserInfo.iMoney, captureFishNo);

                    break;
                case 536870921:
                    CMD_S_LockFish lockFish = DataParse.BytesToStruct<CMD_S_LockFish>(mainData);
                    int direction2 = GetFishPlayerDirection(lockFish.wChairID);
                    if (direction2 >= 0 && direction2 <= 5)
                    {
                        // btLock 1 locks onto the first fish in FishList whose ID matches. If no
                        // fish matches, the seat's lock is left unchanged. Any other btLock value
                        // clears the lock.
                        if (lockFish.btLock == 1)
                        {
                            for (int i = 0; i < m_GameUIManager.FishList.Count; i++)
                            {
                                if (lockFish.dwFishID == m_GameUIManager.FishList[i].FishData.dwFishID)
                                {
                                    m_GameUIManager.PlayerGroups[direction2].SetLockFish(m_GameUIManager.FishList[i]);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            m_GameUIManager.PlayerGroups[direction2].SetLockFish(null);
                        }
                    }

                    break;
                case 536870931:
                    {
                        CMD_S_RobotShoot robotShoot = DataParse.BytesToStruct<CMD_S_RobotShoot>(mainData);
                        int robotDirection = GetFishPlayerDirection(robotShoot.btRobotChairID);
                        // Records which user's chair is running the robot before the shot, using
                        // the same cannon lookup as a player shot but with the robot flag and
                        // robot chair.
                        m_GameUIManager.PlayerGroups[robotDirection].HelJiQiRen_ID = robotShoot.btProcUserChairID;
                        m_GameUIManager.PlayerGroups[robotDirection].ShotGun(ConfigData.nCannonShowNumList[(int)robotShoot.btCannonLevelIndex] == 2, robotShoot.dwBulletID,
                        ConfigData.nCannonLevelValList[(int)robotShoot.btCannonLevelIndex], robotShoot.fAngle / 10f, true, robotShoot.btRobotChairID);
                    }
                    break;
            }
        }
        public void Action_UpateExpLevel(MSG_GR_UpdateLevel updateExpLevelInfo)
        {
            // Updates only the first active seat whose user ID matches. Seats without user info
            // are skipped before their ID is read.
            for (int i = 0; i < m_GameUIManager.PlayerGroups.Length; i++)
            {
                if (m_GameUIManager.PlayerGroups[i].gameObject.activeInHierarchy == true && m_GameUIManager.PlayerGroups[i].UserInfo != null && m_GameUIManager.PlayerGroups[i].UserInfo.uiUserID == updateExpLevelInfo.iUserID)
                {
                    StartCoroutine(m_GameUIManager.PlayerGroups[i].UpdateExpLevel(updateExpLevelInfo));
                    break;
                }
            }
        }

        public void Action_UserAgree(MSG_GR_R_UserAgree msg)
        {
            Debug.Log("游戏同意, DeskNO: " + msg.bDeskNO + " DeskStation: " + msg.bDeskStation + " AgreeGame: " + msg.bAgreeGame);
        }

        public void Action_Join_Queue()
        {
        }

        public void Action_Requeue()
        {
        }


        void ResetGameState()
        {
            // GameState_Init is kept, so a trace arriving before the scene message does not
            // overwrite the initial state.
            if (CurrentGameState != GameState.GameState_Init)
            {
                CurrentGameState = GameState.GameState_FishQun;
            }

            // Hides the formation note shown by LoadGameScene once ordinary trace traffic resumes.
            if (m_GameUIManager.IsYuZhenNote == true)
            {
                m_GameUIManager.IsYuZhenNote = false;
                m_GameUIManager.Obj_YuZhenNote.SetActive(false);
            }
        }

        IEnumerator IEParseFishData()
        {
            while (true)
            {
                // While FishStopTime is positive, nothing is dequeued, so packets pile up and
                // spawn later in arrival order.
                if (m_GameUIManager.FishStopTime <= 0)
                {
                    if (FishByteDataList.Count > 0)
                    {
                        byte[] mainData = FishByteDataList[0];
                        FishByteDataList.RemoveAt(0);
                        // Fish of kind or group 50 are skipped by ParseFishTrace, but their bytes
                        // are still consumed.
                        ParseFishTrace(mainData, 50);
                    }
                    if (SpecailFishByteDataList.Count > 0)
                    {
                        // Special traces come 0.05 seconds after a normal one, so each pass spawns
                        // at most one of each kind of packet.
                        yield return new WaitForSeconds(0.05f);
                        // Checked again after the wait because a scene change or DestroyAllFish
                        // may have cleared the list in the meantime.
                        if (SpecailFishByteDataList.Count > 0)
                        {
                            byte[] mainData = SpecailFishByteDataList[0];
                            SpecailFishByteDataList.RemoveAt(0);
                            ParseSpecialFishTrace(mainData);
                        }
                    }
                }
                // Sets the pace: at most one normal and one special packet about every 0.13
                // seconds, plus 0.05 seconds when a special one is waiting.
                yield return new WaitForSeconds(0.13f);
            }
        }

        /// <summary>
        /// The payload is one CMD_S_FishSpecialTrace1 header followed by FishTracePoint records.
        /// The loop copies the first SpecialTraceLength bytes into the header buffer and the rest
        /// into the point buffer.
        /// </summary>
        void ParseSpecialFishTrace(byte[] mainData)
        {
            byte[] specialTraceData = new byte[SpecialTraceLength];
            byte[] pointsListData = new byte[mainData.Length - SpecialTraceLength];
            for (int i = 0; i < mainData.Length; i++)
            {
                if (i >= 0 && i < specialTraceData.Length)
                {
                    specialTraceData[i] = mainData[i];
                }
                else
                {
                    pointsListData[i - specialTraceData.Length] = mainData[i];
                }
            }

            CMD_S_FishSpecialTrace1 specialFish = DataParse.BytesToStruct<CMD_S_FishSpecialTrace1>(specialTraceData);
            List<FishTracePoint> fishTracePointList = DataParse.ByteListToStructList<FishTracePoint>(pointsListData);

            List<FishPoint> fishPointList = new List<FishPoint>();
            for (int i = 0; i < fishTracePointList.Count; i++)
            {
                FishPoint fishPoint = new FishPoint();
                fishPoint.MovePoint = ScreenPointToRealPoint(fishTracePointList[i].nInitX, fishTracePointList[i].nInitY);
                // Wire speeds are hundredths, so nSpead 150 becomes a MoveSpeed of 1.5.
                fishPoint.MoveSpeed = (float)(fishTracePointList[i].nSpead * 0.01);
                fishPointList.Add(fishPoint);
            }
            // Smooths the converted points into a spline path before the fish is created; special
            // fish are never filtered by kind.
            fishPointList = SetFishMovePointList(fishPointList);
            m_GameUIManager.CreateSpecialFish(specialFish, fishPointList, m_GameUIManager.GetFishDepthByFishKind(specialFish.btFishKind));
        }

        void ParseFishTrace(byte[] mainData, int exceptFishKind)
        {
            // A packet must hold at least a header and two points to be parsed; a shorter one is
            // logged and dropped along with anything after it.
            if (mainData.Length < TraceLength + 2 * PointLength)
            {
                Debug.LogError(" ParseFishTrace  解析鱼的轨迹时收到的数据不对");
                return;
            }
            byte[] traceData = new byte[TraceLength];
            for (int i = 0; i < traceData.Length; i++)
            {
                traceData[i] = mainData[i];
            }
            CMD_S_FishTrace fishTrace = DataParse.BytesToStruct<CMD_S_FishTrace>(traceData);
            // One packet can carry several traces back to back, each a header plus nInitCount
            // points. For example, with nInitCount 3 this trace spans TraceLength + 3 *
            // PointLength bytes, and the rest goes to newMainData.
            int pointDataLength = fishTrace.nInitCount * PointLength;
            int totalLength = TraceLength + pointDataLength;
            // If the header claims more points than the packet holds, this trace and everything
            // after it are discarded.
            if (totalLength > mainData.Length)
            {
                Debug.LogError(" ParseFishTrace  解析鱼的轨迹时收到的数据不对 totalLength > mainData.Length");
                return;
            }


            byte[] pointListData = new byte[pointDataLength];
            byte[] newMainData = new byte[mainData.Length - totalLength];
            // Splits the bytes after the header into this trace's points and the remainder. The
            // point bytes are extracted even when the fish kind is skipped below, so the remainder
            // starts at the right offset.
            for (int i = TraceLength; i < mainData.Length; i++)
            {
                if (i >= TraceLength && i < totalLength)
                {
                    pointListData[i - TraceLength] = mainData[i];
                }
                else if (i >= totalLength && i < mainData.Length)
                {
                    newMainData[i - totalLength] = mainData[i];
                }
            }


            //如果是预振创建的鱼则不操作
            if (fishTrace.btFishKind != exceptFishKind && fishTrace.FishKindGroup1 != exceptFishKind)
            {
                List<FishTracePoint> fishTracePointList = DataParse.ByteListToStructList<FishTracePoint>(pointListData);
                List<FishPoint> fishPointList = new List<FishPoint>();
                for (int i = 0; i < fishTracePointList.Count; i++)
                {
                    FishPoint fishPoint = new FishPoint();
                    fishPoint.MovePoint = ScreenPointToRealPoint(fishTracePointList[i].nInitX, fishTracePointList[i].nInitY);
                    fishPoint.MoveSpeed = (float)(fishTracePointList[i].nSpead * 0.01);
                    fishPointList.Add(fishPoint);
                }
                m_GameUIManager.CreateFish(fishTrace, SetFishMovePointList(fishPointList), m_GameUIManager.GetFishDepthByFishKind(fishTrace.btFishKind), true, true);
            }
            if (newMainData.Length > 0)
            {
                // Recurses on the remainder, so each trace in the packet is created in order.
                // Recursion stops when no bytes are left, or when a remainder fails one of the
                // length checks.
                ParseFishTrace(newMainData, exceptFishKind);
            }
        }

        /// <summary>
        /// Replaces sparse control points with a sampled spline path carrying per-sample speed and
        /// stop time. Lists of two points or fewer are returned unchanged, as is the input when
        /// sampling yields no points.
        /// </summary>
        public List<FishPoint> SetFishMovePointList(List<FishPoint> fishPointList)
        {
            int pointLength = fishPointList.Count;
            if (pointLength > 2)
            {
                List<FishPoint> newFishPointList = new List<FishPoint>();
                try
                {
                    // The spline works on integer coordinates, so each control point is truncated
                    // first; for example, x = 12.9 becomes 12.
                    POINT[] _arr = new POINT[pointLength];
                    for (int i = 0; i < pointLength; i++)
                    {
                        _arr[i].x = (int)fishPointList[i].MovePoint.x;
                        _arr[i].y = (int)fishPointList[i].MovePoint.y;
                    }
                    Spline _spl = new Spline(_arr, pointLength);
                    _spl.Generate();
                    // Receives at most 500 samples, with _num reporting how many GetCurve filled.
                    float[] _x = new float[500];
                    float[] _y = new float[500];
                    int _num = 0;
                    _spl.GetCurve(_x, _y, ref _num);

                    // Samples start with the first control point's speed and stop time, until the
                    // path comes near the next control point.
                    float tempStopTime = fishPointList[0].StopTime;
                    float tempMoveSpeed = fishPointList[0].MoveSpeed;
                    int pointListIndex = 1;

                    for (int i = 0; i < _num; i++)
                    {
                        FishPoint fishPoint = new FishPoint();
                        Vector3 point = new Vector3(_x[i], _y[i], fishPointList[0].MovePoint.z);
                        if (newFishPointList.Count > 0)
                        {
                            // Skips a sample that lands on the previous one, since a zero
                            // difference normalizes to Vector3.zero, so consecutive points always
                            // differ.
                            if ((point - newFishPointList[newFishPointList.Count - 1].MovePoint).normalized.Equals(Vector3.zero))
                            {
                                continue;
                            }
                        }

                        fishPoint.MovePoint = point;

                        if (pointListIndex <= pointLength - 1)
                        {
                            // When a sample comes within 2 units of the next control point, that
                            // point's speed and stop time take over for later samples, and
                            // matching moves on to the following control point.
                            if ((fishPoint.MovePoint - fishPointList[pointListIndex].MovePoint).magnitude < 2)
                            {
                                tempStopTime = fishPointList[pointListIndex].StopTime;
                                tempMoveSpeed = fishPointList[pointListIndex].MoveSpeed;
                                pointListIndex++;
                            }
                        }
                        fishPoint.MoveSpeed = tempMoveSpeed;
                        fishPoint.StopTime = tempStopTime;
                        // A stop time applies only to the sample where it is picked up; later
                        // samples get 0 until another control point is reached.
                        if (tempStopTime > 0)
                        {
                            tempStopTime = 0;
                        }
                        newFishPointList.Add(fishPoint);

                    }
                }
                catch
                {

                }

                // If the spline step throws after adding some samples, those samples are still
                // returned; with none, the original list is returned.
                if (newFishPointList.Count > 0)
                {
                    return newFishPointList;
                }
            }
            return fishPointList;
        }

        /// <summary>
        /// Clears both trace queues first, so the parsing coroutine does not respawn fish right
        /// after the existing ones are destroyed.
        /// </summary>
        public void DestroyAllFish()
        {
            FishByteDataList.Clear();
            SpecailFishByteDataList.Clear();

            for (int i = 0; i < m_GameUIManager.FishList.Count; i++)
            {
                Destroy(m_GameUIManager.FishList[i].gameObject);
            }

            // The list is emptied after the loop because Destroy takes effect later and the loop
            // still indexes the entries.
            m_GameUIManager.FishList.Clear();
        }

        public IEnumerator LoadFishXml()
        {
            if (FishTraceXmlFile.Substring(FishTraceXmlFile.Length - 4, 4) != ".xml")
            {
                FishTraceXmlFile += ".xml";
            }
            Debug.Log("    LoadFishXml pathFile:" + FishTraceXmlFile + "  fileVersion:" + FileVersion);
            SecurityParser parser = new SecurityParser();
            // The path combines the asset bundle root, the current room's uNameID, and the config
            // folder, with the name stored by the last scene-change message.
            string xmlPath = CommonManager.AssetBundlePath() + NetWServer.Instance.CurrentRoomInfo.uNameID + "/Common/Config/" + FishTraceXmlFile;
            Debug.Log("   xmlPath:" + xmlPath);
            parser.LoadXml(CommonManager.GetFileData(xmlPath));
            SecurityElement root = parser.ToXml();
            // Fish are created only when the root tag is "config" and its version equals
            // FileVersion; otherwise nothing is spawned.
            if (root.Tag.Equals("config"))
            {
                int version = int.Parse(root.Attribute("version").Trim());
                if (version != FileVersion)
                {
                    Debug.LogError("  version!=fileVersion  version:" + version + "  fileVersion:" + FileVersion);
                }
                else
                {
                    // Each Trace element is built according to its typeid, 1 to 4; other tags and
                    // other typeids are skipped.
                    foreach (SecurityElement traceItem in root.Children)
                    {
                        if (!traceItem.Tag.Equals("Trace"))
                        {
                            continue;
                        }
                        string typeid = traceItem.Attribute("typeid");
                        if (typeid.Equals("1"))
                        {
                            List<FishPoint> startFishPointList = new List<FishPoint>();
                            foreach (SecurityElement tracePointItem in traceItem.Children)
                            {
                                if (tracePointItem.Tag.Equals("TracePoint"))
                                {
                                    // Type 1 keeps these points in source coordinates so each fish
                                    // can add its own offset before conversion. The TracePoint
                                    // element must come before PMFishCfg, or each fish gets an
                                    // empty path.
                                    startFishPointList = GetStartFishPointList(tracePointItem, int.Parse(tracePointItem.Attribute("StartPtPyDis")), false);
                                }
                                else if (tracePointItem.Tag.Equals("PMFishCfg"))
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

                                        // Each fish gets fresh FishPoint objects. FishPoint is a
                                        // class, so editing the shared list's entries in place
                                        // would shift the path for every later fish.
                                        List<FishPoint> fishPointList = new List<FishPoint>();
                                        for (int j = 0; j < startFishPointList.Count; j++)
                                        {
                                            FishPoint fishPoint = new FishPoint();
                                            fishPoint.MovePoint = startFishPointList[j].MovePoint;
                                            fishPoint.MoveSpeed = startFishPointList[j].MoveSpeed;
                                            fishPoint.StopTime = startFishPointList[j].StopTime;
                                            fishPointList.Add(fishPoint);
                                        }

                                        // The first fish's InitX and InitY act as the reference.
                                        // For example, if the first fish has InitX 100 and another
                                        // has 160, that fish's whole path moves 60 source units in
                                        // x before ScreenPointToRealPoint.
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

                                        GameObject fishObj = m_GameUIManager.CreateFish(fishTraceData, SetFishMovePointList(fishPointList), m_GameUIManager.GetYuZhenFishDepthByFishKind(fishTraceData.btFishKind), true, true);
                                        if (fishObj != null)
                                        {
                                            Fish_40000102 fish = fishObj.GetComponent<Fish_40000102>();
                                            // Formation fish have their child object switched on
                                            // right after creation; the same holds in types 2 to
                                            // 4.
                                            fish.MyChildObj.SetActive(true);
                                        }
                                    }
                                }
                            }
                        }
                        else if (typeid.Equals("2"))
                        {
                            List<FishPoint> startFishPointList = new List<FishPoint>();
                            Vector3 direction = Vector3.zero;
                            foreach (SecurityElement tracePointItem in traceItem.Children)
                            {
                                if (tracePointItem.Tag.Equals("TracePoint"))
                                {
                                    // Type 2 converts the shared path at once, and direction
                                    // points from the second point back toward the first, which is
                                    // outward beyond the path's start.
                                    startFishPointList = GetStartFishPointList(tracePointItem, int.Parse(tracePointItem.Attribute("StartPtPyDis")), true);
                                    direction = (startFishPointList[0].MovePoint - startFishPointList[1].MovePoint).normalized;
                                }
                                else if (tracePointItem.Tag.Equals("LMFishCfg"))
                                {
                                    float totalDistance = 0f;
                                    for (int i = 0; i < tracePointItem.Children.Count; i++)
                                    {
                                        SecurityElement fishItem = tracePointItem.Children[i] as SecurityElement;
                                        CMD_S_FishTrace fishTraceData = new CMD_S_FishTrace();
                                        fishTraceData.btFishKind = byte.Parse(fishItem.Attribute("kind"));
                                        fishTraceData.dwFishID = uint.Parse(fishItem.Attribute("id"));
                                        fishTraceData.FishKindGroup1 = byte.Parse(fishItem.Attribute("kindGroup1"));
                                        fishTraceData.FishKindGroup2 = byte.Parse(fishItem.Attribute("kindGroup2"));

                                        int distance = int.Parse(fishItem.Attribute("Distance"));
                                        // Spacing accumulates and is scaled from 1440-wide source
                                        // units. With ResolutionWidth 800, Distance values 90 and
                                        // 90 put the first two fish 50 and 100 units behind the
                                        // start, so they enter in a line.
                                        totalDistance += distance * (ResolutionWidth / 1440f);
                                        Vector3 startPoint = direction * totalDistance + startFishPointList[0].MovePoint;

                                        List<FishPoint> fishPointList = new List<FishPoint>();
                                        for (int j = 0; j < startFishPointList.Count; j++)
                                        {
                                            FishPoint fishPoint = new FishPoint();
                                            fishPoint.MovePoint = startFishPointList[j].MovePoint;
                                            fishPoint.MoveSpeed = startFishPointList[j].MoveSpeed;
                                            fishPoint.StopTime = startFishPointList[j].StopTime;
                                            fishPointList.Add(fishPoint);
                                        }
                                        // Only the first point moves per fish; the rest of the
                                        // path is shared, so the fish converge onto the same
                                        // route.
                                        fishPointList[0].MovePoint = startPoint;

                                        GameObject fishObj = m_GameUIManager.CreateFish(fishTraceData, SetFishMovePointList(fishPointList), m_GameUIManager.GetYuZhenFishDepthByFishKind(fishTraceData.btFishKind), true, true);
                                        if (fishObj != null)
                                        {
                                            Fish_40000102 fish = fishObj.GetComponent<Fish_40000102>();
                                            fish.MyChildObj.SetActive(true);
                                        }
                                    }
                                }
                            }
                        }
                        else if (typeid.Equals("3"))
                        {
                            for (int i = 0; i < traceItem.Children.Count; i++)
                            {
                                SecurityElement circleItem = traceItem.Children[i] as SecurityElement;
                                int radius = int.Parse(circleItem.Attribute("radius"));
                                int centerX = int.Parse(circleItem.Attribute("centerPTx"));
                                int centerY = int.Parse(circleItem.Attribute("centerPTy"));
                                // A direction attribute of 0 gives +1 and any other value gives
                                // -1. The sign sets both the facing turn and the rotation axis
                                // passed to RoundFishControl.
                                int direction = int.Parse(circleItem.Attribute("direction")) == 0 ? 1 : -1;
                                float roundSpeed = int.Parse(circleItem.Attribute("RoundSpeed"));
                                int roundTimes = int.Parse(circleItem.Attribute("RoundTimes"));
                                float leaveSpeed = int.Parse(circleItem.Attribute("LeaveSpeed")) * 0.01f;
                                Vector3 centerPoint = ScreenPointToRealPoint(centerX, centerY);

                                List<Fish_40000102> circleFishList = new List<Fish_40000102>();
                                // An empty container sits at the circle's centre under
                                // Parent_FirstUI, so rotating it carries every fish in the ring.
                                GameObject roundControlObj = new GameObject(i + "_Circle");
                                roundControlObj.transform.parent = m_GameUIManager.Parent_FirstUI;
                                roundControlObj.transform.localPosition = centerPoint;
                                roundControlObj.transform.localScale = Vector3.one;
                                roundControlObj.transform.localEulerAngles = Vector3.zero;

                                if (circleItem.Children.Count > 0)
                                {
                                    Vector3 beginDirect = Vector3.left;
                                    // Fish are evenly spaced starting from Vector3.left; with 8
                                    // fish, each is 45 degrees further round than the one before.
                                    float angle = 360f / circleItem.Children.Count;
                                    for (int j = 0; j < circleItem.Children.Count; j++)
                                    {
                                        SecurityElement fishItem = circleItem.Children[j] as SecurityElement;
                                        CMD_S_FishTrace fishTraceData = new CMD_S_FishTrace();
                                        fishTraceData.btFishKind = byte.Parse(fishItem.Attribute("kind"));
                                        fishTraceData.dwFishID = uint.Parse(fishItem.Attribute("id"));
                                        fishTraceData.FishKindGroup1 = byte.Parse(fishItem.Attribute("kindGroup1"));
                                        fishTraceData.FishKindGroup2 = byte.Parse(fishItem.Attribute("kindGroup2"));

                                        Vector3 newDirect = Quaternion.AngleAxis(angle * j, Vector3.forward) * beginDirect;
                                        Vector3 point1 = newDirect * radius + centerPoint;
                                        // The two-point path runs 10 units outward from the ring.
                                        // With only two points, SetFishMovePointList returns it
                                        // unsmoothed.
                                        Vector3 point2 = newDirect * (radius + 10) + centerPoint;

                                        List<FishPoint> fishPointList = new List<FishPoint>();
                                        FishPoint fishPoint1 = new FishPoint();
                                        fishPoint1.MovePoint = point1;
                                        FishPoint fishPoint2 = new FishPoint();
                                        fishPoint2.MovePoint = point2;
                                        fishPointList.Add(fishPoint1);
                                        fishPointList.Add(fishPoint2);

                                        GameObject fishObj = m_GameUIManager.CreateFish(fishTraceData, SetFishMovePointList(fishPointList), m_GameUIManager.GetYuZhenFishDepthByFishKind(fishTraceData.btFishKind), false, true);
                                        if (fishObj != null)
                                        {
                                            fishObj.transform.parent = roundControlObj.transform;
                                            Fish_40000102 fish = fishObj.GetComponent<Fish_40000102>();
                                            fish.MyChildObj.SetActive(true);
                                            // Turns the outward direction by 90 degrees times the
                                            // direction sign so each fish faces along the circle
                                            // in its travel direction.
                                            Vector3 forwardDirect = Quaternion.AngleAxis(direction * 90, Vector3.forward) * newDirect;
                                            float fishAngle = fish.GetFishRotateAngle(forwardDirect, m_GameUIManager.Parent_FirstUI);
                                            fish.transform.localEulerAngles = new Vector3(fishAngle, 90f, 0f);
                                            circleFishList.Add(fish);
                                        }
                                    }
                                }

                                RoundFishControl_40000102 roundControl = roundControlObj.AddComponent<RoundFishControl_40000102>();
                                roundControl.MyFishList = circleFishList;
                                // Leave speed arrives in hundredths, so a LeaveSpeed of 250
                                // becomes 2.5; roundSpeed is passed unscaled.
                                roundControl.InitData(roundTimes, roundSpeed, leaveSpeed, m_GameUIManager.Parent_FirstUI.TransformDirection(Vector3.forward) * direction);
                            }
                        }
                        else if (typeid.Equals("4"))
                        {
                            foreach (SecurityElement tracePointItem in traceItem.Children)
                            {
                                CMD_S_FishTrace fishTraceData = new CMD_S_FishTrace();
                                fishTraceData.btFishKind = byte.Parse(tracePointItem.Attribute("kind"));
                                fishTraceData.dwFishID = uint.Parse(tracePointItem.Attribute("id"));
                                fishTraceData.FishKindGroup1 = byte.Parse(tracePointItem.Attribute("kindGroup1"));
                                fishTraceData.FishKindGroup2 = byte.Parse(tracePointItem.Attribute("kindGroup2"));
                                int startPtPyDis = int.Parse(tracePointItem.Attribute("StartPtPyDis"));
                                // Each child element is one fish with its own points, and one with
                                // fewer than two point children is skipped.
                                if (tracePointItem.Children.Count >= 2)
                                {
                                    List<FishPoint> fishPointList = GetStartFishPointList(tracePointItem, startPtPyDis, true);
                                    // Appends converted points for children from index 2 onward to
                                    // the list returned by GetStartFishPointList, with each
                                    // stopTime read as whole units.
                                    for (int i = 2; i < tracePointItem.Children.Count; i++)
                                    {
                                        FishPoint fishPoint = new FishPoint();
                                        SecurityElement pointItem = tracePointItem.Children[i] as SecurityElement;
                                        int pointX = int.Parse(pointItem.Attribute("x"));
                                        int pointY = int.Parse(pointItem.Attribute("y"));
                                        fishPoint.MovePoint = ScreenPointToRealPoint(pointX, pointY);
                                        fishPoint.MoveSpeed = (float)(int.Parse(pointItem.Attribute("v")) * 0.01);
                                        fishPoint.StopTime = int.Parse(pointItem.Attribute("stopTime"));
                                        fishPointList.Add(fishPoint);
                                    }
                                    GameObject fishObj = m_GameUIManager.CreateFish(fishTraceData, SetFishMovePointList(fishPointList), m_GameUIManager.GetYuZhenFishDepthByFishKind(fishTraceData.btFishKind), true, true);
                                    if (fishObj != null)
                                    {
                                        Fish_40000102 fish = fishObj.GetComponent<Fish_40000102>();
                                        fish.MyChildObj.SetActive(true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The waits and fish creation all happen in this coroutine's first step; this final
            // wait only delays its completion by 0.1 seconds.
            yield return new WaitForSeconds(0.1f);
        }

        IEnumerator LoadGameScene(byte[] mainData)
        {
            CMD_S_GameScene msg = DataParse.BytesToStruct<CMD_S_GameScene>(mainData);
            // Waits for the background image of the reported sea scene before applying state, so
            // HasReceiveSenceData turns true only after the download finishes.
            yield return StartCoroutine(m_GameUIManager.DownLoadBackgroundIMG(msg.btCureSeaSceneKind));
            // Parses btStatus as a numeric string, which Enum.Parse accepts and maps to the enum
            // member with that value.
            CurrentGameState = (GameState)Enum.Parse(typeof(GameState), msg.btStatus.ToString());
            HasReceiveSenceData = true;
            // When the table is already in a formation, the note is shown and all existing fish
            // are cleared.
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
        /// Builds a path from a TracePoint element's children, moving the first point back along
        /// the opening segment by startPtPyDis. With fewer than two children the list is empty.
        /// </summary>
        List<FishPoint> GetStartFishPointList(SecurityElement tracePointItem, int startPtPyDis, bool needScreenPointToRealPoint)
        {
            List<FishPoint> fishPointList = new List<FishPoint>();
            if (tracePointItem.Children.Count < 2)
            {
                return fishPointList;
            }
            SecurityElement firstItem = tracePointItem.Children[0] as SecurityElement;
            SecurityElement secondItem = tracePointItem.Children[1] as SecurityElement;
            Vector3 firstPoint = new Vector3(int.Parse(firstItem.Attribute("x")), int.Parse(firstItem.Attribute("y")), 0f);
            Vector3 secondPoint = new Vector3(int.Parse(secondItem.Attribute("x")), int.Parse(secondItem.Attribute("y")), 0f);
            // For example, a first point at (100,0), a second at (200,0) and startPtPyDis 50 give
            // a start of (50,0), so the fish begins outside the first point.
            Vector3 startPoint = (firstPoint - secondPoint).normalized * startPtPyDis + firstPoint;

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
                    fishPoint.MovePoint = new Vector3(pointX, pointY, 0f);
                }
                // Callers that add per-fish offsets pass false and convert later themselves; the
                // others pass true.
                if (needScreenPointToRealPoint)
                {
                    fishPoint.MovePoint = ScreenPointToRealPoint(fishPoint.MovePoint.x, fishPoint.MovePoint.y);
                }
                // Speed is read in hundredths: a v of 150 gives 1.5.
                fishPoint.MoveSpeed = (float)(int.Parse(pointItem.Attribute("v")) * 0.01);
                fishPoint.StopTime = int.Parse(pointItem.Attribute("stopTime"));
                fishPointList.Add(fishPoint);
            }
            return fishPointList;
        }

        public void ShowUserInfo()
        {
            // Writes into the group at index 0 regardless of the local player's seat.
            m_GameUIManager.PlayerGroups[0].UserInfo.iMoney = MyUserInfo.iMoney;
            m_GameUIManager.PlayerGroups[0].UserInfo.iBank = MyUserInfo.iBank;
            m_GameUIManager.PlayerGroups[0].UILbl_LeftBullet.text = m_GameUIManager.PlayerGroups[0].UserInfo.iMoney.ToString();
        }

        IEnumerator IDChangeDesk()
        {
            yield return new WaitForSeconds(1);
        }

        public override void Action_NO_MONEY_NOTI_GAME()
        {
            // Quits the game only after the player dismisses the message box.
            ShowBoxMsg("你身上的游戏币不足！", () =>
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
            // The seat index from GetFishPlayerDirection picks both the hidden group and the
            // cleared UserInfos slot.
            int direction = GetFishPlayerDirection(userInfo.iDeskStation);
            m_GameUIManager.PlayerGroups[direction].gameObject.SetActive(false);
            UserInfos[direction] = null;
        }


        public override void Action_LeftGame()
        {
            GameBase_QuitGame();
        }

        public override void Action_ResetBGVolume()
        {
            if (GameUIManager_40000102.Instance != null)
            {
                GameUIManager_40000102.Instance.Audio_GameBG.volume = GameSet.BGMusicVolume;
            }
        }

        public void Action_NormalChat(MSG_GR_RS_NormalTalk talkMsg)
        {

        }

        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            // The same seat index stores the user in UserInfos and selects the PlayerGroup that
            // gets shown.
            int direction = GetFishPlayerDirection(userInfo.iDeskStation);
            Debug.Log("玩家坐下！！！！ szNickName:" + userInfo.szNickName + "  uiUserID:" + userInfo.uiUserID + "  direction:" + direction + "  userInfo.iDeskStation:" + userInfo.iDeskStation);
            UserInfos[direction] = userInfo;
            bool isMySelf = false;
            // For the local player only, sends 150, records this seat as MyPlayerGroup and, in
            // rooms without auto-sit, also sends 180. It then clears existing fish before the
            // group is shown.
            if (userInfo.uiUserID == MyUserInfo.uiUserID)
            {
                Debug.Log("玩家坐下！！！！ 2222222222");
                isMySelf = true;
                SendGameData(150, 1);
                m_GameUIManager.MyPlayerGroup = m_GameUIManager.PlayerGroups[direction];

                if (CommonManager.IsAutoSit(NetWServer.Instance.CurrentRoomInfo.dwRoomRule) == false)
                {
                    SendGameData(180, 1);
                }
                DestroyAllFish();
            }
            m_GameUIManager.PlayerGroups[direction].gameObject.SetActive(true);
            m_GameUIManager.PlayerGroups[direction].ShowUserInfo(userInfo, isMySelf);
        }

        public override void Action_UserCut(int deskStation)
        {
            Debug.Log("玩家断线了！！");
        }


        public void OnLoginWServerEvent()
        {
            Loading.Instance.HideBoxMsg();
            Debug.LogWarning("登陆W服务器完成的事件");
        }

        private void SetGameStation(byte[] mainMsg)
        {
            byte deskStation = mainMsg[0];
        }


        public void StartMaqMsg()
        {
            // Cancels the UI manager's pending InvokeMaqMsg calls only while Obj_ZouMaDeng is
            // inactive.
            if (m_GameUIManager.Obj_ZouMaDeng.activeInHierarchy == false)
            {
                m_GameUIManager.CancelInvoke("InvokeMaqMsg");
            }
        }

        public Vector3 ScreenPointToRealPoint(float xPoint, float yPoint)
        {
            // Shortcut with z = 500 and seat mirroring on.
            return ScreenPointToRealPoint(xPoint, yPoint, 500, true);
        }

        /// <summary>
        /// Inverse of ScreenPointToRealPoint for a mirrored seat. With 800 by 480, the point (0,0)
        /// becomes (400,240) and then (720,450) on the 1440 by 900 grid.
        /// </summary>
        public void RealPointToScreenPoint(ref float xPoint, ref float yPoint)
        {
            xPoint = xPoint + ResolutionWidth / 2;
            yPoint = yPoint + ResolutionHeigth / 2;
            // Seats above 2 flip both axes so the view is turned for those seats; the forward
            // conversion does the same.
            if (MyUserInfo.iDeskStation > 2)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }
            xPoint = xPoint * (1440 / ResolutionWidth);
            yPoint = yPoint * (900 / ResolutionHeigth);
        }

        public Vector3 ScreenPointToRealPoint(float xPoint, float yPoint, float zPoint, bool isIgnore)
        {
            // Scales source coordinates into design space: with 800 by 480, the point (720,450)
            // becomes (400,240), and after centring below it is (0,0).
            xPoint = xPoint * (ResolutionWidth / 1440);
            yPoint = yPoint * (ResolutionHeigth / 900);

            // When isIgnore is true and the local seat is above 2, both axes flip: (1440,900)
            // scales to (800,480) and flips to (0,0), giving (-400,-240) after centring.
            if (isIgnore && MyUserInfo.iDeskStation > 2)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }
            return new Vector3(xPoint - ResolutionWidth / 2, yPoint - ResolutionHeigth / 2, zPoint);
        }

        /// <summary>
        /// Converts device pixels instead: the point is scaled by the design size over Screen.width
        /// and Screen.height, then centred, with no seat mirroring. On a screen 1600 pixels wide, x
        /// = 800 becomes 400 and then 0.
        /// </summary>
        public Vector3 ScreenPointToRealPoint2(float xPoint, float yPoint, float zPoint)
        {
            xPoint = (ResolutionWidth / Screen.width) * xPoint;
            yPoint = (ResolutionHeigth / Screen.height) * yPoint;
            return new Vector3(xPoint - ResolutionWidth / 2, yPoint - ResolutionHeigth / 2, zPoint);
        }
    }
}
