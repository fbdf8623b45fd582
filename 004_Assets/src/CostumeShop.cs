/*
 * Handles the costume shop building. A click outside a friend visit resets the zoom and glides the
 * camera onto the shop, and the iTween completion opens the costume view. SwitchQuest drives the
 * shop's new-item marker.
 */
using UnityEngine;

public class CostumeShop : MonoBehaviour
{
	public void OnClick_MainCollider()
	{
		GameObject t_Undisposables  = GameObject.Find("Undisposables");		
		MakeCity_Friend MakeCity_Friend = ObjectFinder.Seek(t_Undisposables, "MakeCity_Friend").GetComponent<MakeCity_Friend>();
		
		
		if(MakeCity_Friend.m_FriendInvite)
		{
			return;
		}
		
		
		GameObject t_globaltouchenvethandler = GameObject.Find("GlobalTouchEventHandler");
		globaltouchenvethandler_City t_GlobalTouchEventHandler = t_globaltouchenvethandler.GetComponent<globaltouchenvethandler_City>();
		t_GlobalTouchEventHandler.prop_ZoomFactor = 1f;
		
		GameObject t_Cam = GameObject.Find("cam_Main");

		float t_Dist = Vector2.Distance((Vector2)t_Cam.transform.position, (Vector2)gameObject.transform.position);
		// Duration scales with distance at 0.001 s per unit, so 500 units takes 0.5 s; the camera
		// stops 90 units above the shop.
		float t_Time = t_Dist * 0.001f;
		iTween.MoveTo(t_Cam, iTween.Hash("x", transform.position.x, "y", transform.position.y+90, "time", t_Time, "oncompletetarget", gameObject, "oncomplete", "OnComplete_CamFocus"));
		
	
	}
	
	public void OnComplete_CamFocus()
	{
		GameObject t_UI  = GameObject.Find("UI");		
		rootview_Costume RootviewCostume = ObjectFinder.Seek(t_UI, "rootview_Costume").GetComponent<rootview_Costume>();
		RootviewCostume.Show();
	}
	
	
	public void SwitchQuest(bool arg_Active)
	{
		if(arg_Active)
		{
			bool t_NewMark =false;
			// Any avatar part whose PlayerPrefs flag, "costume_" plus the part name, equals 1
			// turns the new icon on; if none does, it is turned off.
			foreach (SpineHelper.AvatarPart value in System.Enum.GetValues(typeof(SpineHelper.AvatarPart))) 
			{
				if(PlayerPrefs.GetInt(string.Format("{0}_{1}", "costume", value.ToString() )) == 1)
				{
					t_NewMark = true;
					break;
				}
			}
			
			NewManager.SetNewIcon(NewManager.Type.COSTUME, t_NewMark);
		}
		else
		{
			GameObject t_New = ObjectFinder.Seek(gameObject, "New");
			t_New.SetActive(false);
		}
	}
}
