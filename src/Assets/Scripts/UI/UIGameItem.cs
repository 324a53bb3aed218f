/*
 * One icon in the hall's game list. ShowInfo sets the name and loads the icon, a click stores the
 * game ID and opens the room list, and StartMove plus Update move the item smoothly to a new slot.
 * GameInfo, Index and UIGameManager must be set before any of these run.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 大厅游戏列表中的一个游戏：图标、名称，移动到列表中的新位置
/// </summary>
public class UIGameItem : MonoBehaviour
{
    public UITexture UITexture_Game;
    public UILabel UILbl_GameName;
    public GameObject Obj_Light;

    [NonSerialized]
    public GameInfo GameInfo;
    [NonSerialized]
    public int Index;
    [NonSerialized]
    public UIGame UIGameManager;

    private MoveGameInfo MoveTarget;
    private Vector3 MoveFromPosition;
    private Vector3 MoveFromScale;
    private float MoveTime;
    private float MoveTimeLeft;

    /// <summary>
    /// 显示游戏名称和图标(资源包 /Image/Game/游戏ID.u3d)
    /// </summary>
    public IEnumerator ShowInfo()
    {
        UILbl_GameName.text = GameInfo.GameStruct.GameName;
        string name = GameInfo.GameStruct.GameID.ToString();
        // The bundle and the texture inside it are both named by the game ID.
        WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(0, false, "/Image/Game/" + name + ".u3d"));
        yield return assets;
        // On a load error the icon keeps its old texture.
        if (assets.error != null)
        {
            Debug.LogError("加载游戏图标出错 error:" + assets.error);
            yield break;
        }
        UITexture_Game.mainTexture = assets.assetBundle.Load(name, typeof(Texture)) as Texture;
        // Unload(false) frees the bundle but keeps the texture that was loaded from it.
        assets.assetBundle.Unload(false);
    }

    /// <summary>
    /// 点击游戏：显示它的房间
    /// </summary>
    void OnClick()
    {
        HallManager.CurrentGameID = GameInfo.GameStruct.GameID;
        HallUIManager.Instance.ShowRoomList();
    }

    public void OnItemHover(bool isHover)
    {
        Obj_Light.SetActive(isHover);
    }

    /// <summary>
    /// 在 moveTime 秒内移动到 target 的位置、缩放和深度
    /// </summary>
    public void StartMove(MoveGameInfo target, float moveTime)
    {
        MoveTarget = target;
        MoveFromPosition = transform.localPosition;
        MoveFromScale = transform.localScale;
        MoveTime = moveTime;
        MoveTimeLeft = moveTime;
        // Depth changes at once rather than over the course of the move.
        UITexture_Game.depth = target.Depth;
        OnItemHover(false);
    }

    void Update()
    {
        if (MoveTimeLeft > 0)
        {
            MoveTimeLeft -= Time.deltaTime;
            // t runs from 0 to 1: MoveTime 0.5 with 0.2 left gives 0.6. Clamping puts the last
            // frame exactly on the target; a zero moveTime never moves the item.
            float t = 1f - Mathf.Max(MoveTimeLeft, 0f) / MoveTime;
            transform.localPosition = Vector3.Lerp(MoveFromPosition, MoveTarget.Position, t);
            transform.localScale = Vector3.Lerp(MoveFromScale, MoveTarget.Scale, t);
            // Only the item arriving at UIGameManager.MiddleIndex lights up again.
            if (MoveTimeLeft <= 0 && Index == UIGameManager.MiddleIndex)
            {
                OnItemHover(true);
            }
        }
    }
}
