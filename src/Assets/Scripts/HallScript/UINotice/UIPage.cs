/*
 * Turns a page toggle into a page-change callback that carries this page's PageIndex.
 */
using UnityEngine;
using System;
using LitJson;

public class UIPage : MonoBehaviour
{
    [NonSerialized]
    public int PageIndex = 0;//当前页码
    public UIToggle MyToggle;
    public Event_ShowPage ShowPage_CallBack = null;
    // Use this for initialization
    void Start()
    {
        EventDelegate.Set(MyToggle.onChange, OnToggleChange);
    }

    private void OnToggleChange()
    {
        // onChange fires on both check and uncheck, but only the checked state calls back.
        if (MyToggle.value && ShowPage_CallBack != null)
        {
            ShowPage_CallBack(PageIndex);
        }
    }

    public delegate void Event_ShowPage(int pageIndex);
}
