/*
 * On Awake, loads the pad or phone hall prefab from Resources, depending on ConfigInfo.IsPad, and
 * instantiates it once.
 */
using System;
using UnityEngine;


public class HallScene : MonoBehaviour
{
    private void Awake()
    {

        string destPath = string.Empty;
        if (ConfigInfo.IsPad)
        {
            destPath = "Prefab/Hall/UI_Hall_Pad";
        }
        else
        {
            destPath = "Prefab/Hall/UI_Hall_Phone";
        }
        // Resources.Load paths are relative to a Resources folder and have no file extension.
        GameObject obj = UnityEngine.Object.Instantiate(Resources.Load(destPath)) as GameObject;
    }
}
