using UnityEngine;

public class view_Illust : MonoBehaviour {

	public UIWrapContent m_wcontent_This;

	int Count;
	int Total;

	SQLiteQuery m_Data;

	//running once when game started
	void Start () {

		//get query for object(Illustartion)'s total count 

		SQLiteQuery q = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Illust_PlantBook","1=1",false,"count(uid) count");
		q.Step();

		// Integer division sets minIndex. For example, 23 rows give -(23/5 - 2) = -2.
		Total = q.GetInteger("count");
		m_wcontent_This = GetComponent<UIWrapContent>();

		//connect with initializing function
		m_wcontent_This.onInitializeItem = CreateIllust;


		//set 'minIndex' of wrap content will contain 'illust_row' object
		// illust_row=total/5 
		m_wcontent_This.minIndex = -(q.GetInteger("count")/5-2);
	}

	public void OpenIllust()
	{
		m_wcontent_This = GetComponent<UIWrapContent>();	// the tab may open before Start ran (the window was hidden)
		//connect with initializing function
		m_wcontent_This.onInitializeItem = CreateIllust;
	}



	public void CreateIllust (GameObject arg_This, int wrapIndex, int realIndex)
	{
		//make counting realIndex positive value
		Count = realIndex;
		// Wrap indices are 0 or negative, so this makes the row number positive.
		if(Count !=0)
			Count = -Count;

		//get parent object to create child
		GameObject obj = ObjectFinder.Seek(this.gameObject, string.Format("row{0}",wrapIndex));

		// Each row fills five children of "row{wrapIndex}". The uid is row*5 + i+1, so row 2
		// covers uids 11 to 15. This expects consecutive uids starting at 1.
		for (int i =0; i<5; i++) 
		{
			//get query from sqlite
			SQLiteQuery q = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Illust_PlantBook",string.Format("uid = {0}",Count*5+(i+1)),false,"uid","title","artist","filename");
			q.Step();

			//set object name into uid
			obj.transform.GetChild(i).gameObject.name = q.GetInteger("uid").ToString();
			
			//update sprite for every children
			ObjectFinder.Seek (obj.transform.GetChild (i).gameObject, "img_Illust").GetComponent<UISprite> ().spriteName = "illust_thumb";
			
			//update contents for every children
			ObjectFinder.Seek (obj.transform.GetChild (i).gameObject, "lbl_Job").GetComponent<UILabel> ().text = q.GetString ("title");
			q.Release();
		}
	}
	//overlapped on illust cell
	public void OnClickIllust(GameObject obj)
	{

	}
}
