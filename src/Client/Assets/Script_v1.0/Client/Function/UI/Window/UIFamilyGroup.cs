/*
 * Lists the entries of FamilyServer.Instance.GroupInfoList by cloning Pre_Item under Parent_Trans
 * once per entry and letting each UIFamilyItem show its data. Start turns off UIGame and UIRoom
 * moving while the window is open, and OnDestroy turns it back on.
 */
using UnityEngine;

public class UIFamilyGroup : MonoBehaviour
{
    public UIButton UIBtn_Back;

    public Transform Parent_Trans;

    public GameObject Pre_Item;

    void Start()
    {
        EventDelegate.Add(this.UIBtn_Back.onClick, OnBtnClose);
        UIGame.IsCanMove = false;
        UIRoom.IsCanMove = false;

        InitItem();
    }

    void OnDestroy()
    {
        UIGame.IsCanMove = true;
        UIRoom.IsCanMove = true;
    }

    private void OnBtnClose()
    {
        Loading.Instance.DestroyGameObject(gameObject);
    }

    private void InitItem()
    {
        GameObject go;
        UIFamilyItem item;
        for (int i = 0; i < FamilyServer.Instance.GroupInfoList.Count; i++)
        {
            go = Instantiate(Pre_Item) as GameObject;
            go.SetActive(true);
            // After reparenting, the local position, scale and rotation are reset so each clone
            // starts aligned and unscaled. The UIGrid reposition then places them.
            go.transform.parent = Parent_Trans;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            item = go.GetComponent<UIFamilyItem>();
            item.FamilyInfo_Data = FamilyServer.Instance.GroupInfoList[i];
            item.ShowInfo();
        }

        Parent_Trans.GetComponent<UIGrid>().repositionNow = true;
    }
}
