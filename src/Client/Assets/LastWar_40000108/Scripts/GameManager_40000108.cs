/*
 * Receives server game messages keyed by dwAssistantID, decodes each byte payload into structs
 * through DataParse, and drives the GameUIManager_40000108 singleton to seat players, fire shots,
 * show hits, lock targets and display settlement. Normal and special fish traces are queued as
 * they arrive, and a coroutine started in Awake drains them at a fixed pace while fish are not
 * stopped. Formation fish come from an XML trace file whose name and version are set by the
 * scene-change message and read by LoadFishXml. Paths with more than two points are smoothed by a
 * spline in SetFishMovePointList. Coordinates are converted between a 1440x900 server space and a
 * centred ResolutionWidth x ResolutionHeigth space, mirrored for desk stations above 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Mono.Xml;
using System.Security;

namespace Game_40000108
{
    /// <summary>
    /// One instance is kept in myInstance: Awake sets it, and Instance finds it lazily. The
    /// GameBase overrides below react to seat, money, experience and queue events, while HandleData
    /// handles the game's own messages.
    /// </summary>
    public class GameManager_40000108 : GameBase
    {
        /// <summary>
        /// Reads GameUIManager_40000108.Instance on every access and never caches it, so every
        /// handler here depends on that UI manager being present at the moment it runs.
        /// </summary>
        private GameUIManager_40000108 m_GameUIManager
        {
            get
            {
                return GameUIManager_40000108.Instance;
            }
        }

        /// <summary>
        /// Set from the server status in LoadGameScene and set to GameState_Jiesuan on a scene
        /// change. ResetGameState moves it to GameState_FishQun only when it has already left
        /// GameState_Init.
        /// </summary>
        [NonSerialized]
        public Game_Fish.GameState CurrentGameState = Game_Fish.GameState.GameState_Init;

        /// <summary>
        /// Filled by the config message. The shoot and robot-shoot cases index its cannon lists
        /// with the level index taken from the message, so those cases rely on config having been
        /// received first.
        /// </summary>
        [NonSerialized]
        public CMD_S_CONFIG_INFO ConfigData;

        [NonSerialized]
        public byte MyGunLevel = 0;

        [NonSerialized]
        public ushort BulletIDControl = 1;

        /// <summary>
        /// Byte sizes of the wire structs, measured once in Awake. ParseFishTrace and
        /// ParseSpecialFishTrace use them to split a payload into a header and its trailing point
        /// records.
        /// </summary>
        private int TraceLength;
        private int PointLength;
        private int SpecialTraceLength;
        
        [HideInInspector]
        public bool IsLoadingFinish = false;
        [HideInInspector]
        public bool IsGameBegin = false;
        private bool IsQuitGame = false;
        /// <summary>
        /// Set to true only by the config case of HandleData. Nothing in this class sets it back to
        /// false.
        /// </summary>
        [HideInInspector]
        public bool HasReceiveConfigData = false;
        /// <summary>
        /// Set to true inside LoadGameScene only after the background image download has finished,
        /// so it stays false for as long as that download is in progress.
        /// </summary>
        [HideInInspector]
        public bool HasReceiveSenceData = false;

        /// <summary>
        /// HandleData never assigns PaoDian_Config or PaoDian_UserData. HandlePaoDian reads
        /// PaoDian_UserData.iCurAwardMoney, together with PaoDianLeftTime, only to write them to
        /// the log.
        /// </summary>
        public MSG_PaoDian_Config PaoDian_Config;
        public MSG_PaoDian_UserData PaoDian_UserData;
        [HideInInspector]
        public float PaoDianLeftTime;


        /// <summary>
        /// FIFO queue of parsed normal-fish traces. ParseFishTrace appends to it, first removing
        /// queued entries with the same fish ID. IEParseFishData takes one entry from the front per
        /// tick. A scene change or DestroyAllFish clears it.
        /// </summary>
        public List<FishDataS> FishByteDataList = new List<FishDataS>();
        //特殊鱼动画
        public List<byte[]> SpecailFishByteDataList = new List<byte[]>();
        //记录鱼轨迹的xml文件名字
        private string FishTraceXmlFile = "Temp.xml";
        /// <summary>
        /// Set from the scene-change message. LoadFishXml spawns formations only when the XML
        /// root's version attribute equals this value.
        /// </summary>
        private int FileVersion = 1;

        /// <summary>
        /// Set by the config case: money strictly below iClientLessMoneyTip makes it false. Money
        /// equal to the tip threshold counts as enough.
        /// </summary>
        [HideInInspector]
        public bool IsEnoughMoneyOnStart = true;    //开始游戏时是否钱足够

        /// <summary>
        /// Backing field for Instance. Awake assigns it, so once Awake has run, later lookups skip
        /// FindObjectOfType.
        /// </summary>
        private static GameManager_40000108 myInstance;

        /// <summary>
        /// Size of the centred UI coordinate space. ScreenPointToRealPoint scales 1440x900 server
        /// coordinates into it, so server point (720,450) maps to (0,0).
        /// </summary>
        public float ResolutionWidth = 1136;
        public float ResolutionHeigth = 640;

        /// <summary>
        /// The struct lengths must be measured before any payload is split, and Awake does this
        /// before any trace can be parsed. The drain coroutine started here loops forever, for as
        /// long as this component is alive.
        /// </summary>
        private void Awake()
        {
            myInstance = this;
            TraceLength = DataParse.GetStructLength<CMD_S_FishTrace>();
            PointLength = DataParse.GetStructLength<FishTracePoint>();
            SpecialTraceLength = DataParse.GetStructLength<CMD_S_FishSpecialTrace1>();
            StartCoroutine(IEParseFishData());
        }

        /// <summary>
        /// Only assistant ID 1 does anything, and it only writes the current PaoDian values to the
        /// log. ID 2 and every other ID are ignored.
        /// </summary>
        public void HandlePaoDian(NetMessageHead headStruct, byte[] mainData)
        {
            switch (headStruct.dwAssistantID)
            {
                case 1:
                    Debug.Log("@@@@@@@@  PaoDianLeftTime:" + PaoDianLeftTime + " dwHandleCode:" + headStruct.dwHandleCode + "  iCurAwardMoney:" + PaoDian_UserData.iCurAwardMoney);
                    break;
                case 2:
                    break;
            }
        }

        /// <summary>
        /// Dispatches on dwAssistantID and decodes mainData per case. The money, energy and lock
        /// cases check that the seat direction falls within 0..5 before using it. The shoot and
        /// robot-shoot cases index PlayerGroups directly with the mapped direction.
        /// </summary>
        public override void HandleData(NetMessageHead headStruct, byte[] mainData)
        {
            switch (headStruct.dwAssistantID)
            {
                // Handled in a coroutine because LoadGameScene must wait for the background image
                // download before it applies the game state.
                case 2:
                    StartCoroutine(LoadGameScene(mainData));
                    break;
                case 536870918://SUB_S_CONFIG_INFO
                    Debug.LogError("房间配置信息 ");
                    ConfigData = DataParse.BytesToStruct<CMD_S_CONFIG_INFO>(mainData);
                    HasReceiveConfigData = true;
                    //判断钱是否足够

                    if (MyUserInfo.iMoney < ConfigData.iClientLessMoneyTip)
                    {
                        IsEnoughMoneyOnStart = false;
                    }
                    else
                    {
                        IsEnoughMoneyOnStart = true;
                    }

                    // For each active player group, shows the first cannon level value and picks a
                    // gun model from nCannonShowNumList[0]. A value of 2 enables Obj_Gun_Two, and
                    // any other value enables Obj_Gun_Three.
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
                    // Sends message 33554441 with value 1 back to the server only after every
                    // visible player group has been updated from the new config.
                    SendGameData(33554441, 1);
                    Debug.Log("@@@@@ 获取游戏配置信息 time:" + Time.realtimeSinceStartup + "  dateTime:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " nCannonLevelValSize:" + ConfigData.nCannonLevelValSize + " nBulletCountInSereen:" + ConfigData.nBulletCountInSereen + " iClientLessMoneyTip:" + ConfigData.iClientLessMoneyTip + " iClientExitTimes:" + ConfigData.iClientExitTimes);
                    break;
                // On a scene change, the state becomes GameState_Jiesuan and both spawn queues are
                // cleared, so traces from the old scene are never spawned. Fish that are not
                // IsCanSeen have their component disabled, not destroyed, and every active
                // player's fish lock is released.
                case 536870919:
                    Debug.Log("@@@ 切换场景");
                    CMD_S_ChangeScene changeSenceMsg = DataParse.BytesToStruct<CMD_S_ChangeScene>(mainData);
                    CurrentGameState = Game_Fish.GameState.GameState_Jiesuan;
                    // The trace file name arrives as a fixed byte array. It is decoded with the
                    // platform default encoding, then Trim('\0') strips the NUL padding and Trim()
                    // strips whitespace.
                    string fileName = System.Text.Encoding.Default.GetString(changeSenceMsg.szTraceFile).Trim('\0').Trim();

                    FileVersion = changeSenceMsg.szFileVersion;

                    FishByteDataList.Clear();
                    SpecailFishByteDataList.Clear();

                    for (int i = 0; i < m_GameUIManager.FishList.Count; i++)
                    {
                        if (!m_GameUIManager.FishList[i].IsCanSeen)
                        {
                            m_GameUIManager.FishList[i].enabled = false;
                        }
                    }

                    for (byte i = 0; i < m_GameUIManager.PlayerGroups.Length; i++)
                    {
                        if (m_GameUIManager.PlayerGroups[i].gameObject.activeInHierarchy && m_GameUIManager.PlayerGroups[i].FollowTargetFish != null)
                        {
                            m_GameUIManager.PlayerGroups[i].SetLockFish(null);
                        }
                    }

                    StartCoroutine(m_GameUIManager.ChangeSence(changeSenceMsg.CureSeaSceneKind));
                    Debug.Log("  fileName:" + fileName + "  fileVersion:" + FileVersion + "  indexLength" + fileName.IndexOf('.')
                        + " CureSeaSceneKind:" + changeSenceMsg.CureSeaSceneKind);
                    // A name that fails IsPlainFileName, such as "a/b.xml", is only logged.
                    // FishTraceXmlFile keeps its previous value, so LoadFishXml reads the earlier
                    // file.
                    if (IsPlainFileName(fileName))
                    {
                        FishTraceXmlFile = fileName;
                    }
                    else
                    {
                        Debug.LogError("  invalid trace file name:" + fileName);
                    }
                    break;
                // Updates the money of the seat in the message when its group is visible.
                // Whichever seat it was, CommonBase._MyUserInfo.iMoney is then refreshed from
                // MyPlayerGroup, the local player's group.
                case 536870917:
                    CMD_S_MONEY_NOTIFY moneyInfo = DataParse.BytesToStruct<CMD_S_MONEY_NOTIFY>(mainData);

                    int direction = GetFishPlayerDirection(moneyInfo.wChairID);
                    if (direction >= 0 && direction <= 5)
                    {
                        if (m_GameUIManager.PlayerGroups[direction].gameObject.activeInHierarchy)
                        {
                            m_GameUIManager.PlayerGroups[direction].UserInfo.iMoney = moneyInfo.iMoney;
                            m_GameUIManager.PlayerGroups[direction].UpDateUserInfo();
                        }
                        else
                        {
                            Debug.LogError("玩家信息没有显示出来");
                        }
                        CommonBase._MyUserInfo.iMoney = GameUIManager_40000108.Instance.MyPlayerGroup.UserInfo.iMoney;
                    }
                    else
                    {
                        Debug.Log("错误！！！   direction:" + direction);
                    }
                    break;
                // Each normal-fish message first resets the state to the fish-group phase. Then
                // every concatenated trace is parsed, skipping any trace whose btFishKind or
                // FishKindGroup1 is 50.
                case 536870920://加载游动之路的鱼
                    ResetGameState();
                    ParseFishTrace(mainData, 50);
                    break;
                // The raw payload is only queued here. IEParseFishData later passes it to
                // ParseSpecialFishTrace, at most one per 0.2 s tick.
                case 536870922://创建特殊的鱼 鱼王 与 boss
                    ResetGameState();
                    SpecailFishByteDataList.Add(mainData);
                    break;
                // Decodes the circle formation message and hands it to the UI manager's coroutine
                // together with the constant 65.
                case 536870923://创建第二种特殊鱼 鱼阵之  皮筏艇圆阵
                    CMD_S_FishSpecialTrace2 spceailMsg = DataParse.BytesToStruct<CMD_S_FishSpecialTrace2>(mainData);

                    StartCoroutine(m_GameUIManager.CreateCircleFish(spceailMsg, 65));
                    break;
                // The message's angle is divided by 10 before ShotGun, so 900 becomes 90.0. The
                // gun model (2 or other) and cannon value both come from ConfigData at the
                // message's level index.
                case 536870913://射击返回
                    CMD_S_UserShoot shootMsg = DataParse.BytesToStruct<CMD_S_UserShoot>(mainData);
                    int direction2 = GetFishPlayerDirection(shootMsg.wChairID);
                    m_GameUIManager.PlayerGroups[direction2].ShotGun(ConfigData.nCannonShowNumList[shootMsg.byCannonLevelIndex] == 2, shootMsg.dwBulletID, ConfigData.nCannonLevelValList[shootMsg.byCannonLevelIndex], shootMsg.fAngle / 10.0f, false, 0);
                    break;
                // A hit payload is a CMD_S_HitFish header, optionally followed by HitSubFishItem
                // records. The header is copied out on its own so that BytesToStruct sees exactly
                // one struct.
                case 536870914:
                    int hitFishMsgLength = DataParse.GetStructLength<CMD_S_HitFish>();
                    byte[] hitFishMsgBuffer = new byte[hitFishMsgLength];
                    Array.Copy(mainData, hitFishMsgBuffer, hitFishMsgLength);
                    CMD_S_HitFish msg = DataParse.BytesToStruct<CMD_S_HitFish>(hitFishMsgBuffer);

                    List<HitSubFishItem> subFishList = new List<HitSubFishItem>();

                    // The trailing records are parsed only when nFloatFishCount is above zero.
                    // Otherwise HandleHitFish receives an empty list.
                    if (msg.nFloatFishCount > 0)
                    {
                        byte[] subFishBuffer = new byte[mainData.Length - hitFishMsgLength];

                        Array.Copy(mainData, hitFishMsgLength, subFishBuffer, 0, mainData.Length - hitFishMsgLength);
                        subFishList = DataParse.ByteListToStructList<HitSubFishItem>(subFishBuffer);
                    }
                    m_GameUIManager.HandleHitFish(msg, subFishList);
                    break;
                // Applies btFlag to the seat's power display, and only for directions 0..5.
                case 536870924:
                    CMD_S_CannonEnergyAndZhongli EnergyAndZhongliMsg = DataParse.BytesToStruct<CMD_S_CannonEnergyAndZhongli>(mainData);
                    int directionEnergy = GetFishPlayerDirection(EnergyAndZhongliMsg.wChairID);
                    if (directionEnergy >= 0 && directionEnergy <= 5)
                    {
                        m_GameUIManager.PlayerGroups[directionEnergy].SetPower(EnergyAndZhongliMsg.btFlag);
                    }
                    break;
                // Settlement: a CMD_S_CptrFishInfo header is followed by CMD_S_CptrFishItem
                // records. A payload no longer than the header is logged and ends HandleData with
                // return, so no settlement is shown.
                case 536870915:
                    Debug.Log("@@@@ 获取捕获鱼个数等分数信息 Time:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    int fishInfoLength = DataParse.GetStructLength<CMD_S_CptrFishInfo>();

                    if (mainData.Length <= fishInfoLength)
                    {
                        Debug.LogError(" mainData.Length <= fishInfoLength");
                        return;
                    }

                    byte[] fishInfoBuffer = new byte[fishInfoLength];
                    byte[] fishItemBuffer = new byte[mainData.Length - fishInfoLength];

                    Array.Copy(mainData, fishInfoBuffer, fishInfoLength);
                    Array.Copy(mainData, fishInfoLength, fishItemBuffer, 0, fishItemBuffer.Length);

                    CMD_S_CptrFishInfo fishInfoMsg = DataParse.BytesToStruct<CMD_S_CptrFishInfo>(fishInfoBuffer);
                    List<CMD_S_CptrFishItem> fishItemList = DataParse.ByteListToStructList<CMD_S_CptrFishItem>(fishItemBuffer);

                    // Fish counts are indexed by kind minus one, so kind 1 lands in slot 0 and
                    // kind 31 in slot 30. A kind repeated in the list keeps its last count.
                    uint[] arr = new uint[31];

                    for (int i = 0; i < fishItemList.Count; i++)
                    {
                        CMD_S_CptrFishItem item = fishItemList[i];
                        arr[item.btFishKind - 1] = item.wFishCount;
                    }
                    m_GameUIManager.UI_Settlement.ShowInfo(fishInfoMsg.iWinMoney, m_GameUIManager.MyPlayerGroup.UserInfo.iMoney, arr);
                    break;
                // When btLock is 1, the first fish in FishList with the message's dwFishID becomes
                // the seat's target. If no fish matches, the existing lock is left as it was. Any
                // other btLock value clears the lock.
                case 536870921:
                    CMD_S_LockFish lockMsg = DataParse.BytesToStruct<CMD_S_LockFish>(mainData);

                    int direction3 = GetFishPlayerDirection(lockMsg.wChairID);
                    if (direction3 >= 0 && direction3 <= 5)
                    {
                        if (lockMsg.btLock == 1)
                        {
                            for (int i = 0; i < m_GameUIManager.FishList.Count; i++)
                            {
                                if (lockMsg.dwFishID == m_GameUIManager.FishList[i].FishData.dwFishID)
                                {
                                    m_GameUIManager.PlayerGroups[direction3].SetLockFish(m_GameUIManager.FishList[i]);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            m_GameUIManager.PlayerGroups[direction3].SetLockFish(null);
                        }
                    }
                    break;
                // A robot shot is fired from the robot's own seat. HelJiQiRen_ID on that group is
                // set to btProcUserChairID, and ShotGun gets true plus the robot chair.
                case 536870931:
                    CMD_S_RobotShoot data = DataParse.BytesToStruct<CMD_S_RobotShoot>(mainData);
                    int RobotDir = GetFishPlayerDirection(data.btRobotChairID);
                    m_GameUIManager.PlayerGroups[RobotDir].HelJiQiRen_ID = data.btProcUserChairID;
                    m_GameUIManager.PlayerGroups[RobotDir].ShotGun(ConfigData.nCannonShowNumList[data.btCannonLevelIndex] == 2, data.dwBulletID, ConfigData.nCannonLevelValList[data.btCannonLevelIndex], data.fAngle / 10.0f, true, data.btRobotChairID);

                    break;
                // Partial-bomb kills are turned into a hit message by
                // SUB_S_SEND_PARTBOMB_KILLED_LT.
                case 536870925:
                    SUB_S_SEND_PARTBOMB_KILLED_LT(mainData);
                    break;
            }
        }

        /// <summary>
        /// Accepts a name only if it is neither "." nor "..", holds no '/' or '\\', and holds none
        /// of Path.GetInvalidFileNameChars. LoadFishXml appends it directly to the config folder
        /// path, so it must be a single file name. For example "trace2.xml" passes and "../x.xml"
        /// fails.
        /// </summary>
        private static bool IsPlainFileName(string fileName)
        {
            if (fileName == "." || fileName == "..")
            {
                return false;
            }
            return fileName.IndexOfAny(new char[] { '/', '\\' }) < 0
                && fileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Waits for the scene background download to finish, then applies the status, marks the
        /// scene data as received and hides the loading scene. In the formation state
        /// (GameState_FishZhen), it also shows the formation note and destroys every existing fish.
        /// </summary>
        IEnumerator LoadGameScene(byte[] mainData)
        {
            CMD_S_GameScene msg = DataParse.BytesToStruct<CMD_S_GameScene>(mainData);

            yield return StartCoroutine(m_GameUIManager.DownLoadBackgroundIMG(msg.btCureSeaSceneKind));

            // The byte status is turned into its decimal string and parsed as an enum. Enum.Parse
            // on a numeric string returns the member with that value, so status 3 gives the member
            // whose value is 3.
            CurrentGameState = (Game_Fish.GameState)Enum.Parse(typeof(Game_Fish.GameState), msg.btStatus.ToString());

            HasReceiveSenceData = true;

            if (CurrentGameState == Game_Fish.GameState.GameState_FishZhen)
            {
                m_GameUIManager.IsYuZhenNote = true;
                m_GameUIManager.Obj_YuZhenNote.SetActive(true);
                DestroyAllFish();
            }

            GameBase_HideGameLoadingScene();
            Debug.Log("@@@@@ 获取场景信息  btCureSeaSceneKind:" + msg.btCureSeaSceneKind + "  btStatus:" + msg.btStatus);
        }

        /// <summary>
        /// The payload is a CMD_S_PartBombKilledList header followed by 4-byte fish IDs. The bytes
        /// are split at structLength, and the header fields are copied into a CMD_S_HitFish, so the
        /// bomb goes through the same HandleHitFish path as a normal hit.
        /// </summary>
        private void SUB_S_SEND_PARTBOMB_KILLED_LT(byte[] mainData)
        {
            Debug.Log("局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹-局部炸弹");
            int structLength = DataParse.GetStructLength<CMD_S_PartBombKilledList>();
            byte[] fishInfoBuffer = new byte[structLength];
            byte[] fishItemBuffer = new byte[mainData.Length - structLength];

            for (int i = 0; i < mainData.Length; i++)
            {
                if (i < structLength)
                {
                    fishInfoBuffer[i] = mainData[i];
                }
                else
                {
                    fishItemBuffer[i - structLength] = mainData[i];
                }
            }
            CMD_S_PartBombKilledList recvMsg = DataParse.BytesToStruct<CMD_S_PartBombKilledList>(fishInfoBuffer);
            uint[] arr = new uint[recvMsg.nListCount];
            CMD_S_HitFish hitFishMsg = new CMD_S_HitFish();
            // 99 is the fish kind given to this synthetic hit, so HandleHitFish receives 99
            // instead of a kind from the message.
            hitFishMsg.btFishKind = 99;
            hitFishMsg.byCannonLevelIndex = recvMsg.byCannonLevelIndex;
            hitFishMsg.dwBulletID = recvMsg.dwBulletID;
            hitFishMsg.dwFishID = recvMsg.dwBombFishID;
            hitFishMsg.wChairID = recvMsg.btChairID;
            hitFishMsg.iFishScore = recvMsg.iFishScore;
            hitFishMsg.nCaptureNetX = recvMsg.nCaptureNetX;
            hitFishMsg.nCaptureNetY = recvMsg.nCaptureNetY;
            hitFishMsg.nFloatFishCount = recvMsg.nListCount;
            hitFishMsg.FishKindGroup1 = recvMsg.btFishKind;

            List<HitSubFishItem> subList = new List<HitSubFishItem>();

            // Reads the tail as consecutive UInt32 IDs in machine byte order. A 12-byte tail gives
            // 3 IDs, and a 10-byte tail gives 2, because leftover bytes are ignored by the integer
            // division.
            for (int i = 0; i < fishItemBuffer.Length / 4; i++)
            {
                HitSubFishItem item = new HitSubFishItem();
                item.dwFishID = BitConverter.ToUInt32(fishItemBuffer, i * 4);
                subList.Add(item);
            }

            m_GameUIManager.HandleHitFish(hitFishMsg, subList);
        }

        /// <summary>
        /// Only the first active group whose user ID matches gets the update coroutine. If no group
        /// matches, nothing happens.
        /// </summary>
        public override void Action_UpateExpLevel(MSG_GR_UpdateLevel updateExpLevelInfo)
        {
            for (int i = 0; i < m_GameUIManager.PlayerGroups.Length; i++)
            {
                if (m_GameUIManager.PlayerGroups[i].gameObject.activeInHierarchy && m_GameUIManager.PlayerGroups[i].UserInfo != null && m_GameUIManager.PlayerGroups[i].UserInfo.uiUserID == updateExpLevelInfo.iUserID)
                {
                    StartCoroutine(m_GameUIManager.PlayerGroups[i].UpdateExpLevel(updateExpLevelInfo));
                    break;
                }
            }
        }

        /// <summary>
        /// Runs before every normal or special trace message. The state is left at GameState_Init
        /// if the scene data has not set it yet. Otherwise it becomes GameState_FishQun, and the
        /// formation note is hidden if it was shown.
        /// </summary>
        private void ResetGameState()
        {
            if (CurrentGameState != Game_Fish.GameState.GameState_Init)
            {
                CurrentGameState = Game_Fish.GameState.GameState_FishQun;
            }

            if (m_GameUIManager.IsYuZhenNote)
            {
                m_GameUIManager.IsYuZhenNote = false;
                m_GameUIManager.Obj_YuZhenNote.SetActive(false);
            }
        }

        /// <summary>
        /// Every 0.2 s, while the UI's FishStopTime is not positive, spawns at most one normal fish
        /// and one special fish from the queue fronts. Ten queued normal fish therefore take about
        /// 2 s to appear, and while fish are stopped the queues only grow.
        /// </summary>
        IEnumerator IEParseFishData()
        {
            while (true)
            {
                if (m_GameUIManager.FishStopTime <= 0)
                {
                    if (FishByteDataList.Count > 0)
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
                yield return new WaitForSeconds(0.2f);
            }
        }

        /// <summary>
        /// A queued normal-fish trace: the wire header paired with its points, which are already
        /// converted to UI space but not yet passed through the spline.
        /// </summary>
        public struct FishDataS
        {
            public CMD_S_FishTrace tempMsg;
            public List<Game_Fish.FishPoint> FishPoint;
        }

        /// <summary>
        /// The spline is applied here at spawn time, so queued entries hold only the raw control
        /// points until IEParseFishData reaches them.
        /// </summary>
        void ReadAFishOn(FishDataS FishDa)
        {
            m_GameUIManager.CreateFish(FishDa.tempMsg, SetFishMovePointList(FishDa.FishPoint), m_GameUIManager.GetFishDepthByFishKind(FishDa.tempMsg.btFishKind), true, true);
        }
        /// <summary>
        /// 鱼王与boss
        /// </summary>
        void ParseSpecialFishTrace(byte[] mainData)
        {
            // Special-fish payloads are a CMD_S_FishSpecialTrace1 header followed by
            // FishTracePoint records. Unlike normal fish, they are converted and splined right
            // away and created with CreateSpecialFish.
            byte[] fishInfoBuffer = new byte[SpecialTraceLength];
            byte[] fishItemBuffer = new byte[mainData.Length - SpecialTraceLength];

            for (int i = 0; i < mainData.Length; i++)
            {
                if (i >= 0 && i < fishInfoBuffer.Length)
                {
                    fishInfoBuffer[i] = mainData[i];
                }
                else
                {
                    fishItemBuffer[i - fishInfoBuffer.Length] = mainData[i];
                }
            }
            CMD_S_FishSpecialTrace1 traceInfo = DataParse.BytesToStruct<CMD_S_FishSpecialTrace1>(fishInfoBuffer);

            List<FishTracePoint> pointList = DataParse.ByteListToStructList<FishTracePoint>(fishItemBuffer);

            List<Game_Fish.FishPoint> fishPointList = new List<Game_Fish.FishPoint>();
            for (int i = 0; i < pointList.Count; i++)
            {
                Game_Fish.FishPoint fishPoint = new Game_Fish.FishPoint();
                fishPoint.MovePoint = ScreenPointToRealPoint(pointList[i].nInitX, pointList[i].nInitY);
                // Wire speeds are hundredths, so nSpead 150 becomes 1.5.
                fishPoint.MoveSpeed = (float)(pointList[i].nSpead * 0.01);
                fishPointList.Add(fishPoint);
            }

            fishPointList = SetFishMovePointList(fishPointList);

            m_GameUIManager.CreateSpecialFish(traceInfo, fishPointList, m_GameUIManager.GetFishDepthByFishKind(traceInfo.btFishKind));
        }

        /// <summary>
        /// A payload can hold several traces back to back, each a CMD_S_FishTrace header plus
        /// nInitCount points. The remainder after one trace is parsed recursively. Any trace,
        /// including the remainder, must hold at least a header and two points, or it is logged and
        /// the rest is dropped.
        /// </summary>
        void ParseFishTrace(byte[] mainData, int exceptFishKind)
        {
            if (mainData.Length < (TraceLength + 2 * PointLength))
            {
                Debug.LogError(" ParseFishTrace  解析鱼的轨迹时收到的数据不对");
            }
            else
            {
                byte[] fishTraceBuffer = new byte[TraceLength];
                for (int i = 0; i < fishTraceBuffer.Length; i++)
                {
                    fishTraceBuffer[i] = mainData[i];
                }

                CMD_S_FishTrace fishTraceMsg = DataParse.BytesToStruct<CMD_S_FishTrace>(fishTraceBuffer);

                // Size of this trace. For example, if TraceLength were 20 and PointLength 8,
                // nInitCount 3 gives 44 bytes, and a 100-byte buffer leaves 56 bytes for the next
                // trace.
                int remainLength = fishTraceMsg.nInitCount * PointLength;
                int totalLength = TraceLength + remainLength;
                if (totalLength > mainData.Length)
                {
                    Debug.LogError(" ParseFishTrace  解析鱼的轨迹时收到的数据不对 totalLength > mainData.Length");
                }
                else
                {
                    byte[] fishPointBuffer = new byte[remainLength];

                    byte[] nextBytesBuffer = new byte[mainData.Length - totalLength];

                    for (int i = TraceLength; i < mainData.Length; i++)
                    {
                        if (i < totalLength)
                        {
                            fishPointBuffer[i - TraceLength] = mainData[i];
                        }
                        else if (i >= totalLength && i < mainData.Length)
                        {
                            nextBytesBuffer[i - totalLength] = mainData[i];
                        }
                    }

                    // A trace of the excluded kind is still consumed so that the remainder is
                    // split at the right offset. Only its queuing is skipped.
                    if (fishTraceMsg.btFishKind != exceptFishKind && fishTraceMsg.FishKindGroup1 != exceptFishKind)
                    {
                        List<FishTracePoint> pointList = DataParse.ByteListToStructList<FishTracePoint>(fishPointBuffer);

                        List<Game_Fish.FishPoint> fishPointList = new List<Game_Fish.FishPoint>();
                        for (int i = 0; i < pointList.Count; i++)
                        {
                            Game_Fish.FishPoint fishPoint = new Game_Fish.FishPoint();
                            fishPoint.MovePoint = ScreenPointToRealPoint(pointList[i].nInitX, pointList[i].nInitY);

                            fishPoint.MoveSpeed = (float)(pointList[i].nSpead * 0.01);

                            fishPointList.Add(fishPoint);
                        }

                        FishDataS FishDa = new FishDataS();
                        FishDa.tempMsg = fishTraceMsg;
                        FishDa.FishPoint = fishPointList;
                        //由于有客服端补鱼出现重复的鱼，要把上一条不设置的那条鱼删掉
                        for (int i = 0; i < FishByteDataList.Count; i++)
                        {
                            FishDataS temp = FishByteDataList[i];
                            // Queued entries with the same fish ID are removed before the new one
                            // is appended, so the newer trace is the one spawned, at the back of
                            // the queue.
                            if (temp.tempMsg.dwFishID == fishTraceMsg.dwFishID)
                            {
                                FishByteDataList.Remove(FishByteDataList[i]);
                            }
                        }

                        FishByteDataList.Add(FishDa);
                    }

                    // Recursion continues only while bytes remain, so its depth equals the number
                    // of traces in the message.
                    if (nextBytesBuffer.Length > 0)
                    {
                        ParseFishTrace(nextBytesBuffer, exceptFishKind);
                    }
                }
            }
        }

        /// <summary>
        /// Lists of two or fewer points are returned unchanged. Longer lists are fitted with a
        /// Spline through the integer-truncated x,y points, and the curve is read back into
        /// 500-slot arrays, with z copied from the first point. Each sampled point inherits speed
        /// and stop time from the last control point reached. Any exception is swallowed, and if no
        /// samples were produced the input list is returned.
        /// </summary>
        public List<Game_Fish.FishPoint> SetFishMovePointList(List<Game_Fish.FishPoint> fishPointList)
        {
            int pointLength = fishPointList.Count;
            if (pointLength > 2)
            {
                List<Game_Fish.FishPoint> allFishPointList = new List<Game_Fish.FishPoint>();
                try
                {
                    POINT[] pArray = new POINT[pointLength];
                    for (int i = 0; i < pointLength; i++)
                    {
                        // Casting to int truncates toward zero, so 10.7 becomes 10 and -10.7
                        // becomes -10 before fitting.
                        pArray[i].x = (int)fishPointList[i].MovePoint.x;
                        pArray[i].y = (int)fishPointList[i].MovePoint.y;
                    }

                    Spline s = new Spline(pArray, pointLength);

                    s.Generate();

                    float[] xPointArray = new float[500];
                    float[] yPointArray = new float[500];

                    int arrayLength = 0;
                    s.GetCurve(xPointArray, yPointArray, ref arrayLength);

                    // Samples start with the first control point's stop time and speed. checkIndex
                    // is the next control point still to be reached.
                    float stopTime = fishPointList[0].StopTime;
                    float fishSpeed = fishPointList[0].MoveSpeed;
                    int checkIndex = 1;
                    for (int i = 0; i < arrayLength; i++)
                    {
                        Game_Fish.FishPoint fishPoint = new Game_Fish.FishPoint();
                        Vector3 a = new Vector3(xPointArray[i], yPointArray[i], fishPointList[0].MovePoint.z);

                        if (allFishPointList.Count > 0)
                        {
                            Vector3 b = (a - allFishPointList[allFishPointList.Count - 1].MovePoint).normalized;
                            // Unity's normalized returns zero for very short vectors, so a sample
                            // that coincides with the previous kept sample is dropped.
                            if (b.Equals(Vector3.zero))
                            {
                                continue;
                            }
                        }
                        fishPoint.MovePoint = a;

                        if (checkIndex <= pointLength - 1)
                        {
                            // A sample within 2 units of the next control point switches to that
                            // point's speed and stop time. The index advances by at most one per
                            // sample.
                            if ((fishPoint.MovePoint - fishPointList[checkIndex].MovePoint).magnitude < 2)
                            {
                                stopTime = fishPointList[checkIndex].StopTime;
                                fishSpeed = fishPointList[checkIndex].MoveSpeed;
                                checkIndex++;
                            }
                        }

                        fishPoint.MoveSpeed = fishSpeed;
                        fishPoint.StopTime = stopTime;

                        // The stop time stays only on the sample where it was picked up, and later
                        // samples get 0 until another control point is reached.
                        if (stopTime > 0)
                        {
                            stopTime = 0;
                        }
                        allFishPointList.Add(fishPoint);
                    }

                }
                catch
                {
                }
                if (allFishPointList.Count > 0)
                {
                    return allFishPointList;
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

        /// <summary>
        /// Reads the XML trace file from the room's config folder under the asset bundle path and
        /// parses it with Mono's SecurityParser. Work starts only if the root tag is "config" and
        /// its version equals FileVersion. Each Trace child is handled by its typeid 1 to 5, and
        /// most fish are spawned by delayed coroutines. A missing or non-numeric attribute makes
        /// int.Parse throw, which ends this coroutine.
        /// </summary>
        public IEnumerator LoadFishXml()
        {
            SecurityParser sp = new SecurityParser();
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
                }
                else
                {
                    foreach (SecurityElement traceItem in se.Children)
                    {
                        if (traceItem.Tag.Equals("Trace"))
                        {
                            string typeid = traceItem.Attribute("typeid");
                            int StartLoadTimes = 0;
                            // typeid 1: a TracePoint child gives the template path and the delay,
                            // and must come before PMFishCfg. Every PMFishCfg fish copies the
                            // template and is shifted by its InitX/InitY offset from the first
                            // fish. For example, first (100,200) and second (130,180) moves each
                            // point of the second by (+30,-20).
                            if (typeid.Equals("1"))
                            {
                                List<Game_Fish.FishPoint> startFishPointList = new List<Game_Fish.FishPoint>();

                                foreach (SecurityElement tracePointItem in traceItem.Children)
                                {
                                    if (tracePointItem.Tag.Equals("TracePoint"))
                                    {
                                        // The template is kept in server coordinates (false), so
                                        // the per-fish offsets can be added before conversion.
                                        startFishPointList = GetStartFishPointList(tracePointItem, int.Parse(tracePointItem.Attribute("StartPtPyDis")), false);
                                        StartLoadTimes = int.Parse(tracePointItem.Attribute("StartLoadTimes"));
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
                                            fishTraceData.FishKindGroup3 = byte.Parse(fishItem.Attribute("kindGroup3"));
                                            fishTraceData.FishKindGroup4 = byte.Parse(fishItem.Attribute("kindGroup4"));

                                            List<Game_Fish.FishPoint> fishPointList = new List<Game_Fish.FishPoint>();

                                            // New FishPoint objects are made for each fish because
                                            // MovePoint is then rewritten in place, and sharing
                                            // the template objects would shift every fish.
                                            for (int j = 0; j < startFishPointList.Count; j++)
                                            {
                                                Game_Fish.FishPoint fishPoint = new Game_Fish.FishPoint();
                                                fishPoint.MovePoint = startFishPointList[j].MovePoint;
                                                fishPoint.MoveSpeed = startFishPointList[j].MoveSpeed;
                                                fishPoint.StopTime = startFishPointList[j].StopTime;
                                                fishPointList.Add(fishPoint);
                                            }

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
                                            StartCoroutine(DianJuZhen(StartLoadTimes, fishTraceData, SetFishMovePointList(fishPointList)));
                                        }
                                    }
                                }
                            }
                            else if (typeid.Equals("2"))
                            {
                                // typeid 2: a line of fish on the template path. Distance
                                // attributes add up, so distances 50, 50 and 100 give totals 50,
                                // 100 and 200. With IsBuildOneByOne 0, each fish's start point is
                                // pushed back along the path direction by its total, and all fish
                                // spawn at the same time.
                                List<Game_Fish.FishPoint> startFishPointList = new List<Game_Fish.FishPoint>();
                                Vector3 direction = Vector3.zero;
                                int IsBuildOneByOne = 0;
                                foreach (SecurityElement tracePointItem in traceItem.Children)
                                {
                                    if (tracePointItem.Tag.Equals("TracePoint"))
                                    {
                                        startFishPointList = GetStartFishPointList(tracePointItem, int.Parse(tracePointItem.Attribute("StartPtPyDis")), false);
                                        IsBuildOneByOne = int.Parse(tracePointItem.Attribute("IsBuildOneByOne"));
                                        // The direction points from the second template point back
                                        // through the first, and it requires at least two template
                                        // points.
                                        direction = (startFishPointList[0].MovePoint - startFishPointList[1].MovePoint).normalized;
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

                                            if (IsBuildOneByOne == 0)
                                            {
                                                startPoint = direction * totalDistance + startFishPointList[0].MovePoint;
                                            }

                                            List<Game_Fish.FishPoint> fishPointList = new List<Game_Fish.FishPoint>();

                                            for (int j = 0; j < startFishPointList.Count; j++)
                                            {
                                                Game_Fish.FishPoint fishPoint = new Game_Fish.FishPoint();
                                                fishPoint.MovePoint = ScreenPointToRealPoint(startFishPointList[j].MovePoint.x, startFishPointList[j].MovePoint.y);
                                                fishPoint.MoveSpeed = startFishPointList[j].MoveSpeed;
                                                fishPoint.StopTime = startFishPointList[j].StopTime;
                                                fishPointList.Add(fishPoint);
                                            }
                                            // startPoint is still in server coordinates here,
                                            // because the template was read without conversion, so
                                            // it is converted as it replaces the first point.
                                            fishPointList[0].MovePoint = ScreenPointToRealPoint(startPoint.x, startPoint.y);

                                            // With IsBuildOneByOne 1, the start point stays shared
                                            // and each fish is delayed by total/100 seconds
                                            // instead. Totals 50, 100 and 200 add 0.5 s, 1 s and 2
                                            // s.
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
                            else if (typeid.Equals("3"))
                            {
                                // typeid 3: for each Circle, a control object is placed at the
                                // converted centre under Parent_FirstUI. N fish are spread 360/N
                                // degrees apart starting from Vector3.left, so N=4 gives 0, 90,
                                // 180 and 270. Each fish gets a two-point path from the radius to
                                // the radius plus 10, outward.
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
                                        // A direction attribute of 0 maps to +1, and any other
                                        // value maps to -1. The sign sets each fish's facing in
                                        // YuanXingYuZhen and the axis passed to InitData.
                                        int direction = int.Parse(circleItem.Attribute("direction")) == 0 ? 1 : -1;
                                        float roundSpeed = (int.Parse(circleItem.Attribute("RoundSpeed")));
                                        int roundTimes = int.Parse(circleItem.Attribute("RoundTimes"));
                                        // RoundSpeed is used as read, while LeaveSpeed is in
                                        // hundredths, so 250 becomes 2.5.
                                        float leaveSpeed = int.Parse(circleItem.Attribute("LeaveSpeed")) * 0.01f;
                                        Vector3 centerPoint = ScreenPointToRealPoint(centerX, centerY);

                                        List<Fish_40000108> circleFishList = new List<Fish_40000108>();

                                        GameObject roundControlObj = new GameObject(i + "_Circle");
                                        roundControlObj.transform.parent = m_GameUIManager.Parent_FirstUI;
                                        roundControlObj.transform.localPosition = centerPoint;
                                        roundControlObj.transform.localScale = Vector3.one;
                                        roundControlObj.transform.localEulerAngles = Vector3.zero;
                                        if (circleItem.Children.Count > 0)
                                        {
                                            Vector3 beginDirect = Vector3.left;

                                            float angle = 360.0f / circleItem.Children.Count;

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
                                                Vector3 point2 = newDirect * (radius + 10) + centerPoint;

                                                List<Game_Fish.FishPoint> fishPointList = new List<Game_Fish.FishPoint>();
                                                Game_Fish.FishPoint fishPoint1 = new Game_Fish.FishPoint();
                                                fishPoint1.MovePoint = point1;
                                                Game_Fish.FishPoint fishPoint2 = new Game_Fish.FishPoint();
                                                fishPoint2.MovePoint = point2;

                                                fishPointList.Add(fishPoint1);
                                                fishPointList.Add(fishPoint2);

                                                StartCoroutine(YuanXingYuZhen(StartLoadTimes, roundControlObj, circleFishList, direction, newDirect, fishTraceData, fishPointList));
                                            }
                                        }
                                        // The component is added right away and shares
                                        // circleFishList by reference. The YuanXingYuZhen
                                        // coroutines append their fish to that list only after
                                        // their delay.
                                        RoundFishControl_40000108 roundControl = roundControlObj.AddComponent<RoundFishControl_40000108>();
                                        roundControl.MyFishList = circleFishList;

                                        // The axis is Parent_FirstUI's local forward expressed in
                                        // world space, negated when direction is -1.
                                        roundControl.InitData(roundTimes, roundSpeed, leaveSpeed, m_GameUIManager.Parent_FirstUI.TransformDirection(Vector3.forward) * direction);
                                    }
                                }
                            }
                            else if (typeid.Equals("4"))
                            {
                                // typeid 4: each PFish is one fish with its own path. A TraceData
                                // child, if it comes first, sets the shared delay.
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

                                        // Only a PFish with at least two point children is
                                        // spawned. Its list starts from GetStartFishPointList with
                                        // conversion on, then a converted point is appended for
                                        // each child from index 2 on, with v in hundredths.
                                        if (tracePointItem.Children.Count >= 2)
                                        {
                                            List<Game_Fish.FishPoint> fishPointList = GetStartFishPointList(tracePointItem, startPyPyDis, true);

                                            for (int i = 2; i < tracePointItem.Children.Count; i++)
                                            {
                                                Game_Fish.FishPoint fishPoint = new Game_Fish.FishPoint();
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
                            else if (typeid.Equals("5"))
                            {
                                // typeid 5: concentric focus circles. These defaults apply if no
                                // TraceData child comes before a FocusCle.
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
                                            // Integer division happens before conversion to float,
                                            // so 7 fish give 51, not about 51.43.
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

                                            // Every child's fish ID is collected in order.
                                            // btFishKind is overwritten on each pass, so the last
                                            // child's kind is the one sent.
                                            for (int j = 0; j < circleItem.Children.Count; j++)
                                            {
                                                SecurityElement fishItem = circleItem.Children[j] as SecurityElement;
                                                msg.btFishKind = byte.Parse(fishItem.Attribute("kind"));
                                                FishID.Add(uint.Parse(fishItem.Attribute("id")));
                                            }
                                            StartCoroutine(m_GameUIManager.CreaterCircleFish_YuZhen(msg, 65, FishID));
                                        }
                                        // Waits EverySpaceTimes seconds after every FocusCle,
                                        // including one with no children. This is the only wait
                                        // inside the loop, so circles appear one after another.
                                        yield return new WaitForSeconds(EverySpaceTimes);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // All non-typeid-5 formations have only scheduled their coroutines by this point. This
            // final wait just ends the coroutine.
            yield return new WaitForSeconds(0.1f);
        }

        /// <summary>
        /// Waits the delay, then creates the fish with the formation depth for its kind and shows
        /// its MyChildObj. The point list is passed through SetFishMovePointList again here, even
        /// when the caller already did. If CreateFish returns null, nothing more is done.
        /// </summary>
        IEnumerator DianJuZhen(float StartLoadTimes, CMD_S_FishTrace fishTraceData, List<Game_Fish.FishPoint> fishPointList)
        {
            yield return new WaitForSeconds(StartLoadTimes);
            GameObject fishGO = m_GameUIManager.CreateFish(fishTraceData, SetFishMovePointList(fishPointList), m_GameUIManager.GetYuZhenFishDepthByFishKind(fishTraceData.btFishKind), true, true);
            if (fishGO != null)
            {
                Fish_40000108 fish = fishGO.GetComponent<Fish_40000108>();
                fish.MyChildObj.SetActive(true);
            }
        }

        /// <summary>
        /// Creates a circle-formation fish after the delay, parents it to the circle's control
        /// object, turns it to face the tangent of the circle, and adds it to the shared list used
        /// by RoundFishControl_40000108.
        /// </summary>
        IEnumerator YuanXingYuZhen(int StartLoadTimes, GameObject roundControlObj, List<Fish_40000108> circleFishList, int direction, Vector3 newDirect, CMD_S_FishTrace fishTraceData, List<Game_Fish.FishPoint> fishPointList)
        {
            yield return new WaitForSeconds(StartLoadTimes);
            GameObject go = m_GameUIManager.CreateFish(fishTraceData, SetFishMovePointList(fishPointList), m_GameUIManager.GetYuZhenFishDepthByFishKind(fishTraceData.btFishKind), false, true);
            if (go != null)
            {
                go.transform.parent = roundControlObj.transform;
                Fish_40000108 fish = go.GetComponent<Fish_40000108>();
                fish.MyChildObj.SetActive(true);
                // Turns the outward direction by 90 degrees about forward, with the sign set by
                // direction. With direction 1, Vector3.left becomes (0,-1,0).
                Vector3 forwordDirect = Quaternion.AngleAxis(direction * 90, Vector3.forward) * newDirect;
                float fishAngle = fish.GetFishRotateAngle(forwordDirect, m_GameUIManager.Parent_FirstUI);

                fish.transform.localEulerAngles = new Vector3(fishAngle, 90, 0);
                circleFishList.Add(fish);
            }
        }

        /// <summary>
        /// Both queues are cleared first, so IEParseFishData cannot spawn stale traces after the
        /// destroy. Unity's Destroy takes effect at the end of the frame, and FishList is emptied
        /// right away.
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

        /// <summary>
        /// Builds one FishPoint per child element. Fewer than two children returns an empty list.
        /// The first point is moved back from the second point through the first by startPtPyDis:
        /// p1 (100,100), p2 (200,100) and distance 50 give (50,100).
        /// </summary>
        List<Game_Fish.FishPoint> GetStartFishPointList(SecurityElement tracePointItem, int startPtPyDis, bool needScreenPointToRealPoint)
        {
            List<Game_Fish.FishPoint> startFishPointList = new List<Game_Fish.FishPoint>();
            if (tracePointItem.Children.Count < 2)
            {
                return startFishPointList;
            }
            SecurityElement startPointItem = tracePointItem.Children[0] as SecurityElement;
            SecurityElement secondPointItem = tracePointItem.Children[1] as SecurityElement;
            Vector3 p1 = new Vector3(int.Parse(startPointItem.Attribute("x")), int.Parse(startPointItem.Attribute("y")), 0);
            Vector3 p2 = new Vector3(int.Parse(secondPointItem.Attribute("x")), int.Parse(secondPointItem.Attribute("y")), 0);

            Vector3 moveStartPoint = (p1 - p2).normalized * startPtPyDis + p1;

            for (int i = 0; i < tracePointItem.Children.Count; i++)
            {
                Game_Fish.FishPoint fishPoint = new Game_Fish.FishPoint();
                SecurityElement pointItem = tracePointItem.Children[i] as SecurityElement;
                if (i == 0)
                {
                    fishPoint.MovePoint = moveStartPoint;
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

                // Each point's speed is v in hundredths and its stop time is the stopTime
                // attribute. For the first child, these are read even though its position was
                // replaced.
                fishPoint.MoveSpeed = (float)(int.Parse(pointItem.Attribute("v")) * 0.01);
                fishPoint.StopTime = int.Parse(pointItem.Attribute("stopTime"));
                startFishPointList.Add(fishPoint);
            }
            return startFishPointList;
        }

        /// <summary>
        /// Shorthand for the full overload with z = 500 and seat mirroring enabled.
        /// </summary>
        public Vector3 ScreenPointToRealPoint(float xPoint, float yPoint)
        {
            return ScreenPointToRealPoint(xPoint, yPoint, 500, true);
        }

        /// <summary>
        /// Inverse of the full ScreenPointToRealPoint with mirroring: shift to the corner origin,
        /// mirror for desk station above 2, then scale to 1440x900. (0,0) becomes (568,320) and
        /// then (720,450).
        /// </summary>
        public void RealPointToScreenPoint(ref float xPoint, ref float yPoint)
        {

            xPoint = xPoint + (ResolutionWidth / 2);
            yPoint = yPoint + (ResolutionHeigth / 2);

            if (MyUserInfo.iDeskStation > 2)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }
            xPoint = xPoint * (1440 / ResolutionWidth);
            yPoint = yPoint * (900 / ResolutionHeigth);
        }

        /// <summary>
        /// Scales server coordinates to UI size, mirrors both axes for desk stations above 2 when
        /// isIgnore is true, then centres. With station 0, (1440,0) becomes (1136,0) and then
        /// (568,-320). With station 3, it becomes (-568,320).
        /// </summary>
        public Vector3 ScreenPointToRealPoint(float xPoint, float yPoint, float zPoint, bool isIgnore)
        {
            xPoint = xPoint / 1440 * ResolutionWidth;
            yPoint = yPoint / 900 * ResolutionHeigth;

            if (isIgnore && MyUserInfo.iDeskStation > 2)
            {
                xPoint = ResolutionWidth - xPoint;
                yPoint = ResolutionHeigth - yPoint;
            }

            return new Vector3(xPoint - (ResolutionWidth / 2), yPoint - (ResolutionHeigth / 2), zPoint);
        }



        /// <summary>
        /// Maps device pixels from Screen.width/height into the centred UI space, with no seat
        /// mirroring. A pixel at the screen centre maps to (0,0).
        /// </summary>
        public Vector3 ScreenPointToRealPoint2(float xPoint, float yPoint, float zPoint)
        {
            xPoint = (ResolutionWidth / Screen.width) * xPoint;
            yPoint = (ResolutionHeigth / Screen.height) * yPoint;
            return new Vector3(xPoint - (ResolutionWidth / 2), yPoint - (ResolutionHeigth / 2), zPoint);
        }

        /// <summary>
        /// Stores the user in UserInfos at the mapped direction and shows that group. For the local
        /// player, it also sends message 150, sends 180 unless the room rule is auto-sit, makes
        /// this group MyPlayerGroup, and destroys every existing fish.
        /// </summary>
        public override void Action_UserSit(SUserBaseInfo userInfo)
        {
            int direction = GetFishPlayerDirection(userInfo.iDeskStation);
            Debug.Log("玩家坐下！！！！ szNickName:" + userInfo.szNickName + "  uiUserID:" + userInfo.uiUserID + "  direction:" + direction + "  userInfo.iDeskStation:" + userInfo.iDeskStation);
            UserInfos[direction] = userInfo;
            bool isMySelf = false;
            if (userInfo.uiUserID == MyUserInfo.uiUserID)
            {
                Debug.Log("玩家坐下！！！！ 2222222222");
                isMySelf = true;
                SendGameData(150, 1);
                m_GameUIManager.MyPlayerGroup = m_GameUIManager.PlayerGroups[direction];
                if (!CommonManager.IsAutoSit(NetWServer.Instance.CurrentRoomInfo.dwRoomRule))
                {
                    SendGameData(180, 1);
                }
                DestroyAllFish();
            }
            m_GameUIManager.PlayerGroups[direction].gameObject.SetActive(true);
            m_GameUIManager.PlayerGroups[direction].ShowUserInfo(userInfo, isMySelf);
        }

        /// <summary>
        /// Only logs the disconnect. The seat's group and UserInfos entry stay as they are.
        /// </summary>
        public override void Action_UserCut(int deskStation)
        {
            UnityEngine.Debug.Log("玩家断线了！！");
        }

        public override void Action_RefleshUserInfo(SUserBaseInfo msg)
        {
        }

        /// <summary>
        /// Returns the cached instance, or searches the scene with FindObjectOfType if Awake has
        /// not run yet or the cached object is gone.
        /// </summary>
        public static GameManager_40000108 Instance
        {
            get
            {
                if (myInstance == null)
                {
                    myInstance = FindObjectOfType(typeof(GameManager_40000108)) as GameManager_40000108;
                }
                return myInstance;
            }
        }

        /// <summary>
        /// Applies the background music volume setting, and only when the UI manager exists.
        /// </summary>
        public override void Action_ResetBGVolume()
        {
            if (GameUIManager_40000108.Instance != null)
            {
                GameUIManager_40000108.Instance.Audio_GameBG.volume = GameSet.BGMusicVolume;
            }
        }

        /// <summary>
        /// Copies money and bank from MyUserInfo into group index 0 and shows the money in its
        /// UILbl_LeftBullet label.
        /// </summary>
        public override void Action_ShowUserInfo()
        {
            m_GameUIManager.PlayerGroups[0].UserInfo.iMoney = MyUserInfo.iMoney;
            m_GameUIManager.PlayerGroups[0].UserInfo.iBank = MyUserInfo.iBank;
            m_GameUIManager.PlayerGroups[0].UILbl_LeftBullet.text = m_GameUIManager.PlayerGroups[0].UserInfo.iMoney.ToString();
        }

        /// <summary>
        /// Quits only after the player closes the message box, through its callback.
        /// </summary>
        public override void Action_NO_MONEY_NOTI_GAME()
        {
            ShowBoxMsg("你身上的游戏币不足！", () =>
            {
                GameBase_QuitGame();
            });
        }

        /// <summary>
        /// Quits at once, with no message.
        /// </summary>
        public override void Action_NoMoneyTickRoom()
        {
            GameBase_QuitGame();
        }
        /// <summary>
        /// Hides the leaving player's group and clears its UserInfos slot, using the same direction
        /// mapping as Action_UserSit.
        /// </summary>
        public override void Action_UserLeft(SUserBaseInfo userInfo)
        {
            int direction = GetFishPlayerDirection(userInfo.iDeskStation);
            m_GameUIManager.PlayerGroups[direction].gameObject.SetActive(false);
            UserInfos[direction] = null;
        }

        /// <summary>
        /// Does nothing while Obj_ZouMaDeng is active. Otherwise it cancels any pending Invoke of
        /// InvokeMaqMsg before calling it directly, so no scheduled call is left in the queue.
        /// </summary>
        public void StartMaqMsg()
        {
            if (!m_GameUIManager.Obj_ZouMaDeng.activeInHierarchy)
            {
                m_GameUIManager.CancelInvoke("InvokeMaqMsg");
                m_GameUIManager.InvokeMaqMsg();
            }
        }

        /// <summary>
        /// Only logs the agree message. It does not change the game state.
        /// </summary>
        public override void Action_UserAgree(MSG_GR_R_UserAgree msg)
        {
            UnityEngine.Debug.Log("游戏同意, DeskNO: " + msg.bDeskNO + " DeskStation: " + msg.bDeskStation + " AgreeGame: " + msg.bAgreeGame );
        }

        public override void Action_Join_Queue()
        {
        }

        public override void Action_Requeue()
        {
        }
    }
}
