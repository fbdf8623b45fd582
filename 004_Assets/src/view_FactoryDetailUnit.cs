/*
 * Shows one requirement row: an icon kept at its laid-out size, a text label, and frame and label
 * styles chosen by whether the amount is enough. SetColor overrides the text colour afterwards.
 */
using UnityEngine;

public class view_FactoryDetailUnit : MonoBehaviour
{
	
	public void SetInfo(string arg_SpriteName, string arg_Text, bool arg_Enough)
	{
		//Icon
		ObjectFinder.Seek(this.gameObject,new string[]{"spr_Resource"}).GetComponent<UISprite>().spriteName = arg_SpriteName;
		UISprite _Sprite = ObjectFinder.Seek(this.gameObject,new string[]{"spr_Resource"}).GetComponent<UISprite>();
		// The size is saved and restored so MakePixelPerfect picks up the new sprite but does not
		// change the slot's layout size.
		int width = _Sprite.width;
		int height = _Sprite.height;
		_Sprite.MakePixelPerfect();
		_Sprite.width = width;
		_Sprite.height = height;
		//Text
		ObjectFinder.Seek(this.gameObject,new string[]{"lbl_Normal"}).GetComponent<UILabel>().text = arg_Text;
		//Frame
		ObjectFinder.Seek(this.gameObject,new string[]{"frame_Normal"}).GetComponent<UISprite>().spriteName = (arg_Enough)?"UI_slot_00_00":"UI_slot_00_01";
		ObjectFinder.Seek(this.gameObject,new string[]{"frame_Label"}).GetComponent<UISprite>().spriteName = (arg_Enough)?"UI_rect_type_07_00":"UI_rect_type_07_01";
		// Text is black when the amount is enough and red when it is short.
		ObjectFinder.Seek(this.gameObject,new string[]{"lbl_Normal"}).GetComponent<UILabel>().color = (arg_Enough)?Color.black : Color.red;
		
	}
	
	public void SetColor(Color arg_Color)
	{
		ObjectFinder.Seek(this.gameObject,new string[]{"lbl_Normal"}).GetComponent<UILabel>().color = arg_Color;
	}
	
	public void SetFrame(string arg_SpriteName)
	{
	}
}
