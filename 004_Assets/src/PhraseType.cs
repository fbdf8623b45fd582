// StringBeforeDownloadingAssets 의 문구 번호 (0: 인터넷 연결 실패, 1: 앱 업데이트 필요)
public enum PhraseType
{
	NETWORK_STATE_BAD = 0,
	NETWORK_STATE_NEED_CLIENT_UPDATE = 1,
}
