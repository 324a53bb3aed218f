/*
 * Sends common UI requests to the Loading component: message boxes, notes, object destruction, and
 * opening in-game panels. Loading provides the MonoBehaviour that Invoke and coroutines need. The
 * settings, help and bank panels are loaded from the current room's game resource bundle, selected
 * by the room's uNameID. They are then placed under the scene object named PanelSecond.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 游戏里常用的提示框、提示文字、销毁和延时
/// </summary>
public class CommonMonoMgr
{
    private static CommonMonoMgr instance;

    public static CommonMonoMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CommonMonoMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 对话框，closeTime 秒后自动关闭(0 不关闭)
    /// </summary>
    public void ShowBoxMsg(string msg, NGUIButtonEvent.ButtonEvent confirmEvent, bool isOnlyConfirm, float closeTime)
    {
        Loading.Instance.ShowBoxMsg(msg, confirmEvent, isOnlyConfirm);
        if (closeTime > 0)
        {
            // Invoke calls HideBoxMsg by name on Loading after closeTime seconds. A zero or
            // negative closeTime leaves the box open until the user closes it.
            Loading.Instance.Invoke("HideBoxMsg", closeTime);
        }
    }

    /// <summary>
    /// 只有确定按钮的对话框
    /// </summary>
    public void ShowBoxMsg(string msg)
    {
        ShowBoxMsg(msg, null, true, 0);
    }

    public void ShowNoteMsg(string msg, float time)
    {
        Loading.Instance.ShowNoteMsg(msg);
    }

    public void DestroyGameObject(GameObject go)
    {
        Loading.Instance.DestroyGameObject(go);
    }

    /// <summary>
    /// This is only an iterator. Nothing waits until a MonoBehaviour starts it with StartCoroutine,
    /// and then the action runs once after delay seconds.
    /// </summary>
    public IEnumerator DelayToAction(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }

    /// <summary>
    /// 游戏中的设置、帮助和银行窗口：当前房间游戏资源包中的预制体，放在游戏的 PanelSecond 下
    /// </summary>
    public void ShowSetPanel()
    {
        ShowPanel("/Prefab/NGUI/Game_Set.u3d");
    }

    public void ShowHelpPanel()
    {
        ShowPanel("/Prefab/NGUI/Game_Help.u3d");
    }

    public void ShowBankPanel()
    {
        ShowPanel("/Prefab/NGUI/Game_Bank.u3d");
    }

    private void ShowPanel(string assetBundleFilePath)
    {
        // Requires an active object named PanelSecond in the scene. Otherwise Find returns null
        // and reading transform throws.
        Transform parent = GameObject.Find("PanelSecond").transform;
        Loading.Instance.StartCoroutine(CommonManager.LoadMainGameObject(NetWServer.Instance.CurrentRoomInfo.uNameID, true, assetBundleFilePath, parent));
    }
}
