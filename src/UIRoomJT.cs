/*
 * Loads the room-screen textures for one game ID from four asset bundles in turn: middle, left,
 * right and blur. The blur texture fills both blur slots. UIRoom starts ShowInfo as a coroutine on
 * whichever instance it activates, and it calls DestroyObjs before unloading unused assets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 管理房间移动的贴图
/// </summary>
public class UIRoomJT:MonoBehaviour
{
    public UITexture UITexture_Middle, UITexture_Left, UITexture_Right,UITexture_BlurLeft,UITexture_BlurRight;

    // Use this for initialization
    void Start()
    {

    }

    public IEnumerator ShowInfo(uint gameID)
    {
        WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(0, false, "/Image/Room/" + gameID + "_Middle.u3d"));
        yield return assets;
        if (assets!=null)
        {
            UITexture_Middle.mainTexture = assets.assetBundle.mainAsset as Texture;
            // Unload(false) frees the bundle but keeps the texture just assigned.
            assets.assetBundle.Unload(false);
            
        }
        assets = new WWW(CommonManager.GetAssetBundleFilePath(0, false, "/Image/Room/" + gameID + "_Left.u3d"));
        yield return assets;
        UITexture_Left.mainTexture = assets.assetBundle.mainAsset as Texture;
        assets.assetBundle.Unload(false);

        assets = new WWW(CommonManager.GetAssetBundleFilePath(0, false, "/Image/Room/" + gameID + "_Right.u3d"));
        yield return assets;
        UITexture_Right.mainTexture = assets.assetBundle.mainAsset as Texture;
        assets.assetBundle.Unload(false);

        assets = new WWW(CommonManager.GetAssetBundleFilePath(0, false, "/Image/Room/" + gameID + "_Blur.u3d"));
        yield return assets;
        // The one blur bundle supplies the same texture to both the left and right blur slots.
        UITexture_BlurLeft.mainTexture = assets.assetBundle.mainAsset as Texture;
        UITexture_BlurRight.mainTexture = assets.assetBundle.mainAsset as Texture;
        assets.assetBundle.Unload(false);
    }

    public void DestroyObjs()
    {
        // Dropping every texture reference makes these textures eligible for
        // Resources.UnloadUnusedAssets.
        UITexture_Middle.mainTexture = null;
        UITexture_Left.mainTexture = null;
        UITexture_Right.mainTexture = null;
        UITexture_BlurLeft.mainTexture = null;
        UITexture_BlurRight.mainTexture = null;
    }
}
