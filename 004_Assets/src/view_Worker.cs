/*
 * Fills a worker card's child widgets from the worker's row in the local database, and sets its
 * working highlight and visibility. Every call finds the children by name through
 * ObjectFinder.Seek, so these names must match the object's hierarchy.
 */
using UnityEngine;

public class view_Worker : MonoBehaviour {
    /**
     *    @brief 작업자 Uid를 설정하는 함수.
     */
    public void SetUid(int arg_Uid) {
        ObjectFinder.Seek(gameObject, "spr_Worker").GetComponent<UISprite>().spriteName = arg_Uid.ToString();

        // The uid also names the worker sprite above, so one number selects both the image and the
        // row.
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Worker", string.Format("uid = {0}", arg_Uid), false, "name", "condition1", "condition2", "condition3", "description");
        // Step moves to the row that the getters below read.
        query.Step();

        ObjectFinder.Seek(gameObject, "lbl_Name").GetComponent<UILabel>().text = query.GetString("name");
        ObjectFinder.Seek(gameObject, "lbl_Desc").GetComponent<UILabel>().text = query.GetString("description");
        ObjectFinder.Seek(gameObject, "lbl_Condition").GetComponent<UILabel>().text = ConditionChecker.GetDescription(query);
        
        // Release comes only after every read of the query, including the condition text.
        query.Release();
    }

    /**
     *    @brief 작업 중 여부를 표시하는 함수.
     */
    public void SetWorking(bool arg_Working) {
        ObjectFinder.Seek(gameObject, "icon_Badge").SetActive(arg_Working);
        // A working worker shows the OrangeShine frame, and an idle one shows Skyblue.
        ObjectFinder.Seek(gameObject, "frame_Unsliced").GetComponent<UISprite>().spriteName = arg_Working == true ? "OrangeShine" : "Skyblue";
    }

    /**
     *    @brief 표시 요소들의 활성화 여부를 설정하는 함수.
     */
    public void SetActive(bool arg_Active) {
        // lbl_Condition is not in this list, so its visibility stays as it is.
        ObjectFinder.Seek(gameObject, "frame_Unsliced").SetActive(arg_Active);
        ObjectFinder.Seek(gameObject, "spr_Worker").SetActive(arg_Active);
        ObjectFinder.Seek(gameObject, "lbl_Name").SetActive(arg_Active);
        ObjectFinder.Seek(gameObject, "lbl_Desc").SetActive(arg_Active);
        ObjectFinder.Seek(gameObject, "icon_Badge").SetActive(arg_Active);
    }
}
