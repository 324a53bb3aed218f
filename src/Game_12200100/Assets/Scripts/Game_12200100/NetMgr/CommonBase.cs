/*
 * A base component that shares the current user and room data through static fields and passes
 * message-box and destroy requests to the ZENVABEXLoading singleton. The instance properties read
 * and write those statics, so every CommonBase subclass sees the same user and room objects, and a
 * set through one instance replaces them for all. HandleData is a virtual hook that takes a
 * message head and raw body and does nothing here.
 */
using UnityEngine;

namespace Game_12200100{
	public class CommonBase : MonoBehaviour
	{
        /// <summary>
        /// Both objects are created once when the class loads, so the properties return null only
        /// if a caller assigns null.
        /// </summary>
        public static SUserBaseInfo _MyUserInfo = new SUserBaseInfo();
		public static RoomInfo _CurrentRoomInfo = new RoomInfo();

        public RoomInfo CurrentRoomInfo
        {
            get { return _CurrentRoomInfo; }
            set { _CurrentRoomInfo = value; }
        }

		/// <summary>
		/// 玩家数据
		/// </summary>
		public SUserBaseInfo MyUserInfo
		{
			get { return _MyUserInfo; }
			set { _MyUserInfo = value; }
		}

        public static int AreaID=0;

        public static uint GameID = 12200100;

        public virtual void HandleData(NetMessageHead headStruct, byte[] dataMsg)
        {

        }

        public static void InitGameSet()
        {
        }

        /// <summary>
        /// 统一调用以及加载场景管理器 ZENVABEXLoading
        /// </summary>
        /// <param name="destroyGO"></param>
        public void DestroyGameObject(GameObject destroyGO)
        {

            // If the loading manager instance is absent, the request is dropped without any
            // message.
            if (Singleton<ZENVABEXLoading>.Instance != null)
            {
                Singleton<ZENVABEXLoading>.Instance.DestroyGameObject(destroyGO);
            }
        }
        /// <summary>
        /// 统一调用以及加载场景管理器 ZENVABEXLoading
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="confirmEvent"></param>
        public void ShowBoxMsg(string msg, NGUIButtonEvent.ButtonEvent confirmEvent)
        {
            if (Singleton<ZENVABEXLoading>.Instance != null)
            {
                Singleton<ZENVABEXLoading>.Instance.ShowBoxMsg(msg, confirmEvent, false);
            }
        }
        /// <summary>
        /// 统一调用以及加载场景管理器 ZENVABEXLoading
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="confirmEvent"></param>
        public void ShowBoxMsg(string msg, NGUIButtonEvent.ButtonEvent confirmEvent, bool isOnlyConfirm)
        {
            if (Singleton<ZENVABEXLoading>.Instance != null)
            {
                Singleton<ZENVABEXLoading>.Instance.ShowBoxMsg(msg, confirmEvent, isOnlyConfirm);
            }
        }

        public void ShowBoxMsg(string msg)
        {
            if (Singleton<ZENVABEXLoading>.Instance != null)
            {
                // The one-argument form passes an empty confirm callback and false for
                // isOnlyConfirm.
                Singleton<ZENVABEXLoading>.Instance.ShowBoxMsg(msg, () => { }, false);
            }
        }

        public virtual void OnApplicationQuit()
        {
            if (Application.isEditor)
            {
                // Disconnect runs only when playing inside the editor; built players skip it.
                NetController.Instance.Disconnect();
            }
        }
	}

}
