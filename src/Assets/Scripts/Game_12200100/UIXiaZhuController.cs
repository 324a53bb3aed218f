/*
 * Controls the bottom control panel's expand and collapse: it finds the two toggle buttons by
 * name, swaps which one is visible and plays the matching animation, picking pad variants when
 * ConfigInfo.IsPad is set. isZhankai guards each direction so a repeated call does nothing, and
 * ShowCollider toggles a child blocker object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game_12200100
{
    public class UIXiaZhuController : MonoBehaviour
    {
        private Animation ControllerAnimation = null;
        private bool isZhankai = false;

        private GameObject Obj_Zhankai = null;
        private GameObject Obj_shouqi = null;

        public UIButton UIBtn_Help = null;
        public UIButton UIBtn_Set = null;
        public UIButton UIBtn_Bank = null;
        public UIButton UIBtn_Change = null;
        public UIButton UIBtn_Xuya = null;
        public UIButton UIBtn_Auto = null;
        public UIButton UIBtn_Clear = null;


        public UIButton[] UIBtn_CheBiao = null;

        //底下两个按钮展开的时候防止点击
        private GameObject ColliderForController = null;


        public List<UIButton> XiaZhuBtnList;
        public List<UILabel> XiaZhuBaseList;
        public List<UILabel> XiaZhuChipList;


        void Start()
        {
            ResLoad();
            ControllerAnimation = this.transform.GetComponent<Animation>();
            // With autoplay off, the animation runs only when one of the two toggle methods plays
            // it.
            ControllerAnimation.playAutomatically = false;
        }

        public void ResLoad()
        {
            // Buttons are found by global GameObject name, and Find returns only active objects,
            // so both must be active when this runs.
            Obj_Zhankai = GameObject.Find("Button_Zhankai");
            if (Obj_Zhankai == null)
            {
                Debug.LogError("加载Zhankai资源失败");
            }

            Obj_shouqi = GameObject.Find("Button_Shouqi");
            if (Obj_shouqi == null)
            {
                Debug.LogError("加载Shouqi资源失败");
            }

            // Shouqi starts hidden, matching the collapsed state where isZhankai is false.
            Obj_shouqi.SetActive(false);
            // The blocker is a direct child named Collider.
            ColliderForController = this.transform.FindChild("Collider").gameObject;
        }

        void Update()
        {

        }


        public void OnZhanKai()
        {
            if (isZhankai)
            {
                return;
            }
            // Missing button references are looked up again before use.
            if (Obj_shouqi == null || Obj_Zhankai == null)
            {
                ResLoad();
            }

            // After the guard above, this flip always sets the flag to true.
            isZhankai = !isZhankai;
            Obj_Zhankai.SetActive(false);
            Obj_shouqi.SetActive(true);
            // Tablet layouts use their own animation clips.
            if (ConfigInfo.IsPad)
            {
                ControllerAnimation.Play("Control_Down_Pad");
            }
            else
            {
                ControllerAnimation.Play("Control_Down");
            }
        }

        public void OnShouqi()
        {
            if (!isZhankai)
            {
                return;
            }
            if (Obj_shouqi == null || Obj_Zhankai == null)
            {
                ResLoad();
            }

            isZhankai = !isZhankai;
            Obj_Zhankai.SetActive(true);
            Obj_shouqi.SetActive(false);
            if (ConfigInfo.IsPad)
            {
                ControllerAnimation.Play("Control_UP_Pad");
            }
            else
            {
                ControllerAnimation.Play("Control_UP");
            }
        }

        public void ShowCollider(bool state)
        {
            ColliderForController.SetActive(state);
        }
    }
}
