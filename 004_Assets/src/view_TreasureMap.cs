/*
 * Runs the treasure map screen with a recycled scroll list of treasure entries. Refresh
 * initializes on first use, reloads the treasures and updates the working bar. It then re-sorts
 * the wrap content and resets the scroll position and clip offset; the wrap content calls
 * UpdateCell to fill each row it needs. Show and Close handle the background music, ESC
 * registration and visibility.
 */
using System.Collections.Generic;
using UnityEngine;

public class view_TreasureMap : MonoBehaviour
{
	private bool m_Initialized;

	private UIWrapContent m_Contents;
	private UIScrollView m_Scroll;
	private GameObject m_List;

	private AudioManager m_Audio;

	private void Initialize()
	{
		m_Initialized = true;

		m_Audio = GameObject.Find("AudioManager").GetComponent<AudioManager>();
		m_List = ObjectFinder.Seek(gameObject, "[group_list]", "[group_list]");
		m_Scroll = ObjectFinder.Seek(gameObject, "[group_list]").GetComponent<UIScrollView>();
		m_Contents = m_List.GetComponent<UIWrapContent>();
		// maxIndex is set from the treasure count at first initialization only.
		m_Contents.maxIndex = TreasureManager.GetTreasureCount() - 1;
		m_Contents.onInitializeItem = UpdateCell;
	}

	public void Show()
	{
		ESCWindowCloser.Register(this.gameObject, Close);

		// m_Audio is assigned only in Initialize, so Refresh has to run before the first Show.
		m_Audio.PlayBGM(AudioManager.THEMA.ADVENTURE);

		gameObject.SetActive(true);

		NewManager.SetNewIcon(NewManager.Type.TREASURE_NEW, false);
		NewManager.SetNewIcon(NewManager.Type.TREASURE_COMPLETE, false);
	}
	public void Refresh()
	{
		if (!m_Initialized)
		{
			Initialize();
		}

		TreasureManager.RefreshTreasures();

		// update working bar
		ObjectFinder.Seek(gameObject, "view_Working").GetComponent<view_TreasureWorkingList>().Show();

		// update scroll list
		m_Contents.SortAlphabetically();
		m_Scroll.transform.localPosition = Vector2.up * 70;
		m_Scroll.GetComponent<UIPanel>().clipOffset = Vector2.zero;
	}
	public void Close()
	{
		ESCWindowCloser.Remove(Close);
		GameObject.Find("rootview_Treasure").GetComponent<rootview_Treasure>().Onclick_ReturnFromMap();
		
		m_Audio.PlayBGM(AudioManager.THEMA.MORNING);

		gameObject.SetActive(false);
	}
	
	private void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
	{
		// Row indexes outside 0 to count-1 are ignored.
		if (arg_Real < 0 || arg_Real > TreasureManager.GetTreasureCount() - 1)
		{
			return;
		}

		view_TreasureUnit containner = m_List.transform.GetChild(arg_Wrap).GetComponent<view_TreasureUnit>();
		
		TreasureInfo data = TreasureManager.GetInfoByIndex(arg_Real);
		
		// dots
		if (arg_Real == 0)
		{
			containner.SetDotsActive(false);
		}
		else
		{
			containner.SetDotsActive(true);
			containner.SetDots((arg_Real % 2), (data.m_State == TreasureState.AVAILABLE || data.m_State == TreasureState.EXPLORING));
		}
		
		// Even indexes get SetPos(true) and odd ones false; for example, index 3 gets false.
		containner.SetPos((arg_Real % 2) == 0);
		containner.SetInfo(data);
	}
}
