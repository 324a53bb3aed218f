/*
 * Shows the player's nickname, balances and a head picture, and opens the exchange and bank
 * screens. The head and info buttons play the out and in clips on this object's Animation, and a
 * press is ignored while a clip is playing.
 */
using UnityEngine;

public class UIUserInfo : MonoBehaviour
{

    public UIButton UIBtn_DuiHuan, UIBtn_Bank, UIBtn_Head, UIBtn_Info;
    public UILabel UILbl_NickName, UILbl_YuanBao, UILbl_Money, UILbl_GuanJue, UILbl_ZengBi, UILbl_Bank;

    public GameObject Obj_UserInfo;
    public AnimationClip AniClip_In, AniClip_Out;
    public UITexture UITexture_Head;

    // Use this for initialization
    void Start()
    {
        EventDelegate.Set(UIBtn_DuiHuan.onClick, OnBtnDuiHuan);
        EventDelegate.Set(UIBtn_Bank.onClick, OnBtnBank);
        EventDelegate.Set(UIBtn_Head.onClick, OnBtnHead);
        EventDelegate.Set(UIBtn_Info.onClick, OnBtnInfo);
    }

    public void ShowInfo( SUserDetailInfo user)
    {
        UILbl_NickName.text = user.szNickName;
        UILbl_YuanBao.text = user.iTreasure.ToString();
        UILbl_Money.text = user.iMoney.ToString();
        UILbl_Bank.text = user.iBank.ToString();
        // The given-money label is optional and is filled only when assigned.
        if (UILbl_ZengBi)
        {
            UILbl_ZengBi.text = user.iTotalGiveMoney.ToString();
        }

        // The head picture is chosen by the bBoy flag: Image/Head/0_1 when it is true, 0_0
        // otherwise.
        UITexture_Head.mainTexture = Resources.Load("Image/Head/0_" + (user.bBoy?"1":"0")) as Texture;
    }

    void OnBtnHead()
    {
        Debug.Log(" 点击了头部按钮");

        if (!animation.isPlaying)
        {
            animation.clip = AniClip_Out;
            animation.PlayQueued(animation.clip.name);
        }
    }

    void OnBtnInfo()
    {
        if (!animation.isPlaying)
        {
            animation.clip = AniClip_In;
            animation.PlayQueued(animation.clip.name);
        }
    }

    void OnBtnDuiHuan()
    {
        // Loads the exchange prefab bundle as a coroutine under HallManager's second-level UI
        // parent.
        StartCoroutine(CommonManager.LoadMainGameObject(0, true, "/Prefab/Hall/Hall_DH.u3d", HallManager.Instance.Parent_SecondUI));
    }

    void OnBtnBank()
    {
        // Follows the same loading path as the exchange button, but with the bank prefab.
        StartCoroutine(CommonManager.LoadMainGameObject(0, true, "/Prefab/Hall/Hall_Bank.u3d", HallManager.Instance.Parent_SecondUI));
    }


}
