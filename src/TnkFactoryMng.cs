/// <summary>
/// The Tnk offerwall session. Its rewards reach the game through GameManager.AdTnkReward, with
/// the station being paid in TnkAd.EventHandler.stationsName.
/// </summary>
public class TnkFactoryMng {

	private static TnkFactoryMng instance;

	public bool started = false;

	public static TnkFactoryMng GetInstance() {
		if(instance == null)
			instance = new TnkFactoryMng();
		return instance;
	}

	/// <summary>Starts the session once a game; no station is being paid yet.</summary>
	public void TnkStart() {
		if(started)
			return;
		started = true;
		TnkAd.EventHandler.stationsName = string.Empty;
	}
}
