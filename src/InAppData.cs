/// <summary>
/// What the diamond packs sold after a rebirth give, by the rebirth rating (0 upward): the pack
/// grows with the rating.
/// </summary>
public class InAppData {

	private static InAppData instance;

	public static InAppData GetInstance() {
		if(instance == null)
			instance = new InAppData();
		return instance;
	}

	public int RebirthRatingPotionCount(int rating) {
		return 1000 * (rating + 1);
	}

	public int RebirthRatingStonCount(int rating) {
		return 200 * (rating + 1);
	}

	public int RebirthRatingHStonCount(int rating) {
		return 5 * (rating + 1);
	}
}
