using UnityEngine;
using VELROVIK.ShareDataFormat;

// A balloon over the town carrying a friend's accepted help (sschd_City CheckHelpList fills one per entry).
public class BalloonPresent : MonoBehaviour
{
	/// <summary>
	/// The accepted-help entry this balloon stands for.
	/// </summary>
	public UserFriendMandAcceptHelpList m_HelpList;
}
