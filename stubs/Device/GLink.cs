// Stand-in for the community cafe SDK's GLink: counts the requests to open the cafe's home.
public class GLink
{
	static readonly GLink instance = new GLink();

	public int executeHomeCount;

	public static GLink sharedInstance()
	{
		return instance;
	}

	public void executeHome()
	{
		executeHomeCount++;
	}
}
