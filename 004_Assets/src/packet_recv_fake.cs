// sschd_City.oncomplete_LoadMapInfo / oncomplete_LoadTileMap 의 매개변수 형식 (내용 없음)
public class packet_recv_fake_RequestMapInfo
{
}

/// <summary>
/// Holds no fields, so an instance of it carries nothing to read.
/// </summary>
public class packet_recv_fake_RequestMapTile
{
}
