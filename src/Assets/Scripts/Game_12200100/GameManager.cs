/*
 * Game-specific GameBase subclass whose handler for server data messages passes the header and
 * payload straight to the base handling.
 */
using UnityEngine;
using Game_12200100;


namespace Game_12200100
{
    public class GameManager : GameBase
    {
        void Start()
        {

        }

        void Update()
        {

        }

        // 处理服务器发送的数据消息结构
        public override void HandleData(NetMessageHead headStruct, byte[] dataMsg)
        {
            base.HandleData(headStruct, dataMsg);
        }

    }
}
