/*
 * Holds shared MVC state: the current view-state name, and a list of received message names that
 * the main-game switch command checks.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Game_12200100
{
    //为应用程序建立显示必要数据的核心单例
    public class GameProxy : Proxy
    {
        /// <summary>
        /// new hides the base proxy name so lookups use this fixed key.
        /// </summary>
        public new const string NAME = "GameProxy";

        public const string WELCOMESTATE = "WELCOMESTATE";
        public const string SELECTTABLE = "SELECTTABLE";
        public const string GAMEMAIN = "GAMEMAIN";

        private string viewState;

        public List<string> Msg_list = null;

        // 构造函数
        public GameProxy() : base(NAME)
        {
            Msg_list = new List<string>();
        }

        /// <summary>
        /// This constructor leaves Msg_list null, unlike the parameterless one.
        /// </summary>
        public GameProxy(Object data) : base(NAME, data) { }

        /// <summary>
        /// 发送消息
        /// </summary>
        public string ViewState
        {
            get
            {
                return viewState;
            }
            set
            {
                Debug.Log("value:" + value + "|" + viewState);
                // Assigning the same value again sends nothing, so VIEWSTATE_CHANGED fires only on
                // a real change.
                if (value != viewState)
                {
                    viewState = value;
                    SendNotification(Notifications.VIEWSTATE_CHANGED, viewState);
                }
            }
        }
    }
}
