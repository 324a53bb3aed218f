/*
 * Runs the notice window. It creates one item per entry in HallManager's image and text notice
 * lists, gives each item this window as NoticeManager, and switches off UIGame and UIRoom movement
 * until it is destroyed. The return button starts hidden, and pressing it switches from the detail
 * label back to the text list.
 */
using UnityEngine;

//通知窗口组件
public class UINotice : MonoBehaviour {

	//图片通知
	public Transform Parent_ImageNotice;
	public Transform Parent_WordNotice;

	public GameObject Pre_ImageItem;
	public GameObject Pre_NoteItem;

	//文字通知
	public UILabel UILbl_WordNoticeDetail;

	public UIButton UIBtn_Close;
	public UIButton UIBtn_Return;

	void Start () {
		
		EventDelegate.Set(UIBtn_Close.onClick, OnBtnClose);
		EventDelegate.Set(UIBtn_Return.onClick, OnBtnReturn);

		((Component)UIBtn_Return).gameObject.SetActive(false);

		// The notice items are created before the movement flags are cleared.
		ShowNote();

		UIGame.IsCanMove = false;
		UIRoom.IsCanMove = false;
	}

	void OnDestroy(){
		UIGame.IsCanMove = true;
		UIRoom.IsCanMove = true;
	}

	//显示通知数据
	void ShowNote()
	{
		//创建图片通知
		for (int i=0; i<HallManager.ImageNoticeList.Count; i++) {
			
			GameObject go = Instantiate (Pre_ImageItem) as GameObject;
			go.transform.parent = Parent_ImageNotice;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.SetActive (true);
			
			UINoticeItem noticeitem = go.GetComponent<UINoticeItem> ();
			noticeitem.TheImageNotice = HallManager.ImageNoticeList [i];
			noticeitem.NoticeManager = this;
			// The image item's coroutine runs on this window, so it stops if the window is
			// destroyed before it finishes.
			StartCoroutine(noticeitem.ShowImageNotice());
		}
		// The grid is repositioned once, after all items are added; an empty list leaves it empty.
		Parent_ImageNotice.GetComponent<UIGrid>().repositionNow=true;
		//创建文字通知
		for (int i=0; i<HallManager.WordNoticeList.Count; i++) {
			
			GameObject go = Instantiate (Pre_NoteItem) as GameObject;
			go.transform.parent = Parent_WordNotice;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.SetActive (true);
			
			UINoticeItem noticeitem = go.GetComponent<UINoticeItem> ();
			noticeitem.TheWordNotice = HallManager.WordNoticeList [i];
			noticeitem.NoticeManager = this;
			// Text items are filled at once, with no coroutine.
			noticeitem.ShowWordNotice ();
		}

		Parent_WordNotice.GetComponent<UIGrid>().repositionNow=true;

	}

	//关闭窗口
	void OnBtnClose()
	{
		// Destroying the window triggers OnDestroy, which turns movement back on.
		Loading.Instance.DestroyGameObject(gameObject);
	}

	//返回按钮
	void OnBtnReturn()
	{
		((Component)UILbl_WordNoticeDetail).gameObject.SetActive(false);
		((Component)Parent_WordNotice).gameObject.SetActive(true);
		((Component)UIBtn_Return).gameObject.SetActive(false);
	}
}
