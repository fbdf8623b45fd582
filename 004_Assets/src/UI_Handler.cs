/*
 * Shows and hides a building handler panel with a main button group and an option group holding
 * inventory and sell buttons. Show activates the panel and re-enables its buttons. It then uses
 * the handler context and building type to choose which groups, icons and buttons are visible and
 * where they sit. Hide and Destory disable the buttons and play the hide animation, and only its
 * callback deactivates the panel or destroys the target. Every LateUpdate, ScaleRegularator
 * rescales both groups against the camera zoom.
 */
using Spine;
using UnityEngine;

public class Handler : MonoBehaviour
{
	private GameObject m_btn_Inventory		= null;
	private GameObject m_btn_Sell			= null;
	
	public enum HandlerType
	{
		MAP,
		STORE,
		INVENTORY,
	}
	
	private ScaleRegularator m_ScaleRegulator = null;
	
	// init
	private void Awake ()
	{
		m_btn_Inventory	= ObjectFinder.Seek(this.gameObject, "[group_option]", "btn_Inventory");
		m_btn_Sell		= ObjectFinder.Seek(this.gameObject, "[group_option]", "btn_Sell");
		// Built in Awake because LateUpdate calls it every frame. Its constructor looks up the
		// camera named cam_Main and both groups once.
		m_ScaleRegulator= new ScaleRegularator(this.gameObject);
	}
	
	// update
	private void LateUpdate ()
	{
		// 핸들러 스케일 조정
		m_ScaleRegulator.Update();
	}
	
	public void Show (HandlerType arg_HType, BuildingType arg_Type)
	{
		gameObject.SetActive(true);
		// Buttons are re-enabled here because Hide and Destory disable them before animating.
		ActiveButtons(true);
		
		switch (arg_HType)
		{
			case HandlerType.STORE:
			ObjectFinder.Seek(this.gameObject, "[group_option]").SetActive(false);
			ObjectFinder.Seek(this.gameObject, "[group_Main]", "[btn_confirm]", "img_icon").SetActive(true);
			break;
			
			case HandlerType.INVENTORY:
			ObjectFinder.Seek(this.gameObject, "[group_Main]", "[btn_confirm]", "img_icon").SetActive(false);
			
			switch (arg_Type)
			{
				case BuildingType.HOUSE:
				case BuildingType.FACTORY:
				ObjectFinder.Seek(this.gameObject, "[group_option]").SetActive(false);
				break;
				
				// The group stays hidden, but its 150 width, the hidden inventory button and the
				// centered sell button remain on the objects after this call.
				default:
				ObjectFinder.Seek(this.gameObject, "[group_option]").SetActive(false);
				ObjectFinder.Seek(this.gameObject, "[group_option]", "img_bg").GetComponent<UISprite>().width = 150;
				m_btn_Inventory.SetActive(false);
				m_btn_Sell.transform.localPosition = new Vector2(0, -30);
				break;
			}
			
			break;
			
			case HandlerType.MAP:
			ObjectFinder.Seek(this.gameObject, "[group_option]").SetActive(true);
			// Width 300 fits two buttons at x -50 and 50. HOUSE and FACTORY narrow it to 150 for
			// one button centered at x 0.
			ObjectFinder.Seek(this.gameObject, "[group_option]", "img_bg").GetComponent<UISprite>().width = 300;
			ObjectFinder.Seek(this.gameObject, "[group_Main]", "[btn_confirm]", "img_icon").SetActive(false);
			
			switch (arg_Type)
			{
				case BuildingType.HOUSE:
				case BuildingType.FACTORY:
				ObjectFinder.Seek(this.gameObject, "[group_option]", "img_bg").GetComponent<UISprite>().width = 150;
				m_btn_Sell.SetActive(false);
				m_btn_Inventory.transform.localPosition = new Vector2(0, -30);
				break;
				
				case BuildingType.TOWNHALL:
				ObjectFinder.Seek(this.gameObject, "[group_option]").SetActive(false);
				break;
				
				default:
				m_btn_Sell.SetActive(true);
				m_btn_Inventory.SetActive(true);
				
				m_btn_Sell.transform.localPosition			= new Vector2(50,	-30);
				m_btn_Inventory.transform.localPosition	= new Vector2(-50,	-30);
				break;
			}
			
			break;
		}
	}
	
	public void Hide ()
	{
		ActiveButtons(false);
		// The panel is deactivated only once the hide animation's callback fires.
		GetComponent<MapEditor_AnimationCallback>().Animate("hide", ()=>
		{
			gameObject.SetActive(false);
		});
	}
	
	public void Destory (GameObject arg_Target)
	{
		ActiveButtons(false);
		GetComponent<MapEditor_AnimationCallback>().Animate("hide", ()=>
		{
			// Only the target is destroyed after the animation, and the panel itself stays active.
			// A null target just plays the animation.
			if (arg_Target != null)
			{
				Destroy(arg_Target);
			}
		});
	}
	
	private void ActiveButtons (bool arg_Active)
	{
		m_btn_Inventory.GetComponent<UIButton>().enabled		= arg_Active;
		m_btn_Sell.GetComponent<UIButton>().enabled				= arg_Active;
		ObjectFinder.Seek(this.gameObject, "[group_Main]", "[btn_cancel]").GetComponent<UIButton>().enabled		= arg_Active;
		ObjectFinder.Seek(this.gameObject, "[group_Main]", "[btn_rotate]").GetComponent<UIButton>().enabled		= arg_Active;
		ObjectFinder.Seek(this.gameObject, "[group_Main]", "[btn_confirm]").GetComponent<UIButton>().enabled		= arg_Active;
	}
	
	// [Helper Class]
	// 핸들러 스케일 관리자
	private class ScaleRegularator
	{
		private Transform	m_tf_Main		= null;
		private Transform	m_tf_Camera		= null;
		
		private Transform	m_tf_view_GroupMain		= null;
		private Transform	m_tf_view_GroupOption	= null;
		
		public ScaleRegularator (GameObject arg_go_Handler)
		{
			m_tf_Main				= arg_go_Handler	.transform;
			m_tf_Camera				= GameObject.Find("cam_Main").transform;
			
			m_tf_view_GroupMain		= ObjectFinder.Seek(arg_go_Handler, "[group_Main]")	.transform;
			m_tf_view_GroupOption	= ObjectFinder.Seek(arg_go_Handler, "[group_option]")	.transform;
		}
		
		public void Update ()
		{
			Vector3 p1		= m_tf_view_GroupMain	.localPosition;
			Vector3 p2		= m_tf_view_GroupOption	.localPosition;
			float	fZoom	= m_tf_Camera.GetComponent<tk2dCamera>().ZoomFactor;
			// A ZoomFactor of 2 gives scale 0.5, so the groups shrink as the camera zooms in. A
			// zoom of 0 gives an infinite scale.
			float	fScale	= 1.0f / fZoom;
			
			m_tf_view_GroupMain		.localScale = new Vector3(fScale, fScale, 1);
			m_tf_view_GroupOption	.localScale = new Vector3(fScale, fScale, 1);
			// Y becomes -5 * (1 - scale): at scale 0.5 it is -2.5, and at scale 1 it is 0. The
			// previous y is discarded, and x and z are kept.
			m_tf_view_GroupOption	.localPosition = new Vector3(p2.x, -5f * (1.0f-fScale), p2.z);
		}
	}
}
