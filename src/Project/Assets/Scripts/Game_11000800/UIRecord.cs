/*
 * Item is a hidden template. ReSet reuses earlier clones, creating new ones only when the list is
 * longer than any before, and hides the clones past the current count. Each record byte is an
 * index into strIcon.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game_11000800
{
    /// <summary>
    /// 路单：最近开奖的区域，从旧到新，每个一个图标(GameUIManager_11000800.strIcon)
    /// </summary>
    public class UIRecord : MonoBehaviour
    {
        public UITexture Item;

        private List<UITexture> mItems = new List<UITexture>();

        void Awake()
        {
            Item.gameObject.SetActive(false);
        }

        public void ReSet(List<byte> records)
        {
            for (int i = 0; i < records.Count; i++)
            {
                if (mItems.Count <= i)
                {
                    // Clones are never destroyed, so the child count only grows to the longest
                    // list seen.
                    UITexture item = Instantiate(Item) as UITexture;
                    item.name = "Record_" + i;
                    item.transform.parent = transform;
                    mItems.Add(item);
                }
                mItems[i].mainTexture = GameUIManager_11000800.Instance.strIcon[records[i]];
                mItems[i].gameObject.SetActive(true);
            }
            // Example: 10 clones from an earlier call and 6 records now means clones 6 to 9 are
            // hidden.
            for (int i = records.Count; i < mItems.Count; i++)
            {
                mItems[i].gameObject.SetActive(false);
            }
        }
    }
}
