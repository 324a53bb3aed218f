/*
 * Central list of notification names shared by the senders and by the facade's command
 * registrations; each constant's value equals its own name, so string literals such as
 * "GAME_STARTUP" in RemoveCommand match these constants.
 */
using UnityEngine;
using System;

namespace Game_12200100
{
    public class Notifications
    {
        /// <summary>
        /// GAME_STARTUP launches the system from the facade's Startup; GAMEMAIN_STARTUP sets up the
        /// main view mediator.
        /// </summary>
        public const String GAME_STARTUP = "GAME_STARTUP";
        public const String GAMEMAIN_STARTUP = "GAMEMAIN_STARTUP";

        /// <summary>
        /// CHANGE_VIEWSTATE is the request handled by a command; VIEWSTATE_CHANGED is what
        /// GameProxy sends after the state really changes.
        /// </summary>
        public const String CHANGE_VIEWSTATE = "CHANGE_VIEWSTATE";
        public const String VIEWSTATE_CHANGED = "VIEWSTATE_CHANGED";

        /// <summary>
        /// Sent with one of the two names below as its body; the switch to the main game happens
        /// once both have arrived.
        /// </summary>
        public const String WANTTOCHANGE_MAINGAME = "WANTTOCHANGE_MAINGAME";

        public const String ONLOADINGCOMPLETE = "ONLOADINGCOMPLETE";
        public const String ONRECEIVEGAME_108 = "ONRECEIVEGAME_108";

        public const String GM_STARTTOBET = "GM_STARTTOBET";
        public const String GM_STOPTOBET = "GM_STOPTOBET";


        public const String GM_SHOWPRIZE = "GM_SHOWPRIZE";
        public const String GM_HIDEPRIZE = "GM_HIDEPRIZE";

        /// <summary>
        /// Named like the command that creates the prize result mediator.
        /// </summary>
        public const String START_SHOWSPRIZE = "START_SHOWSPRIZE";
        public const String UI_SHOW_SPRIZE = "UI_SHOW_SPRIZE";//通知UI界面展示竞速奖励和玩家抢光信息
        public const String UI_HIDE_SPRIZE = "UI_HIDE_SPRIZE";

        /// <summary>
        /// Named like the command that creates the result-list mediator.
        /// </summary>
        public const String START_RESULTLIST = "START_RESULTLIST";
        public const String UI_ADDRESULT = "UI_ADDRESULT";
        public const String UI_CLREARESULTLIST = "UI_CLREARESULTLIST";

        public const String PLAYER_INFO_SHOWTABLE = "PLAYER_INFO_SHOWTABLE";
        public const String PLAYER_INFO_HIDETABLE = "PLAYER_INFO_HIDETABLE";
        public const String PLAYER_INFO_HIDEALLTABLE = "PLAYER_INFO_HIDEALLTABLE";
        public const String PLAYER_INFO_ALLHIDE = "PLAYER_INFO_ALLHIDE";
        public const String PLAYER_INFO_SHOWEFFECT = "PLAYER_INFO_SHOWEFFECT";
        public const String PLAYER_INFO_HIDEEFFECT = "PLAYER_INFO_HIDEEFFECT";

        public const String GAMEEFFECT_CAIJIN = "GAMEEFFECT_CAIJIN";
        public const String GAMEEFFECT_DSY = "GAMEEFFECT_DSY";
        public const String GAMEEFFECT_DSX = "GAMEEFFECT_DSX";
        public const String GAMEEFFECT_DOUBLE = "GAMEEFFECT_DOUBLE";
        public const String GAMEEFFECT_SHOWFISH = "GAMEEFFECT_SHOWFISH";
        public const String GAMEEFFECT_HIDEFISH = "GAMEEFFECT_HIDEFISH";
    }
}
