/*
 * Shows a short NPC speech box. Awake resolves the label and icon, so it must run before Setting.
 * Setting reads dialogue rows for a uid from the local SQLite database into scratch lists and
 * picks one row at random. It sends a state event to the given behavior tree, fills the label and
 * icon, then clears the lists. A coroutine then waits two seconds, resets the talk flag on
 * matching Mandrake objects when requested, and hides the box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime;

public class TalkBoxManager : MonoBehaviour
{
	#region define
	/// <summary>
	/// Chooses the dialogue source: FRIEND_MAND reads FriendHelpDialogue, and any other value reads
	/// the per-uid talk table.
	/// </summary>
	public enum TABLE
	{
		USER_MAND,
		FRIEND_MAND,
	}
	#endregion
	#region Prop
	private AssetResourcePool m_ResourcePool;
	private List<string> m_Dialogue = new List<string>();
	private List<string> m_Animation = new List<string>();
	#endregion

	#region ObjReferance
	private UILabel m_desc;
	private UISprite m_Icon;
	#endregion
	#region ETC
	private int m_Uid;
	private bool Mandrakes = false;
	#endregion
	#region MonoBehaviour
	private void Awake()
	{
		m_ResourcePool = Undisposables.m_ResourcePool;
		m_desc = ObjectFinder.Seek( gameObject, "view_npctalk", "lbl_desc").GetComponent<UILabel>();
		m_Icon = ObjectFinder.Seek( gameObject, "view_npctalk", "img_npc_icon").GetComponent<UISprite>();
	}
	#endregion
	/// <summary>
	/// level is only used on the non-friend path, as an upper bound for the level lookup.
	/// </summary>
	public void Setting( BehaviorTree obj, TABLE table, int uid, bool mandrakes, int level = 0)
	{
		Mandrakes = mandrakes;
		m_Uid = uid;
		if( table == TABLE.FRIEND_MAND )
		{
			SQLiteQuery query = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "FriendHelpDialogue", string.Format("mand_id={0}", uid), false, "count(mand_id) count");
			query.Step();
			int max = query.GetInteger("count");
			query.Release();

			query = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "FriendHelpDialogue", string.Format("mand_id={0}", uid), false, "*");
			int count = 0;
			while(query.Step())
			{
				m_Dialogue.Add( query.GetString( "dialogue"));
				++count;
			}
			query.Release();
			// The int overload excludes the upper bound, so three rows give rand 0, 1 or 2; with
			// no rows rand is 0 and indexing the empty list throws.
			int rand = UnityEngine.Random.Range(0, count);
			// The friend path always sends "happy" regardless of which line was picked.
			obj.SendEvent<object>("evt_ChangeState", "happy");
			m_desc.text = TextConvertor.Reserved_Word(m_Dialogue[rand]);
		}
		else
		{
			// Finds the highest level at or below the given level; for rows at levels 1, 3 and 5
			// with level 4, max is 3.
			SQLiteQuery query = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, DBWrapper.GetMandTalkTableName(m_Uid), string.Format("mand_id = {0} and level <= {1}", uid, level), false, "max(level) max");
			query.Step();
			int max = query.GetInteger("max");
			query.Release();

			// Reads every row at exactly that level, keeping each dialogue paired with its
			// animation by list index.
			query = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, DBWrapper.GetMandTalkTableName(m_Uid), string.Format("mand_id={0} and level={1}", uid, max), false, "dialogue", "animation");
			int count = 0;
			while(query.Step())
			{
				m_Dialogue.Add( query.GetString( "dialogue"));
				m_Animation.Add( query.GetString( "animation"));
				++count;
			}
			query.Release();
			int rand = UnityEngine.Random.Range(0, count);
			// The same rand indexes both lists, so the animation matches the displayed line.
			obj.SendEvent<object>("evt_ChangeState", m_Animation[rand]);
			m_desc.text = TextConvertor.Reserved_Word(m_Dialogue[rand]);
		}
		m_ResourcePool.SetSprite(m_Icon,AssetResourcePool.AtlasType.MAND_FACE, uid, false);
		// The lists persist between calls, so they are emptied here to keep the next Setting from
		// mixing in old rows.
		m_Dialogue.Clear();
		m_Animation.Clear();
		StartCoroutine(DestroyTalkbox());
	}
	IEnumerator DestroyTalkbox()
	{
		yield return new WaitForSeconds(2);
		if( Mandrakes == true )
		{
			// Every child under Objects/Characters/Mandrakes whose prop_UID equals the stored uid
			// gets m_Talk reset, not just the first match.
			Transform trans = ObjectFinder.Seek(  GameObject.Find("Objects"), "Characters", "Mandrakes").transform;
			for( int i = 0; i < trans.childCount; ++i )
			{
				var script = trans.GetChild(i).GetComponent<Mandrake>();
				if( m_Uid == script.prop_UID )
				{
					script.m_Talk = false;
				}
			}
		}
		// The box is deactivated rather than destroyed.
		gameObject.SetActive(false);
	}
}
