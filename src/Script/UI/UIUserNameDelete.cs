/*
 * Deletes one saved account from the login drop-down. On click it removes the entry named by the
 * owning row's label from the account map for the current login way (1 for IDs, 2 for phones). It
 * then rewrites the whole map to PlayerPrefs and asks the login panel to redraw that list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class UIUserNameDelete : MonoBehaviour {

    public UISprite UISprite_Delete;
    [System.NonSerialized]
    public UIUserNameItem UIUserNameManager;
    [System.NonSerialized]
    public bool IsHover = false;

    void Start()
    {

    }
    
    
    void OnClick()
    {
        // Clicks do nothing while the delete icon is hidden; the owning row enables it in its
        // Start.
        if (UISprite_Delete.enabled)
        {
            if (UIUserNameManager.HallLoginManager.Login_Way == 1)
            {
                HallManager.DicUserNamePwd.Remove(UIUserNameManager.UILbl_UserName.text);
                // Each remaining entry is written as key&value followed by |, so entries a:1 and
                // b:2 are stored as a&1|b&2| and the removed account drops out of the saved
                // string.
                StringBuilder strb = new StringBuilder();
                foreach (KeyValuePair<string, string> kvp in HallManager.DicUserNamePwd)
                {

                    strb.Append(kvp.Key + "&" + kvp.Value + "|");
                }
                PlayerPrefs.SetString(HallManager.Key_UserNamePWDList, strb.ToString());
                UIUserNameManager.HallLoginManager.ShowUserNameList();
            }
            else if (UIUserNameManager.HallLoginManager.Login_Way == 2)
            {
                HallManager.DicPhonePwd.Remove(UIUserNameManager.UILbl_UserName.text);
                StringBuilder strb = new StringBuilder();
                foreach (KeyValuePair<string, string> kvp in HallManager.DicPhonePwd)
                {

                    strb.Append(kvp.Key + "&" + kvp.Value + "|");
                }
                PlayerPrefs.SetString(HallManager.Key_PhonePWDList, strb.ToString());
                UIUserNameManager.HallLoginManager.ShowPhoneList();
            }
        }
    }
}
