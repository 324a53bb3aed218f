/*
 * Shows the result history as a horizontal strip of items cloned from History_pre under the scroll
 * view's Grid, and keeps at most MaxResultCount of them. UpdateResultList trims the oldest entries
 * from both the data list and the item list, then builds items only for indexes that have none
 * yet, so repeated calls add just the new results. Items are laid out right to left from the
 * newest, which sits at local x 0. A SpringPanel on the scroll view moves the visible window when
 * items are added or the arrow buttons are pressed, and Update keeps FirstObj over the newest
 * item.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game_12201100
{
    /// <summary>
    /// 开奖记录条：最多 24 条，左右按钮滚动(12201100；记录项与 12200100 共用)
    /// </summary>
    public class UIResult : MonoBehaviour
    {
        public UIButton UIButton_Left = null;
        public UIButton UIButton_Right = null;

        public GameObject UI_Scroll_View = null;
        private UIScrollView scrollViewComponent;
        private UIPanel Panel;
        public GameObject FirstObj;

        private List<Game_12200100.UIResultIterm> listIterm = new List<Game_12200100.UIResultIterm>();
        public int MaxResultCount = 24;

        public void ResLoad()
        {
            UI_Scroll_View = this.transform.FindChild("Scroll View").gameObject;
            if (UI_Scroll_View == null)
            {
                Debug.LogError("加载资源：Scroll View 失败");
            }
            scrollViewComponent = UI_Scroll_View.GetComponent<UIScrollView>();
        }

        void Start()
        {
            ResLoad();
            // ResLoad must run first, because the button handlers and Panel rely on UI_Scroll_View
            // and scrollViewComponent.
            EventDelegate.Set(UIButton_Left.onClick, OnButtonLeft);
            EventDelegate.Set(UIButton_Right.onClick, OnButtonRight);

            Panel = UI_Scroll_View.GetComponent<UIPanel>();
            listIterm.Clear();

        }

        void OnButtonLeft()
        {
            if (listIterm.Count == 0)
            {
                return;
            }
            float curPostion = listIterm[listIterm.Count - 1].transform.localPosition.x - Panel.clipOffset.x;
            SpringPanel mSpringPanel = ((UnityEngine.Component)scrollViewComponent.transform).GetComponent<SpringPanel>();
            if (mSpringPanel == null)
            {
                mSpringPanel = scrollViewComponent.gameObject.AddComponent<SpringPanel>();

            }
            float showWide = 0;
            if (listIterm.Count > 0)
            {
                // showWide is the distance from the oldest item (largest x) to the newest (x 0),
                // which is the length of the laid-out strip.
                showWide = listIterm[0].transform.localPosition.x - listIterm[listIterm.Count - 1].transform.localPosition.x;
            }
            // totalWide is the gap between the two arrow buttons, used here as the visible width.
            float totalWide = UIButton_Right.transform.localPosition.x - UIButton_Left.transform.localPosition.x;
            // Steps the target 60 units left only while target.x - totalWide + 200 is still above
            // -showWide. For example, with totalWide 500 and showWide 1000, presses keep working
            // until target.x reaches -700 or less.
            if (mSpringPanel.target.x - totalWide + 200f > -showWide)
            {
                mSpringPanel.target = new Vector3(mSpringPanel.target.x - 60f, UI_Scroll_View.transform.localPosition.y, 0);
                mSpringPanel.enabled = true;
            }


        }

        void OnButtonRight()
        {
            if (listIterm.Count == 0)
            {
                return;
            }
            SpringPanel mSpringPanel = ((UnityEngine.Component)scrollViewComponent.transform).GetComponent<SpringPanel>();
            if (mSpringPanel == null)
            {
                mSpringPanel = scrollViewComponent.gameObject.AddComponent<SpringPanel>();

            }
            float showWide = 0;
            if (listIterm.Count > 0)
            {
                showWide = listIterm[0].transform.localPosition.x - listIterm[listIterm.Count - 1].transform.localPosition.x;
            }
            // Acts only when the strip has been moved left. Each press moves it 201 units right,
            // clamped at -20, the same resting x used when items are added.
            if (mSpringPanel.target.x < 0)
            {
                float Letf = mSpringPanel.target.x + 201f;
                if (Letf > -20f)
                {
                    Letf = -20f;
                }
                mSpringPanel.target = new Vector3(Letf, UI_Scroll_View.transform.localPosition.y, 0);
                mSpringPanel.enabled = true;
            }
        }

        public void UpdateResultList(List<Game_12200100.ResultIterm> listResult)
        {
            Debug.LogError("当前历史记录数量是：" + listResult.Count);
            // Removes from the front, where the oldest results are, until the count is at most
            // MaxResultCount; for example, 26 results lose 2. The caller's list is changed in
            // place. The matching item is removed too, so item indexes stay aligned with data
            // indexes for InitResultIterm.
            while (0 < listResult.Count - MaxResultCount)
            {
                listResult.RemoveAt(0);
                if (listIterm.Count > 0 && listIterm[0])
                {
                    // DestroyImmediate removes the object at once, before the remaining items are
                    // laid out again.
                    UnityEngine.Object.DestroyImmediate(listIterm[0].gameObject);
                    listIterm.RemoveAt(0);
                }
            }
            for (int i = 0; i < listResult.Count; i++)
            {
                InitResultIterm(i, listResult[i]);
            }
        }

        void Update()
        {
            // Runs every frame. FirstObj stays as it is until at least one item exists, then
            // follows the newest item's world x.
            if (FirstObj != null && listIterm.Count > 0)
            {
                if (!FirstObj.activeSelf)
                {
                    FirstObj.SetActive(true);
                }
                FirstObj.transform.position = new Vector3(listIterm[listIterm.Count - 1].transform.position.x, FirstObj.transform.position.y, FirstObj.transform.position.z);
            }
        }

        private Game_12200100.UIResultIterm InitResultIterm(int nIndex, Game_12200100.ResultIterm resultIterm)
        {
            // An item already built for this index is returned as it is, without calling Init
            // again.
            if (listIterm.Count > nIndex)
            {
                return listIterm[nIndex];
            }

            GameObject resultIterm_Instance = GameObject.Instantiate(GameMainView_12201100.Instance.History_pre) as GameObject;
            resultIterm_Instance.SetActive(true);

            resultIterm_Instance.transform.parent = UI_Scroll_View.transform.FindChild("Grid");

            resultIterm_Instance.layer = UI_Scroll_View.layer;
            resultIterm_Instance.transform.localScale = Vector3.one * 0.9f;

            Game_12200100.UIResultIterm uiPrizeResultItem = resultIterm_Instance.GetComponent<Game_12200100.UIResultIterm>();
            uiPrizeResultItem.Init(resultIterm);
            listIterm.Add(uiPrizeResultItem);
            // Every new item lays out the whole strip again, because the newest one must sit at x
            // 0 and push the others right.
            SetNewResultItermPoint();

            //返回前调整界面大小

            SpringPanel mSpringPanel = ((UnityEngine.Component)scrollViewComponent.transform).GetComponent<SpringPanel>();
            if (mSpringPanel == null)
            {
                mSpringPanel = scrollViewComponent.gameObject.AddComponent<SpringPanel>();

            }
            // Each added item springs the view back to x -20, the end that shows the newest
            // result.
            mSpringPanel.target = new Vector3(-20f, UI_Scroll_View.transform.localPosition.y, 0);
            mSpringPanel.enabled = true;
            return null;

        }

        /// <summary>
        /// 设置新显示出来的历史记录的位置
        /// </summary>
        private void SetNewResultItermPoint()
        {
            // The newest item goes at the origin, and each older item is placed to the right of
            // its newer neighbour.
            listIterm[listIterm.Count - 1].transform.localPosition = Vector3.zero;
            int Distane_X = ConfigInfo.IsPad ? 270 : 120;
            for (int i = 1; i < listIterm.Count; i++)
            {
                // The gap depends on whether the newer neighbour IsSpecail: the full Distane_X
                // (270 on pad, 120 otherwise) if it is, and 57% of it if not. For example, a
                // non-pad, non-special gap is 68.4.
                if (listIterm[listIterm.Count - 1 - i] != null && listIterm[listIterm.Count - i].IsSpecail)
                {
                    listIterm[listIterm.Count - 1 - i].transform.localPosition = listIterm[listIterm.Count - i].transform.localPosition + new Vector3(Distane_X, 0, 0);

                }
                else
                    listIterm[listIterm.Count - 1 - i].transform.localPosition = listIterm[listIterm.Count - i].transform.localPosition + new Vector3(Distane_X * 0.57f, 0, 0);
            }
        }
    }
}
