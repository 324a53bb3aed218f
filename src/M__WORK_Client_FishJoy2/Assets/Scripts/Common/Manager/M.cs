/*
 * A lazily created singleton that routes server messages to byte-array handlers keyed by main ID
 * and MsgAssistId code. The constructor maps each ASS_GAME_TYPE wire value whose name also exists
 * in MsgAssistId to that member's code. call_M_D translates the wire assist ID through this map,
 * then looks up the handler. Unmapped or unregistered messages are only logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game_40000104
{
    /// <summary>
    /// 消息登记表：游戏按主 ID 和辅助 ID (MsgAssistId) 登记每种服务器消息的处理函数，收到消息时交给它。
    /// 线上的辅助 ID 是 ASS_GAME_TYPE 的 32 位值，按同名的 MsgAssistId 换成登记用的编码
    /// </summary>
    public class M
    {
        private static M myInstance;
        public static M Instance
        {
            get
            {
                if (myInstance == null)
                {
                    myInstance = new M();
                }
                return myInstance;
            }
        }

        /// <summary>
        /// Key packs the main ID in the high 16 bits: main 180 (0xB4) with code 0x2002 gives
        /// 0x00B42002.
        /// </summary>
        private readonly Dictionary<uint, Action<byte[]>> Handlers = new Dictionary<uint, Action<byte[]>>();
        /// <summary>
        /// 线上的辅助 ID -> 登记用的编码
        /// </summary>
        private readonly Dictionary<int, ushort> AssistCodes = new Dictionary<int, ushort>();

        private M()
        {
            foreach (ASS_GAME_TYPE wireID in Enum.GetValues(typeof(ASS_GAME_TYPE)))
            {
                // Matching is by member name, so a wire ID whose name is missing from MsgAssistId
                // never reaches any handler.
                if (Enum.IsDefined(typeof(MsgAssistId), wireID.ToString()))
                {
                    AssistCodes[(int)wireID] = (ushort)(MsgAssistId)Enum.Parse(typeof(MsgAssistId), wireID.ToString());
                }
            }
        }

        private static uint Key(ushort mainID, ushort assistID)
        {
            return (uint)mainID << 16 | assistID;
        }

        public void RegisterM(ushort mainID, ushort assistID, Action<byte[]> handler)
        {
            // Registering the same pair again replaces the earlier handler.
            Handlers[Key(mainID, assistID)] = handler;
        }

        public void RemoveM(ushort mainID, ushort assistID)
        {
            Handlers.Remove(Key(mainID, assistID));
        }

        /// <summary>
        /// 把收到的消息交给登记的处理函数
        /// </summary>
        public void call_M_D(int mainID, int assistID, byte[] data)
        {
            ushort code;
            Action<byte[]> handler;
            // Both lookups must succeed: the wire ID must have a code, and a handler must be
            // registered under main ID and code.
            if (AssistCodes.TryGetValue(assistID, out code) && Handlers.TryGetValue(Key((ushort)mainID, code), out handler))
            {
                handler(data);
            }
            else
            {
                Debug.Log("没有登记的消息 mainID:" + mainID + " assistID:" + assistID);
            }
        }
    }
}
