/*
 * Loads the window in a coroutine and sets it up in the callback once the object exists.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 大厅打开窗口的按钮：每次点击都从资源包新建窗口，放到 Parent_SecondUI 下(同 UIUserInfo 打开兑换和银行)；
/// 窗口以资源包命名，充值窗口关闭时按名字 Hall_ZF 找回充值方式窗口
/// </summary>
public class UIBtnOpenWindow : MonoBehaviour
{
    public string AssetBundleFilePath;

    void OnClick()
    {
        StartCoroutine(CommonManager.CreateGameObjectFromAssetBundle(true, AssetBundleFilePath, go =>
        {
            // GetFileNameWithoutExtension drops folders and extension; for example, a path ending
            // in Hall_ZF.unity3d gives Hall_ZF.
            go.name = Path.GetFileNameWithoutExtension(AssetBundleFilePath);
            go.transform.parent = HallManager.Instance.Parent_SecondUI;
            // Position and scale are reset after parenting, so the window sits at the parent's
            // origin at unit size.
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }, 0));
    }
}
