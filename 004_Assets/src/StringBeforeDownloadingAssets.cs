/*
 * Holds a fixed table of 38 Korean user-facing messages, keys 0 to 37, built in code rather than
 * read through LocalDBManager. Initialize fills it once, and later calls return at once.
 * GetMessage reads by key, and its PhraseType overload casts the enum to int, so PhraseType values
 * must match these keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class StringBeforeDownloadingAssets
{
	public static Dictionary<int, string> m_dic_Messages = null;

	public static void Initialize()
	{
		// This guard makes Initialize idempotent; until it has run, GetMessage fails on the null
		// dictionary.
		if(m_dic_Messages != null) return;

		m_dic_Messages = new Dictionary<int, string>();

		m_dic_Messages.Add(0, "인터넷에 연결하지 못했습니다.\n 확인 버튼을 누르면 재접속합니다.");
		m_dic_Messages.Add(1, "버전이 맞지 않습니다.\n 앱 업데이트가 필요합니다.");
		m_dic_Messages.Add(2, "콘텐츠를 다운로드 받습니다.\nWi-Fi가 아닐 경우\n데이터 요금이 발생할 수 있습니다.\n확인 버튼을 누르면 다운로드를 시작합니다.");
		// Keys 3, 11, 18, 28, 33 and 34 carry a {0} slot to be filled with string.Format.
		m_dic_Messages.Add(3, "{0} 파일은 받을 수 없습니다.\n다시 받기 버튼을 눌러 파일을 다시 받을 수 있습니다.");
		m_dic_Messages.Add(4, "콘텐츠 다운로드 중");
		m_dic_Messages.Add(5, "다운로드가 오랫동안 되지 않으면\n다시 받기 버튼을 눌러주세요.");
		m_dic_Messages.Add(6, "다시받기");
		m_dic_Messages.Add(7, "오류가 발생하였습니다.");
		m_dic_Messages.Add(8, "서버 접속에 실패하였습니다.");
		m_dic_Messages.Add(9, "서버에 연결할 수 없습니다.\n네트워크 상태를 확인하신 후 다시 시도하여 주십시오.");
		m_dic_Messages.Add(10, "서버 상태가 불안정하여 접속에 실패하였습니다.\n잠시 후 다시 시도하여 주십시오.");
		m_dic_Messages.Add(11, "오류가 발생하였습니다.\n Code : {0}");
		m_dic_Messages.Add(12, "서버에 연결할 수 없습니다.\n잠시 후 다시 시도하여 주십시오.");
		m_dic_Messages.Add(13, "서버 점검 중입니다.");
		m_dic_Messages.Add(14, "업데이트 버전이 존재합니다.\n업데이트를 위해 스토어로 이동합니다.");
		m_dic_Messages.Add(15, "새로운 패치가 존재합니다.\n다운로드를 위해 메인 화면으로 돌아갑니다.");
		m_dic_Messages.Add(16, "서버 동기화에 오류가 발생하였습니다.\n확인을 누르시면 메인 화면으로 돌아갑니다.");
		m_dic_Messages.Add(17, "비정상적인 계정입니다.\n메인 화면의 '문의하기'를 통해 문의해주시기 바랍니다.");
		m_dic_Messages.Add(18, "요청이 실패하였습니다.\n Code: {0}");
		m_dic_Messages.Add(19, "요청이 실패하였습니다.\n잠시 후 다시 시도하여 주십시오.");
		m_dic_Messages.Add(20, "접속 권한이 만료된 계정입니다.");
		m_dic_Messages.Add(21, "정지된 계정입니다.\n메인 화면의 '문의하기'를 통해 문의해주시기 바랍니다.");
		m_dic_Messages.Add(22, "이미 연동된 계정입니다.");
		m_dic_Messages.Add(23, "이미 존재하는 이름입니다.\n다른 이름을 사용해주세요.");
		m_dic_Messages.Add(24, "아이디 인증 중 오류가 발생하였습니다.\n잠시 후 다시 시도하여 주십시오.");
		m_dic_Messages.Add(25, "연동된 계정이 없습니다.");
		m_dic_Messages.Add(26, "사용 정지된 계정입니다.");
		m_dic_Messages.Add(27, "비정상적인 데이터가 확인되었습니다.\n메인 화면의 '문의하기'를 통해 문의해주시기 바랍니다.");
		m_dic_Messages.Add(28, "서버 동기화에 오류가 발생하였습니다.\n Code: {0}");
		m_dic_Messages.Add(29, "사용할 수 없는 특수문자가 포함되어 있습니다.");
		m_dic_Messages.Add(30, "사용할 수 없는 관리인이름입니다.");
		m_dic_Messages.Add(31, "계정 생성에 실패하였습니다.\n다시 시도하여 주십시오.");
		m_dic_Messages.Add(32, "이미 연동이 완료된 계정입니다.");
		m_dic_Messages.Add(33, "요청이 정상적으로 처리되지 않았습니다.\n Code : {0}");
		m_dic_Messages.Add(34, "요청 처리에 실패하였습니다.\n Code : {0}");
		m_dic_Messages.Add(35, "사용할 수 없는 마을이름입니다.");
		m_dic_Messages.Add(36, "네");
		m_dic_Messages.Add(37, "아니요");
	}

	public static string GetMessage(int Key)
	{
		// An unknown key throws KeyNotFoundException; it does not return null.
		return m_dic_Messages[Key];
	}
	public static string GetMessage(PhraseType Key) { return GetMessage((int)Key); }
}
