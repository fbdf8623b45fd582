// Stand-in for the Naver Cafe SDK (GLink, GLinkNaverId): there is no cafe to open.
public class GLink
{
	static readonly GLink s_Instance = new GLink();
	public static GLink sharedInstance() { return s_Instance; }
	public void executeHome() { }
	public void executeArticlePostWithImage(string imagePath) { }
}

public class GLinkNaverId
{
	static readonly GLinkNaverId s_Instance = new GLinkNaverId();
	public static GLinkNaverId sharedInstance() { return s_Instance; }
	public void getProfile() { }
}
