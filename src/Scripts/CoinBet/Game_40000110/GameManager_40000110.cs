/*
 * Client-side controller for a six-seat fish shooting game. HandleData receives server messages,
 * decodes each byte payload into its struct, and drives the UI manager singleton to spawn fish,
 * fire bullets, resolve hits, lock targets and update money. Fish traces are not spawned when they
 * arrive: they are queued in two lists, and the IEParseFishData coroutine drains those lists every
 * 0.2 seconds while fish are not paused. Path points come in a 1440 by 900 screen space and
 * ScreenPointToRealPoint maps them to centred local positions, mirrored for seats above 2;
 * SetFishMovePointList then smooths them into spline samples. Scripted formations are read from an
 * XML file whose name and version come from the scene-change message, and LoadFishXml schedules
 * them through delayed coroutines. Start must run before any trace is split, because it caches the
 * struct byte lengths the parsers use.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;
using Mono.Xml;
using System.Security;
using LitJson;
using Game_Fish;

namespace Game_40000110
{
    /// <summary>
    /// Unity component derived from GameBase. It uses StartCoroutine, Destroy and FindObjectOfType,
    /// and it is reached through the static Instance property.
    /// </summary>
    public class GameManager_40000110 : GameBase
    {
        #region 自定义变量
        /// <summary>
        /// Backing field for Instance. Start assigns it, and Instance also fills it with
        /// FindObjectOfType if it is asked for before Start has run.
        /// </summary>
        private static GameManager_40000110 myInstance;
        [System.NonSerialized]
        public CMD_S_CONFIG_INFO ConfigData;

        /// <summary>
        /// One queued normal fish: the decoded trace header and its path, already converted to
        /// local positions, waiting for IEParseFishData to spawn it.
        /// </summary>
        public struct FishDataS
        {
            public CMD_S_FishTrace tempMsg;
            public List<FishPoint> FishPoint;
        }

        [System.NonSerialized]
        public Game_Fish.GameState CurrentGameState = Game_Fish.GameState.GameState_Init;
        [System.NonSerialized]
        public byte MyGunLevel = 0;
        [System.NonSerialized]
        public ushort BulletIDControl = 1;
        /// <summary>
        /// First-in-first-out queue of normal fish traces. ParseFishTrace appends to it,
        /// IEParseFishData takes from index 0, and both a scene change and DestroyAllFish clear it.
        /// </summary>
        public List<FishDataS> FishByteDataList = new List<FishDataS>();
        /// <summary>
        /// Special-trace payloads, kept as raw bytes when queued by the ASS_SC_FISH_INFOARRAY case.
        /// ParseSpecialFishTrace decodes them one per tick in the same coroutine that drains the
        /// normal queue.
        /// </summary>
        public List<byte[]> SpecailFishByteDataList = new List<byte[]>();
        /// <summary>
        /// Byte size of one CMD_S_FishTrace header, cached in Start. ParseFishTrace uses it to find
        /// where the point records begin.
        /// </summary>
        private int TraceLength;
        /// <summary>
        /// Byte size of one FishTracePoint, cached in Start. The point count times this size gives
        /// how many bytes belong to one trace.
        /// </summary>
        private int PointLength;
        /// <summary>
        /// Byte size of the CMD_S_FishSpecialTrace1 header. Everything after it in a special
        /// payload is read as trace points.
        /// </summary>
        private int SpecialTraceLength;
        //利用XML调度
        private String FishTraceXmlFile = "Temp.xml";
        /// <summary>
        /// Set from the scene-change message. LoadFishXml compares it with the root version
        /// attribute and schedules nothing when they differ.
        /// </summary>
        private int FileVersion = 1;//切场景传过来的版本号
        [HideInInspector]
        public bool IsLoadingFinish = false;
        /// <summary>
        /// Set by QuitGame so that the quit it starts passes through OnApplicationQuit without
        /// being cancelled.
        /// </summary>
        private bool IsQuitGame = false;
        [HideInInspector]
        public bool HasReceiveConfigData = false;
        [HideInInspector]
        public bool HasReceiveSenceData = false;
        [HideInInspector]
        public bool IsEnoughMoneyOnStart = true;//是否背包里有足够的钱
        /// <summary>
        /// Logical design width used by every coordinate conversion. Positions are centred, so at
        /// the defaults x runs from -568 to 568 and y from -320 to 320.
        /// </summary>
        public float ResolutionWidth = 1136f;
        public float ResolutionHeigth = 640f;
        #endregion


        #region 新增消息
        public MSG_PaoDian_Config PaoDian_Config;
        public MSG_PaoDian_UserData PaoDian_UserData;
        [HideInInspector]
        public float PaoDianLeftTime;
        #endregion

        #region Unity回调
        /// <summary>
        /// Caches the struct lengths before starting the endless parsing coroutine. Every split in
        /// ParseFishTrace and ParseSpecialFishTrace depends on these values being set first.
        /// </summary>
        private void Start()
        {
            myInstance = this;
            TraceLength = DataParse.GetStructLength<CMD_S_FishTrace>();
            PointLength = DataParse.GetStructLength<FishTracePoint>();
            SpecialTraceLength = DataParse.GetStructLength<CMD_S_FishSpecialTrace1>();
            StartCoroutine(IEParseFishData());
        }

        /// <summary>
        /// A quit that QuitGame did not start is turned into a settlement flow once loading has
        /// finished: the base handler runs, the quit is cancelled, and the settlement panel opens
        /// if it is not already shown. Before loading finishes the quit goes ahead after the base
        /// handler.
        /// </summary>
        public override void OnApplicationQuit()
        {
            if (!IsQuitGame)
            {
                base.OnApplicationQuit();
                if (IsLoadingFinish)
                {
                    Application.CancelQuit();
                    if (m_GameUIManager.UI_Settlement == null)
                    {
                        m_GameUIManager.OnBtnJieSuan();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Marks the quit as deliberate before calling Application.Quit, so OnApplicationQuit does
        /// not cancel it.
        /// </summary>
        public void QuitGame()
        {
            IsQuitGame = true;
            Application.Quit();
        }

        /// <summary>
        /// Only logs for the user-data assistant ID. The open ID, and any other ID, does nothing
        /// here.
        /// </summary>
        public void HandlePaoDian(NetMessageHead headStruct, byte[] mainData)
        {
            switch (headStruct.dwAssistantID)
            {
                case (uint)PaoDianAssistantDef.ASS_PAODIAN_USERDATA:
                    Debug.Log("@@@@@@@@  PaoDianLeftTime:" + PaoDianLeftTime + " dwHandleCode:" + headStruct.dwHandleCode + "  iCurAwardMoney:" + PaoDian_UserData.iCurAwardMoney);
                    break;
                case (uint)PaoDianAssistantDef.ASS_PAODIAN_OPEN:
                    break;
            }
        }

        /// <summary>
        /// Dispatches one game message by its assistant ID. mainData is the payload after the
        /// header, and it is decoded with DataParse into the struct that matches the ID. Assistant
        /// IDs not listed here are ignored.
        /// </summary>
        public override void HandleData(NetMessageHead headStruct, byte[] mainData)
        {
            switch (headStruct.dwAssistantID)
            {
                case (uint)GameAssistantDefine.ASS_GAME_PUBLIC:
                    {
                        // Scene setup runs as a coroutine because it waits for the background
                        // image before it sets the state and hides the loading screen.
                        StartCoroutine(LoadGameScene(mainData));
                    }
                    break;
                case (uint)GameAssistantDefine.ASS_CONFIG:
                    {
                        {
                            ConfigData = DataParse.BytesToStruct<CMD_S_CONFIG_INFO>(mainData);
                            HasReceiveConfigData = true;
                            // Compares the player's own money with the configured tip threshold.
                            // The result is kept for later checks at start.
                            if (MyUserInfo.iMoney < ConfigData.iClientLessMoneyTip)
                                IsEnoughMoneyOnStart = false;
                            else
                                IsEnoughMoneyOnStart = true;
                            // Each visible seat starts at cannon level index 0. Its label shows
                            // the first level value, and a show-count of 2 turns on the two-barrel
                            // object; any other value turns on the three-barrel object.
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
                            // Requests game info only after the config has been applied, so
                            // messages that follow can index ConfigData.
                            SendGameData((int)FishMessageResponseType.ASS_CONFIG_BASE, (int)FishMessageResponseType.ASS_GET_GAME_INFO);
                            Debug.Log("@@@@@ 获取游戏配置信息 time:" + Time.realtimeSinceStartup + "  dateTime:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " nCannonLevelValSize:" + ConfigData.nCannonLevelValSize + " nBulletCountInSereen:" + ConfigData.nBulletCountInSereen + " iClientLessMoneyTip:" + ConfigData.iClientLessMoneyTip + " iClientExitTimes:" + ConfigData.iClientExitTimes);
                        }
                    }
                    break;
                case (uint)GameAssistantDefine.ASS_CHANGE_SCENE:
                    {
                        Debug.Log("@@@ 切换场景");
                        {
                            CMD_S_ChangeScene msg = DataParse.BytesToStruct<CMD_S_ChangeScene>(mainData);
                            // The trace file name arrives as a fixed byte buffer. It is decoded
                            // with the platform default encoding, its NUL padding is trimmed, and
                            // then its whitespace. LoadFishXml later reads this name and adds .xml
                            // if it is missing.
                            String fileName = System.Text.Encoding.Default.GetString(msg.szTraceFile).Trim('\0').Trim();
                            FileVersion = msg.szFileVersion;
                            // Pending traces belong to the old scene. They are dropped so that
                            // IEParseFishData does not spawn them into the new one.
                            FishByteDataList.Clear();
                            SpecailFishByteDataList.Clear();
                            //关闭所有鱼的渲染
                            for (int i = 0; i < m_GameUIManager.FishList.Count; i++)
                            {
                                // Only fish flagged as not visible have their component disabled;
                                // fish still on screen keep running through the change.
                                if (!m_GameUIManager.FishList[i].IsCanSeen)
                                {
                                    m_GameUIManager.FishList[i].enabled = false;
                                }
                            }
                            for (byte j = 0; j < m_GameUIManager.PlayerGroups.Length; j++)
                            {
                                if (m_GameUIManager.PlayerGroups[j].gameObject.activeInHierarchy)
                                {
                                    // Releases every seat's lock so that no cannon keeps following
                                    // a fish from the old scene.
                                    if (m_GameUIManager.PlayerGroups[j].FollowTargetFish != null)
                                        m_GameUIManager.PlayerGroups[j].SetLockFish(null);
                                }
                            }

                            StartCoroutine(m_GameUIManager.ChangeSence(msg.CureSeaSceneKind));
                            Debug.Log("  fileName:" + fileName + "  fileVersion:" + FileVersion + "  indexLength" + fileName.IndexOf('.') + " CureSeaSceneKind:" + msg.CureSeaSceneKind);
                            FishTraceXmlFile = fileName;
                        }
                    }
                    break;
                case (uint)GameAssistantDefine.ASS_SC_MONEY_NOTIFY:
                    {
                        {
                            CMD_S_MONEY_NOTIFY msg = DataParse.BytesToStruct<CMD_S_MONEY_NOTIFY>(mainData);

                            // The seat direction must be 0 to 5 to index PlayerGroups. Values
                            // outside that range are only logged, and a hidden seat logs an error
                            // instead of being updated.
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
                            }
                            else
                                Debug.Log("错误！！！   direction:" + direction);
                        }
                    }
                    break;
                case (uint)GameAssistantDefine.ASS_SC_FISH_TRACE_MSG:
                    {
                        {
                            ResetGameState();
                            // Passes 50 as the excluded kind. A trace whose main kind or first
                            // group kind equals 50 is parsed but never queued, while the traces
                            // after it in the same payload are still read.
                            ParseFishTrace(mainData, 50);
                        }
                    }
                    break;
                case (uint)GameAssistantDefine.ASS_SC_FISH_INFOARRAY:
                    {
                        ResetGameState();
                        // Special traces are queued raw and decoded later in IEParseFishData, so
                        // they follow the same pause check and 0.2 second pacing as normal fish.
                        SpecailFishByteDataList.Add(mainData);
                    }
                    break;
                case (uint)GameAssistantDefine.ASS_SC_FISH_CIRCLETRACE:
                    {
                        CMD_S_FishSpecialTrace2 msg2 = DataParse.BytesToStruct<CMD_S_FishSpecialTrace2>(mainData);
                        // Circle formations skip both queues and are spawned at once by a UI
                        // manager coroutine.
                        StartCoroutine(m_GameUIManager.CreateCircleFish(msg2, 65));
                    }
                    break;
                case (uint)GameAssistantDefine.ASS_SC_BULLET_SHOOT://出子弹
                    {
                        CMD_S_UserShoot msg = DataParse.BytesToStruct<CMD_S_UserShoot>(mainData);
                        int direction = GetFishPlayerDirection(msg.wChairID);
                        // The cannon level index in the message picks both the barrel style and
                        // the level value from ConfigData. The angle is sent multiplied by ten, so
                        // 455 becomes 45.5. The false and 0 mark a player shot; the robot case
                        // below passes true and the robot chair instead.
                        m_GameUIManager.PlayerGroups[direction].ShotGun(
                            ConfigData.nCannonShowNumList[msg.byCannonLevelIndex] == 2,
                            msg.dwBulletID,
                            ConfigData.nCannonLevelValList[msg.byCannonLevelIndex],
                            msg.fAngle / 10.0f,
                            false, 0);
                    }
                    break;
                case (uint)GameAssistantDefine.ASS_SC_FISH_HIT_FISH:
                    {
                        // The payload is a fixed hit header followed by zero or more
                        // HitSubFishItem records. The header is copied out first. The tail is
                        // decoded into a list only when nFloatFishCount is positive; otherwise an
                        // empty list is passed on.
                        int length = DataParse.GetStructLength<CMD_S_HitFish>();
                        byte[] hitByte = new byte[length];
                        Array.Copy(mainData, hitByte, length);
                        CMD_S_HitFish msg = DataParse.BytesToStruct<CMD_S_HitFish>(hitByte);
                        List<HitSubFishItem> p = new List<HitSubFishItem>();
                        if (msg.nFloatFishCount > 0)
                        {
                            byte[] floatByte = new byte[mainData.Length - length];
                            Array.Copy(mainData, length, floatByte, 0, mainData.Length - length);
                            p = DataParse.ByteListToStructList<HitSubFishItem>(floatByte);
                        }
                        m_GameUIManager.HandleHitFish(msg, p);
                    }
                    break;
                case (uint)GameAssistantDefine.ASS_SC_POWER:
                    {
                        CMD_S_CannonEnergyAndZhongli msg = DataParse.BytesToStruct<CMD_S_CannonEnergyAndZhongli>(mainData);
                        int direction = GetFishPlayerDirection(msg.wChairID);
                        // Power changes are applied only to seats 0 to 5; any other direction is
                        // silently ignored.
                        if (direction >= 0 && direction <= 5)
                        {
                            m_GameUIManager.PlayerGroups[direction].SetPower(msg.btFlag);
                        }
                    }
                    break;
                case (uint)GameAssistantDefine.ASS_FISH_INFO:
                    {
                        Debug.Log("@@@@ 获取捕获鱼个数等分数信息 Time:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        int fishInfoLength = DataParse.GetStructLength<CMD_S_CptrFishInfo>();
                        // The payload must hold the summary struct plus at least one byte of
                        // items. Otherwise the error is logged and the whole HandleData call
                        // returns.
                        if (mainData.Length <= fishInfoLength)
                        {
                            Debug.LogError(" mainData.Length <= fishInfoLength");
                            return;
                        }
                        byte[] bData = new byte[fishInfoLength];
                        byte[] bData2 = new byte[mainData.Length - fishInfoLength];
                        Array.Copy(mainData, bData, fishInfoLength);
                        Array.Copy(mainData, fishInfoLength, bData2, 0, bData2.Length);
                        CMD_S_CptrFishInfo msg = DataParse.BytesToStruct<CMD_S_CptrFishInfo>(bData);
                        List<CMD_S_CptrFishItem> fishItemList = DataParse.ByteListToStructList<CMD_S_CptrFishItem>(bData2);
                        // Counts are stored by fish kind, with kind 1 at index 0, so the array
                        // covers kinds 1 to 31 and kinds with no item stay zero. Example: an item
                        // with kind 3 and count 7 sets fishCount[2] to 7.
                        uint[] fishCount = new uint[31];
                        for (int i = 0; i < fishItemList.Count; i++)
                        {
                            CMD_S_CptrFishItem item = fishItemList[i];
                            fishCount[item.btFishKind - 1] = item.wFishCount;
                        }
                        // The settlement panel receives the winnings, the local seat's current
                        // money and the per-kind counts.
                        m_GameUIManager.UI_Settlement.ShowInfo(msg.iWinMoney, m_GameUIManager.MyPlayerGroup.UserInfo.iMoney, fishCount);
                    }
                    break;
                case (uint)GameAssistantDefine.ASS_SC_LOCK_FISH:
                    {
                        CMD_S_LockFish msg = DataParse.BytesToStruct<CMD_S_LockFish>(mainData);
                        int needDirection = GetFishPlayerDirection(msg.wChairID);
                        if (needDirection >= 0 && needDirection <= 5)
                        {
                            //锁定
                            if (msg.btLock == (byte)LockState.Lock)
                            {
                                // Searches live fish linearly by ID. If no fish matches, the
                                // seat's current lock is left as it was.
                                for (int i = 0; i < m_GameUIManager.FishList.Count; i++)
                                {
                                    if (msg.dwFishID == m_GameUIManager.FishList[i].FishData.dwFishID)
                                    {
                                        m_GameUIManager.PlayerGroups[needDirection].SetLockFish(m_GameUIManager.FishList[i]);
                                        break;
                                    }
                                }
                            }
                            else//解锁
                            {
                                // Any lock state other than Lock clears the seat's target.
                                m_GameUIManager.PlayerGroups[needDirection].SetLockFish(null);
                            }
                        }
                    }
                    break;
                case (uint)GameAssistantDefine.ASS_HANDLE_CODE_ROBOT_BULLET_SHOT:
                    {
                        //机器人开火
                        CMD_S_RobotShoot msg = DataParse.BytesToStruct<CMD_S_RobotShoot>(mainData);
                        int direction = GetFishPlayerDirection(msg.btRobotChairID);
                        // Records which user's client handles this robot seat, then fires through
                        // the same ShotGun path as a player, with the robot flag set and the
                        // robot's chair passed.
                        m_GameUIManager.PlayerGroups[direction].HelJiQiRen_ID = msg.btProcUserChairID;
                        m_GameUIManager.PlayerGroups[direction].ShotGun(
                            ConfigData.nCannonShowNumList[msg.btCannonLevelIndex] == 2,
                            msg.dwBulletID,
                            ConfigData.nCannonLevelValList[msg.btCannonLevelIndex],
                            msg.fAngle / 10.0f,
                            true, msg.btRobotChairID);
                    }
                    break;
                case (uint)GameAssistantDefine.ASS_RESPONE_BOMB_KILL_FISH_LT://局部炸弹消息
                    {
                        // Local bomb kills carry their own layout, so they are rebuilt into a hit
                        // message before reaching the UI.
                        SUB_S_SEND_PARTBOMB_KILLED_LT(mainData);
                    }
                    break;
            }
        }

        /// <summary>
        /// Turns a local bomb kill into the hit-fish shape so that HandleHitFish can show it. The
        /// payload is a CMD_S_PartBombKilledList header followed by 4-byte fish IDs. The built hit
        /// uses kind 99, the bomb fish as the hit fish, the message's kind as FishKindGroup1 and
        /// nListCount as the floating-fish count.
        /// </summary>
        void SUB_S_SEND_PARTBOMB_KILLED_LT(byte[] mainData)
        {
            Debug.Log("局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹");
            int fishInfoLength = DataParse.GetStructLength<CMD_S_PartBombKilledList>();
            byte[] bData = new byte[fishInfoLength];
            byte[] bData2 = new byte[mainData.Length - fishInfoLength];
            // Splits the payload in one pass: the first fishInfoLength bytes go to the header
            // buffer and the rest go to the ID buffer.
            for (int i = 0; i < mainData.Length; i++)
            {
                if (i < fishInfoLength)
                {
                    bData[i] = mainData[i];
                }
                else
                {
                    bData2[i - fishInfoLength] = mainData[i];
                }
            }
            CMD_S_PartBombKilledList msg = DataParse.BytesToStruct<CMD_S_PartBombKilledList>(bData);

            uint[] fishIDList = new uint[msg.nListCount];
            CMD_S_HitFish msgHitFish = new CMD_S_HitFish();
            msgHitFish.btFishKind = 99;
            msgHitFish.byCannonLevelIndex = msg.byCannonLevelIndex;
            msgHitFish.dwBulletID = msg.dwBulletID;
            msgHitFish.dwFishID = msg.dwBombFishID;
            msgHitFish.wChairID = msg.btChairID;
            msgHitFish.iFishScore = msg.iFishScore;
            msgHitFish.nCaptureNetX = msg.nCaptureNetX;
            msgHitFish.nCaptureNetY = msg.nCaptureNetY;
            msgHitFish.nFloatFishCount = msg.nListCount;
            msgHitFish.FishKindGroup1 = msg.btFishKind;

            List<HitSubFishItem> targetFishList = new List<HitSubFishItem>();
            // Each 4 bytes of the tail is one unsigned fish ID. A 12-byte tail gives 3 targets,
            // and a trailing partial group is dropped by the integer division.
            for (int i = 0; i < bData2.Length / 4; i++)
            {
                HitSubFishItem fishItem = new HitSubFishItem();
                fishItem.dwFishID = BitConverter.ToUInt32(bData2, i * 4);
                targetFishList.Add(fishItem);
            }
            m_GameUIManager.HandleHitFish(msgHitFish, targetFishList);
        }

        /// <summary>
        /// Returns the name of the RoomLevelNames member for a defined numeric level, and a fixed
        /// fallback name for any other level.
        /// </summary>
        private String GetRoomLevelName(int level)
        {
            if (Enum.IsDefined(typeof(RoomLevelNames), level))
            {
                RoomLevelNames roomLevel = (RoomLevelNames)(int)Enum.Parse(typeof(RoomLevelNames), level.ToString());
                return roomLevel.ToString();
            }
            else
                return "捕鱼";
        }

        /// <summary>
        /// Called whenever new trace data arrives. Any state except None becomes FishQun, and a
        /// formation notice that is still shown is hidden with its flag cleared.
        /// </summary>
        private void ResetGameState()
        {
            if (CurrentGameState != GameState.GameState_None)
                CurrentGameState = GameState.GameState_FishQun;
            //如果显示了鱼阵预告，隐藏掉
            if (m_GameUIManager.IsYuZhenNote)
            {
                m_GameUIManager.IsYuZhenNote = false;
                m_GameUIManager.Obj_YuZhenNote.SetActive(false);
            }
        }

        /// <summary>
        /// Endless pacing loop started in Start. Every 0.2 seconds, if the UI's FishStopTime is not
        /// positive, it spawns at most one queued normal fish and parses at most one special trace.
        /// While the pause is active nothing is taken, so queued data waits rather than being lost.
        /// </summary>
        IEnumerator IEParseFishData()
        {
            while (true)
            {
                try
                {
                    if (m_GameUIManager.FishStopTime <= 0)
                    {
                        if (FishByteDataList.Count > 0)
                        {
                            FishDataS FishDa = FishByteDataList[0];
                            // The entry is removed before spawning, so a trace that throws during
                            // creation is dropped instead of being retried every tick.
                            FishByteDataList.RemoveAt(0);
                            ReadAFishOn(FishDa);
                        }
                        if (SpecailFishByteDataList.Count > 0)
                        {
                            byte[] mainData = SpecailFishByteDataList[0];
                            SpecailFishByteDataList.RemoveAt(0);
                            ParseSpecialFishTrace(mainData);
                        }
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged and swallowed so that one bad trace does not end the
                    // coroutine. The yield sits outside the try because C# does not allow yield
                    // return inside a try block that has a catch.
                    Debug.LogError("生成一条鱼出错了！！！" + e.Message);
                }
                yield return new WaitForSeconds(0.2f);
            }
        }

        /// <summary>
        /// 读取一条鱼的数据到屏上
        /// </summary>
        /// <param name="FishDa">鱼的轨迹数据</param>
        private void ReadAFishOn(FishDataS FishDa)
        {
            // Spawns a queued fish after smoothing its path into spline samples. The 0 and the two
            // true flags are passed to CreateFish unchanged.
            m_GameUIManager.CreateFish(FishDa.tempMsg, SetFishMovePointList(FishDa.FishPoint), 0, true, true);
        }

        /// <summary>
        /// The payload is a CMD_S_FishSpecialTrace1 header followed by FishTracePoint records. Each
        /// point is converted from screen space and its speed is scaled by 0.01, so 150 becomes
        /// 1.5. The path is then smoothed and handed to CreateSpecialFish with a depth chosen by
        /// fish kind.
        /// </summary>
        private void ParseSpecialFishTrace(byte[] mainData)
        {
            byte[] byteRoot = new byte[SpecialTraceLength];
            byte[] remainSrc = new byte[mainData.Length - SpecialTraceLength];
            for (int i = 0; i < mainData.Length; i++)
            {
                if (i >= 0 && i < byteRoot.Length)
                {
                    byteRoot[i] = mainData[i];
                }
                else
                {
                    remainSrc[i - byteRoot.Length] = mainData[i];
                }
            }
            CMD_S_FishSpecialTrace1 msg = DataParse.BytesToStruct<CMD_S_FishSpecialTrace1>(byteRoot);
            List<FishTracePoint> pList = DataParse.ByteListToStructList<FishTracePoint>(remainSrc);
            List<FishPoint> FpList = new List<FishPoint>();
            for (int i = 0; i < pList.Count; i++)
            {
                FishPoint data = new FishPoint();
                data.MovePoint = ScreenPointToRealPoint(pList[i].nInitX, pList[i].nInitY);
                data.MoveSpeed = (float)(pList[i].nSpead * 0.01);
                FpList.Add(data);
            }
            FpList = SetFishMovePointList(FpList);
            m_GameUIManager.CreateSpecialFish(msg, FpList, m_GameUIManager.GetFishDepthByFishKind(msg.btFishKind));
        }
        /// <summary>
        /// A payload may hold several traces back to back, each a CMD_S_FishTrace header followed
        /// by nInitCount points. The method decodes the first trace, queues it unless its kind
        /// matches exceptFishKind, and calls itself on the rest. Example with header length H,
        /// point length P and nInitCount 3: bytes 0 to H-1 are the header, H to H+3P-1 are the
        /// points, and everything from H+3P is parsed again.
        /// </summary>
        private void ParseFishTrace(byte[] mainData, int exceptFishKind)
        {
            // Rejects payloads too short for a header plus two points. On this path, this trace
            // and any traces after it in the payload are discarded.
            if (mainData.Length < TraceLength + 2 * PointLength)
            {
                Debug.LogError(" ParseFishTrace  解析鱼的轨迹时收到的数据不对");
                return;
            }
            byte[] traceByte = new byte[TraceLength];
            for (int i = 0; i < traceByte.Length; i++)
            {
                traceByte[i] = mainData[i];
            }
            CMD_S_FishTrace traceData = DataParse.BytesToStruct<CMD_S_FishTrace>(traceByte);
            //解析轨迹点
            int pointLength = traceData.nInitCount * PointLength;
            int totalLength = TraceLength + pointLength;
            // Stops when the header claims more point bytes than the payload holds, which also
            // ends the recursion for the rest of the payload.
            if (totalLength > mainData.Length)
            {
                Debug.LogError(" ParseFishTrace  解析鱼的轨迹时收到的数据不对 totalLength > mainData.Length " + " totalLength:" + totalLength + "   mainData.Length:" + mainData.Length + "  TraceLength:" + TraceLength + "  PointLength:" + PointLength + "  nInitCount:" + traceData.nInitCount);
                return;
            }

            byte[] pointByte = new byte[pointLength];
            byte[] remainSrc = new byte[mainData.Length - totalLength];
            // Bytes inside the point range go to pointByte and the bytes after it go to remainSrc;
            // the header bytes were already copied.
            for (int i = TraceLength; i < mainData.Length; i++)
            {
                if (i >= TraceLength && i < totalLength)
                {
                    pointByte[i - TraceLength] = mainData[i];
                }
                else if (i >= totalLength && i < mainData.Length)
                {
                    remainSrc[i - totalLength] = mainData[i];
                }
            }
            if ((traceData.btFishKind != exceptFishKind) && (traceData.FishKindGroup1 != exceptFishKind))
            {
                List<FishTracePoint> pList = DataParse.ByteListToStructList<FishTracePoint>(pointByte);
                List<FishPoint> FpList = new List<FishPoint>();
                for (int i = 0; i < pList.Count; i++)
                {
                    FishPoint data = new FishPoint();
                    data.MovePoint = ScreenPointToRealPoint(pList[i].nInitX, pList[i].nInitY);
                    // Speed arrives multiplied by 100; 0.01 turns a value of 250 into 2.5.
                    data.MoveSpeed = (float)(pList[i].nSpead * 0.01);
                    FpList.Add(data);
                }
                FishDataS tempData = new FishDataS();
                tempData.tempMsg = traceData;
                tempData.FishPoint = FpList;
                // A trace already queued for the same fish ID is removed, so the newer trace takes
                // its place at the end of the queue.
                for (int i = 0; i < FishByteDataList.Count; i++)
                {
                    FishDataS fishDatas = FishByteDataList[i];
                    if (fishDatas.tempMsg.dwFishID == traceData.dwFishID)
                    {
                        FishByteDataList.Remove(FishByteDataList[i]);
                    }
                }
                FishByteDataList.Add(tempData);
            }

            // Recursion ends when a trace uses up exactly the remaining bytes.
            if (remainSrc.Length > 0)
            {
                ParseFishTrace(remainSrc, exceptFishKind);
            }
        }

        /// <summary>
        /// 根据路径坐标点生成样条线坐标
        /// </summary>
        public List<FishPoint> SetFishMovePointList(List<FishPoint> fishPointList)
        {
            // Paths with two or fewer points are returned unchanged. Longer paths are fitted by
            // Spline and sampled into arrays of 500, so at most 500 points come back. Key point
            // coordinates are truncated to int before fitting, and every sample takes its z from
            // the first key point.
            int count = fishPointList.Count;
            if (count > 2)
            {
                List<FishPoint> finalList = new List<FishPoint>();
                try
                {
                    POINT[] keyPoints = new POINT[count];
                    for (int i = 0; i < count; i++)
                    {
                        keyPoints[i].x = (int)fishPointList[i].MovePoint.x;
                        keyPoints[i].y = (int)fishPointList[i].MovePoint.y;
                    }
                    Spline spline = new Spline(keyPoints, count);
                    spline.Generate();

                    float[] locx = new float[500];
                    float[] locy = new float[500];
                    int numPts = 0;
                    spline.GetCurve(locx, locy, ref numPts);
                    // Speed and stop time start from the first key point. When a sample comes
                    // within 2 units of the next key point, that point's speed and stop time are
                    // used for the samples that follow.
                    float myStopTime = fishPointList[0].StopTime;
                    float myMoveSpeed = fishPointList[0].MoveSpeed;
                    int index = 1;
                    for (int i = 0; i < numPts; i++)
                    {
                        FishPoint myPoint = new FishPoint();
                        Vector3 tempV3 = new Vector3(locx[i], locy[i], fishPointList[0].MovePoint.z);
                        if (finalList.Count > 0)
                        {
                            // Skips a sample equal to the previous one: normalizing a zero vector
                            // gives zero, so duplicates never add a zero-length step.
                            if ((tempV3 - finalList[finalList.Count - 1].MovePoint).normalized.Equals(Vector3.zero))
                                continue;
                        }
                        myPoint.MovePoint = tempV3;
                        if (index <= count - 1)
                        {
                            if ((myPoint.MovePoint - fishPointList[index].MovePoint).magnitude < 2)
                            {
                                myStopTime = fishPointList[index].StopTime;
                                myMoveSpeed = fishPointList[index].MoveSpeed;
                                index++;
                            }
                        }
                        myPoint.MoveSpeed = myMoveSpeed;
                        myPoint.StopTime = myStopTime;
                        // A stop time is written only to the first sample after it is picked up
                        // and is then reset. A key point with stop time 3 gives one sample with 3
                        // and later samples with 0, so the fish pauses once instead of at every
                        // sample.
                        if (myStopTime > 0)
                            myStopTime = 0;
                        finalList.Add(myPoint);
                    }
                }
                catch
                {
                }
                // If the spline throws or gives no samples, the original points are returned, so
                // callers still get the unsmoothed path.
                if (finalList.Count > 0)
                    return finalList;
                else
                    return fishPointList;
            }
            else
                return fishPointList;
        }

        #region 从XML文件中加载调度数据
        /// <summary>
        /// Loads the trace XML named by the last scene change from the room's asset path and
        /// schedules every formation in it. The root must be config, with a version equal to
        /// FileVersion, or nothing is scheduled. Each Trace child is dispatched by typeid 1 to 5.
        /// Types 1 to 4 start delayed coroutines; type 5 waits between its rings inside this
        /// coroutine, so the loader runs at least as long as those waits.
        /// </summary>
        public IEnumerator LoadFishXml()
        {
            if (!FishTraceXmlFile.Contains(".xml"))
            {
                FishTraceXmlFile = FishTraceXmlFile + ".xml";
            }
            Debug.Log("    LoadFishXml pathFile:" + FishTraceXmlFile + "  fileVersion:" + FileVersion);
            SecurityParser sp = new SecurityParser();
            // Path is the asset bundle root, then the current room's uNameID, then a fixed config
            // folder, then the file name.
            string xmlPath = CommonManager.AssetBundlePath() + NetWServer.Instance.CurrentRoomInfo.uNameID + "/Common/Config/" + FishTraceXmlFile;
            Debug.Log("   xmlPath:" + xmlPath);
            sp.LoadXml(CommonManager.GetFileData(xmlPath));
            SecurityElement se = sp.ToXml();
            if (se.Tag.Equals("config"))
            {
                // A version attribute that is not a number makes int.Parse throw, and the loader
                // ends there.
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
                        // Spawn delay in seconds, read from the trace's setup element. It stays 0
                        // for any fish element read before that setup element.
                        int StartLoadTimes = 0;
                        if (typeid.Equals("1"))//大场景插队数据
                        {
                            // The TracePoint template must come before PMFishCfg, because the fish
                            // loop copies whatever template has been read so far. Here the points
                            // stay in screen space so that per-fish offsets can be added before
                            // conversion.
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
                                    int startInitX = 0, startInitY = 0;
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
                                        // FishPoint is a reference type, since its fields are
                                        // changed through the list, so each fish gets fresh
                                        // copies. Reusing the template objects would let every
                                        // fish edit the same points.
                                        for (int p = 0; p < startFishPointList.Count; p++)
                                        {
                                            FishPoint fishPoint = new FishPoint();
                                            fishPoint.MovePoint = startFishPointList[p].MovePoint;
                                            fishPoint.MoveSpeed = startFishPointList[p].MoveSpeed;
                                            fishPoint.StopTime = startFishPointList[p].StopTime;
                                            fishPointList.Add(fishPoint);
                                        }
                                        // The first fish uses the template as it is. Every later
                                        // fish is shifted by the difference between its InitX and
                                        // InitY and the first fish's values. Example: first fish
                                        // at (100,200), another at (130,180), so the second fish's
                                        // points all move by (+30,-20) before conversion.
                                        if (i == 0)
                                        {
                                            startInitX = int.Parse(fishItem.Attribute("InitX"));
                                            startInitY = int.Parse(fishItem.Attribute("InitY"));
                                            for (int k = 0; k < fishPointList.Count; k++)
                                            {
                                                fishPointList[k].MovePoint = ScreenPointToRealPoint(fishPointList[k].MovePoint.x, fishPointList[k].MovePoint.y);
                                            }
                                        }
                                        else
                                        {
                                            int initX = int.Parse(fishItem.Attribute("InitX"));
                                            int initY = int.Parse(fishItem.Attribute("InitY"));
                                            for (int k = 0; k < fishPointList.Count; k++)
                                            {
                                                fishPointList[k].MovePoint = ScreenPointToRealPoint(fishPointList[k].MovePoint.x + (initX - startInitX), fishPointList[k].MovePoint.y + (initY - startInitY));
                                            }
                                        }
                                        StartCoroutine(DianJuZhen(StartLoadTimes, fishTraceData, SetFishMovePointList(fishPointList)));

                                    }
                                }
                            }
                        }
                        else if (typeid.Equals("2"))//中场景插队数据
                        {
                            List<FishPoint> startFishPointList = new List<FishPoint>();
                            Vector3 direction = Vector3.zero;
                            int IsBuildOneByOne = 0;
                            foreach (SecurityElement tracePointItem in traceItem.Children)
                            {
                                if (tracePointItem.Tag.Equals("TracePoint"))
                                {
                                    startFishPointList = GetStartFishPointList(tracePointItem, int.Parse(tracePointItem.Attribute("StartPtPyDis")), true);
                                    IsBuildOneByOne = int.Parse(tracePointItem.Attribute("IsBuildOneByOne"));
                                    // The direction points from the second template point back
                                    // toward the first, so positive distances place fish behind
                                    // the path start along the entry line. At least two template
                                    // points are needed here.
                                    Vector3 t = startFishPointList[0].MovePoint - startFishPointList[1].MovePoint;
                                    direction = t.normalized;
                                    StartLoadTimes = int.Parse(tracePointItem.Attribute("StartLoadTimes"));
                                }
                                else if (tracePointItem.Tag.Equals("LMFishCfg"))
                                {
                                    float totalDistance = 0;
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
                                        // With IsBuildOneByOne set to 0, each fish starts further
                                        // back by the running sum of distances and all of them
                                        // spawn together. With 1, they share the template start
                                        // and are spread out in time instead.
                                        if (IsBuildOneByOne == 0)
                                        {
                                            startPoint = direction * totalDistance + startFishPointList[0].MovePoint;
                                        }
                                        List<FishPoint> fishPointList = new List<FishPoint>();
                                        for (int p = 0; p < startFishPointList.Count; p++)
                                        {
                                            FishPoint fishPoint = new FishPoint();
                                            fishPoint.MovePoint = startFishPointList[p].MovePoint;
                                            fishPoint.MoveSpeed = startFishPointList[p].MoveSpeed;
                                            fishPoint.StopTime = startFishPointList[p].StopTime;
                                            fishPointList.Add(fishPoint);
                                        }
                                        fishPointList[0].MovePoint = startPoint;
                                        // Delays grow by totalDistance / 100 seconds. Distances
                                        // 100 and 50 give StartLoadTimes + 1 and StartLoadTimes +
                                        // 1.5; a running total of 0 uses the plain delay.
                                        if (IsBuildOneByOne == 1 && totalDistance != 0)
                                        {
                                            StartCoroutine(DianJuZhen(StartLoadTimes + totalDistance / 100f, fishTraceData, SetFishMovePointList(fishPointList)));
                                        }
                                        else
                                        {
                                            StartCoroutine(DianJuZhen(StartLoadTimes, fishTraceData, SetFishMovePointList(fishPointList)));
                                        }
                                    }
                                }
                            }
                        }
                        else if (typeid.Equals("3"))//小场景插队数据
                        {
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
                                    // A direction of 0 maps to +1 and any other value to -1. The
                                    // sign sets both the spin axis of the ring and the way each
                                    // fish faces.
                                    int direction = int.Parse(circleItem.Attribute("direction")) == 0 ? 1 : -1;
                                    float roundSpeed = int.Parse(circleItem.Attribute("RoundSpeed"));
                                    int roundTimes = int.Parse(circleItem.Attribute("RoundTimes"));
                                    // Leave speed is scaled by 0.01, like point speeds; round
                                    // speed is used as read.
                                    float leaveSpeed = int.Parse(circleItem.Attribute("LeaveSpeed")) * 0.01f;
                                    Vector3 centerPoint = ScreenPointToRealPoint(centerX, centerY);
                                    //开始调度小场景
                                    List<Fish_40000110> circleFishList = new List<Fish_40000110>();
                                    // An empty GameObject at the circle centre acts as the pivot.
                                    // Each fish is parented to it when it spawns, so
                                    // RoundFishControl can rotate the whole ring.
                                    GameObject roundControlObj = new GameObject(i + "_Circle");
                                    roundControlObj.transform.parent = m_GameUIManager.Parent_FirstUI;
                                    roundControlObj.transform.localPosition = centerPoint;
                                    roundControlObj.transform.localScale = Vector3.one;
                                    roundControlObj.transform.localEulerAngles = Vector3.zero;
                                    if (circleItem.Children.Count > 0)
                                    {
                                        Vector3 beginDirect = Vector3.left;
                                        // Fish are spread evenly, starting from the left. Four
                                        // fish are 90 degrees apart: at left, then rotated by 90,
                                        // 180 and 270 degrees around the z axis.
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
                                            Vector3 newDirect = Quaternion.AngleAxis(angle * j, Vector3.forward) * beginDirect;
                                            Vector3 point1 = newDirect * radius + centerPoint;
                                            // Each fish gets a two-point path, one point on the
                                            // circle and one 10 units further out.
                                            // SetFishMovePointList leaves a two-point path
                                            // unchanged.
                                            Vector3 point2 = newDirect * (radius + 10) + centerPoint;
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
                                    // The control is set up at once with the shared list, which is
                                    // still empty. YuanXingYuZhen adds each fish to this same list
                                    // after its delay.
                                    RoundFishControl_40000110 roundControl = roundControlObj.AddComponent<RoundFishControl_40000110>();
                                    roundControl.MyFishList = circleFishList;
                                    roundControl.InitData(roundTimes, roundSpeed, leaveSpeed, m_GameUIManager.Parent_FirstUI.TransformDirection(Vector3.forward) * direction);
                                }
                            }
                        }
                        else if (typeid.Equals("4"))//单鱼轨迹
                        {
                            foreach (SecurityElement tracePointItem in traceItem.Children)
                            {
                                if (tracePointItem.Tag.Equals("TraceData"))
                                {
                                    StartLoadTimes = int.Parse(tracePointItem.Attribute("StartLoadTimes"));
                                }
                                else if (tracePointItem.Tag.Equals("PFish"))
                                {
                                    CMD_S_FishTrace fishTraceData = new CMD_S_FishTrace();
                                    fishTraceData.btFishKind = byte.Parse(tracePointItem.Attribute("kind"));
                                    fishTraceData.dwFishID = uint.Parse(tracePointItem.Attribute("id"));
                                    fishTraceData.FishKindGroup1 = byte.Parse(tracePointItem.Attribute("kindGroup1"));
                                    fishTraceData.FishKindGroup2 = byte.Parse(tracePointItem.Attribute("kindGroup2"));
                                    fishTraceData.FishKindGroup3 = byte.Parse(tracePointItem.Attribute("kindGroup3"));
                                    fishTraceData.FishKindGroup4 = byte.Parse(tracePointItem.Attribute("kindGroup4"));
                                    int startPyPyDis = int.Parse(tracePointItem.Attribute("StartPtPyDis"));

                                    // GetStartFishPointList needs at least two point children to
                                    // compute the pushed-back start, so a PFish with fewer
                                    // children is skipped.
                                    if (tracePointItem.Children.Count >= 2)
                                    {
                                        List<FishPoint> fishPointList = GetStartFishPointList(tracePointItem, startPyPyDis, true);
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
                                        StartCoroutine(DianJuZhen(StartLoadTimes, fishTraceData, SetFishMovePointList(fishPointList)));
                                    }
                                }
                            }
                        }
                        else if (typeid.Equals("5"))//圆形鱼阵
                        {
                            short centerX = 0, centerY = 0;
                            // Defaults used if a FocusCle element comes before any TraceData
                            // element.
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
                                        List<UInt32> FishID = new List<uint>();
                                        float angle = 360 / circleItem.Children.Count;
                                        CMD_S_FishSpecialTrace2 msg = new CMD_S_FishSpecialTrace2();
                                        msg.nFishCountEveryCircle = (short)circleItem.Children.Count;
                                        msg.dwRedFishID = 0;
                                        msg.nSpead = Spead;
                                        msg.nCenterPX = centerX;
                                        msg.nCenterPY = centerY;
                                        // Each message describes one circle. btFishKind is
                                        // overwritten for every child, so it ends up as the last
                                        // child's kind, while every child's ID is collected.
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
                                    // Waits EverySpaceTimes seconds after each FocusCle element,
                                    // so rings appear one after another; this also holds up any
                                    // Trace elements that come later.
                                    yield return new WaitForSeconds(EverySpaceTimes);
                                }
                            }
                        }
                    }
                }
            }
            // Short final wait; it only makes the coroutine last one step longer.
            yield return new WaitForSeconds(0.1f);
        }
        /// <summary>
        /// 单条鱼待点聚阵
        /// </summary>
        /// <param name="StartLoadTimes">开始生成鱼的时间</param>
        /// <param name="fishTraceData">鱼的数据</param>
        /// <param name="fishPointList">鱼的轨迹</param>
        /// <returns></returns>
        IEnumerator DianJuZhen(float StartLoadTimes, CMD_S_FishTrace fishTraceData, List<FishPoint> fishPointList)
        {
            // Waits the scheduled delay, then spawns the fish at the formation depth for its kind
            // and shows its child object. If CreateFish returns null, nothing else happens.
            yield return new WaitForSeconds(StartLoadTimes);
            GameObject fishGO = m_GameUIManager.CreateFish(fishTraceData, SetFishMovePointList(fishPointList), m_GameUIManager.GetYuZhenFishDepthByFishKind(fishTraceData.btFishKind), true, true);
            if (fishGO != null)
            {
                Fish_40000110 fish = fishGO.GetComponent<Fish_40000110>();
                fish.MyChildObj.SetActive(true);
            }
        }
        /// <summary>
        /// 圆形阵鱼的生成
        /// </summary>
        /// <param name="StartLoadTimes">开始生成鱼的时间</param>
        /// <param name="roundControlObj">圆形阵旋转控制器</param>
        /// <param name="circleFishList">小鱼的集合</param>
        /// <param name="direction">鱼阵的旋转方向</param>
        /// <param name="newDirect">新的方向</param>
        /// <param name="fishTraceData">鱼的数据</param>
        /// <param name="fishPointList">鱼的轨迹</param>
        /// <returns></returns>
        IEnumerator YuanXingYuZhen(int StartLoadTimes, GameObject roundControlObj, List<Fish_40000110> circleFishList, int direction, Vector3 newDirect, CMD_S_FishTrace fishTraceData, List<FishPoint> fishPointList)
        {
            // Waits the shared ring delay, then spawns the fish and parents it to the rotating
            // pivot so it turns with the ring.
            yield return new WaitForSeconds(StartLoadTimes);
            GameObject go = m_GameUIManager.CreateFish(fishTraceData, SetFishMovePointList(fishPointList), m_GameUIManager.GetYuZhenFishDepthByFishKind(fishTraceData.btFishKind), false, true);
            if (go != null)
            {
                go.transform.parent = roundControlObj.transform;
                Fish_40000110 fish = go.GetComponent<Fish_40000110>();
                fish.MyChildObj.SetActive(true);
                // The facing is the radial direction rotated by 90 degrees times the spin sign, so
                // the fish points along the circle. Example: radial left with sign +1 rotates to
                // down.
                Vector3 forwordDirect = Quaternion.AngleAxis(direction * 90, Vector3.forward) * newDirect;
                float fishAngle = fish.GetFishRotateAngle(forwordDirect, m_GameUIManager.Parent_FirstUI);
                fish.transform.localEulerAngles = new Vector3(fishAngle, 90f, 0);
                circleFishList.Add(fish);
            }
        }

        #endregion

        /// <summary>
        /// Handles the full scene message. It first waits for the background of the current sea
        /// scene to download, then sets the game state from btStatus; Enum.Parse of the numeric
        /// text gives that value even when it is not a named member. Only after this does it allow
        /// shooting and hide the loading screen.
        /// </summary>
        IEnumerator LoadGameScene(byte[] mainData)
        {
            CMD_S_GameScene msg = DataParse.BytesToStruct<CMD_S_GameScene>(mainData);
            yield return StartCoroutine(m_GameUIManager.DownLoadBackgroundIMG(msg.btCureSeaSceneKind));//加载背景图
            CurrentGameState = (GameState)(int)Enum.Parse(typeof(GameState), msg.btStatus.ToString());
            HasReceiveSenceData = true;
            // Joining during a formation shows the notice and clears every queued and live fish.
            if (CurrentGameState == GameState.GameState_FishZhen)//如果切换到鱼阵中，显示鱼阵
            {
                m_GameUIManager.IsYuZhenNote = true;
                m_GameUIManager.Obj_YuZhenNote.SetActive(true);
                DestroyAllFish();
            }
            //设置场景为可发炮状态
            GameUIManager_40000110.Instance.IsCanShoop = true;
            GameBase_HideGameLoadingScene();
            Debug.Log("@@@@@ 获取场景信息  btCureSeaSceneKind:" + msg.btCureSeaSceneKind + "  btStatus:" + msg.btStatus);
        }

        /// <summary>
        /// Clears both pending queues as well as live fish, so no queued trace comes back after the
        /// wipe. FishList is cleared separately because Destroy does not remove its entries.
        /// </summary>
        public void DestroyAllFish()
        {
            //清除不用的鱼
            FishByteDataList.Clear();
            SpecailFishByteDataList.Clear();
            for (int i = 0; i < m_GameUIManager.FishList.Count; i++)
            {
                Destroy(m_GameUIManager.FishList[i].gameObject);
            }
            m_GameUIManager.FishList.Clear();
        }

        /// <summary>
        /// Builds a path from the point children of an XML element. The first point is pushed back
        /// along the line from the second point to the first by startPtPyDis. Example: first
        /// (100,0), second (200,0) and distance 50 give a start of (50,0). Fewer than two children
        /// returns an empty list.
        /// </summary>
        List<FishPoint> GetStartFishPointList(SecurityElement tracePointItem, int startPtPyDis, bool needScreenPointToRealPoint)
        {

            List<FishPoint> startFishPointList = new List<FishPoint>();
            if (tracePointItem.Children.Count < 2)
            {
                return startFishPointList;
            }
            SecurityElement onePoint = tracePointItem.Children[0] as SecurityElement;
            SecurityElement otherPoint = tracePointItem.Children[1] as SecurityElement;
            Vector3 pointone = new Vector3(int.Parse(onePoint.Attribute("x")), int.Parse(onePoint.Attribute("y")), 0);
            Vector3 pointtwo = new Vector3(int.Parse(otherPoint.Attribute("x")), int.Parse(otherPoint.Attribute("y")), 0);
            Vector3 startPoint = (pointone - pointtwo).normalized * startPtPyDis + pointone;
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
                if (needScreenPointToRealPoint)
                {
                    fishPoint.MovePoint = ScreenPointToRealPoint(fishPoint.MovePoint.x, fishPoint.MovePoint.y);
                }
                // Each point's speed is v times 0.01 and its stop time is read as whole seconds;
                // both apply to the pushed-back first point as well.
                fishPoint.MoveSpeed = (float)(int.Parse(pointItem.Attribute("v")) * 0.01);
                fishPoint.StopTime = int.Parse(pointItem.Attribute("stopTime"));
                startFishPointList.Add(fishPoint);
            }
            return startFishPointList;
        }

        /// <summary>
        /// 屏幕坐标转换为真实的游戏坐标
        /// </summary>
        public Vector3 ScreenPointToRealPoint(float xPoint, float yPoint)
        {
            // Default conversion: z is 500 and seat mirroring applies.
            return ScreenPointToRealPoint(xPoint, yPoint, 500, true);
        }

        /// <summary>
        /// 游戏坐标转换为屏幕坐标
        /// </summary>
        public void RealPointToScreenPoint(ref float xPoint, ref float yPoint)
        {
            // Inverse of the four-argument ScreenPointToRealPoint. It adds back the half size,
            // undoes the mirror for desk stations above 2, and scales back to 1440 by 900.
            xPoint = xPoint + ResolutionWidth / 2;
            yPoint = yPoint + ResolutionHeigth / 2;
            if (MyUserInfo.iDeskStation > 2)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }
            xPoint = xPoint * (1440f / ResolutionWidth);
            yPoint = yPoint * (900f / ResolutionHeigth);
        }

        /// <summary>
        /// Maps a 1440 by 900 screen point into the centred design space. It scales to
        /// ResolutionWidth by ResolutionHeigth, mirrors both axes for desk stations above 2 when
        /// isIgnore is true, and shifts so that the middle is the origin. At the defaults,
        /// (720,450) scales to (568,320) and ends at (0,0); (0,0) at station 3 mirrors to
        /// (1136,640) and ends at (568,320).
        /// </summary>
        public Vector3 ScreenPointToRealPoint(float xPoint, float yPoint, float zPoint, bool isIgnore)
        {
            xPoint *= ResolutionWidth / 1440f;
            yPoint *= ResolutionHeigth / 900f;
            if (isIgnore && MyUserInfo.iDeskStation > 2)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }
            return new Vector3(xPoint - ResolutionWidth / 2, yPoint - ResolutionHeigth / 2, zPoint);
        }

        public Vector3 ScreenPointToRealPoint2(float xPoint, float yPoint, float zPoint)
        {
            // Scales from the device's real Screen size instead of 1440 by 900 and never mirrors.
            xPoint = (ResolutionWidth / Screen.width) * xPoint;
            yPoint = (ResolutionHeigth / Screen.height) * yPoint;
            return new Vector3(xPoint - ResolutionWidth / 2f, yPoint - ResolutionHeigth / 2f, zPoint);
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        public void ShowUserInfo()
        {
            // Writes only into seat group 0 and shows the money in that group's left-bullet label.
            m_GameUIManager.PlayerGroups[0].UserInfo.iMoney = MyUserInfo.iMoney;
            m_GameUIManager.PlayerGroups[0].UserInfo.iBank = MyUserInfo.iBank;
            m_GameUIManager.PlayerGroups[0].UILbl_LeftBullet.text = m_GameUIManager.PlayerGroups[0].UserInfo.iMoney.ToString();
        }

        public override void Action_NO_MONEY_NOTI_GAME()
        {
            // Quitting happens only through the message box callback, after the player has seen
            // the notice.
            ShowBoxMsg("你身上的游戏币不足！", () =>
            {
                GameBase_QuitGame();
            });
        }
        public override void Action_NoMoneyTickRoom()
        {
            // Being removed for lack of money quits at once, with no message box.
            GameBase_QuitGame();
        }

        public override void Action_UserLeft(SUserBaseInfo userInfo)
        {
            // Hides the seat and frees its UserInfos slot. The slot index comes from the same
            // desk-station mapping used when a user sits.
            int direction = GetFishPlayerDirection(userInfo.iDeskStation);
            m_GameUIManager.PlayerGroups[direction].gameObject.SetActive(false);
            UserInfos[direction] = null;
        }
        public override void Action_LeftGame()
        {
            // Leaving the game goes through the base quit path, not Application.Quit.
            GameBase_QuitGame();
        }

        public override void Action_ResetBGVolume()
        {
            // The null check keeps this from failing when no UI manager instance is found.
            if (GameUIManager_40000110.Instance != null)
            {
                GameUIManager_40000110.Instance.Audio_GameBG.volume = GameSet.BGMusicVolume;
            }
        }

        /// <summary>
        /// Chat messages are accepted but have no effect.
        /// </summary>
        public void Action_NormalChat(MSG_GR_RS_NormalTalk talkMsg)
        {
            //聊天
        }

        /// <summary>
        /// 玩家坐下的回调
        /// </summary>
        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            // Stores the seat. For the local user it also requests scene info, binds
            // MyPlayerGroup, sends a ready message unless the room rule auto-sits, and clears all
            // fish so the scene starts empty before new data arrives. Every user's seat is then
            // shown.
            int direction = GetFishPlayerDirection(userInfo.iDeskStation);
            Debug.Log("玩家坐下！！！！ szNickName:" + userInfo.szNickName + "  uiUserID:" + userInfo.uiUserID + "  direction:" + direction + "  userInfo.iDeskStation:" + userInfo.iDeskStation);
            UserInfos[direction] = userInfo;
            bool IsMyInfo = false;
            if (userInfo.uiUserID == MyUserInfo.uiUserID)
            {
                Debug.Log("玩家坐下！！！！ 2222222222");
                IsMyInfo = true;
                // The scene request goes out before the seat is bound, so the reply can arrive
                // while the rest of this method still runs on the same frame.
                SendGameData((int)FishMessageResponseType.ASS_GET_SCENE_INFO, (int)FishMessageResponseType.ASS_GET_GAME_INFO);
                m_GameUIManager.MyPlayerGroup = m_GameUIManager.PlayerGroups[direction];
                int RoomRule = NetWServer.Instance.CurrentRoomInfo.dwRoomRule;
                if (!CommonManager.IsAutoSit(RoomRule))
                {
                    SendGameData((int)FishMessageResponseType.ASS_CONFIG_USER_READY, (int)GameDefine.MDM_GM_GAME_NOTIFY);
                }
                DestroyAllFish();
            }
            m_GameUIManager.PlayerGroups[direction].gameObject.SetActive(true);
            m_GameUIManager.PlayerGroups[direction].ShowUserInfo(userInfo, IsMyInfo);
        }

        public override void Action_UserCut(int deskStation)
        {
            Debug.Log("玩家断线了！！");
            // A disconnect on any seat quits directly. IsQuitGame stays false, so
            // OnApplicationQuit may cancel this quit and show settlement once loading has
            // finished.
            Application.Quit();
        }

        #region 系统定义变量
        private GameUIManager_40000110 m_GameUIManager
        {
            // Read again on every access and never cached, so it follows whichever UI manager
            // instance is current.
            get { return GameUIManager_40000110.Instance; }
        }

        public static GameManager_40000110 Instance
        {
            get
            {
                // Looks the component up in the scene only while the field is null; later reads
                // return the stored reference.
                if (myInstance == null)
                {
                    myInstance = FindObjectOfType(typeof(GameManager_40000110)) as GameManager_40000110;
                }
                return myInstance;
            }
        }
        #endregion

    }

}
