/*
 * Drives the shop through clicks on a new player and checks the diamond, potion and expendable
 * stock, the server's count of paid purchases, and the billing plugin's purchase and consume
 * request lists. Each test closes the start popups, then presses shop rows through Buy or buttons,
 * and confirms the notice dialog through Ok. Both helpers wait 1 s after the click so the purchase
 * and server exchange finish before the asserts. The request lists are static, so tests record
 * their counts first and compare against those offsets.
 */
using Prime31;
using Xunit;

// Job 23, the shop: a real-money purchase (billing, then the server's receipt check), items for
// diamonds or potions, and expendables for diamonds.
public class ShopTests
{
	/// <summary>
	/// The paid product in both purchase tests; its 110 matches the diamonds asserted after a
	/// granted purchase.
	/// </summary>
	const string Diamonds110 = "com.mobs.sword_diamond110";

	static GameInfoValue Info { get { return GameDatabase.GetInstance().gInfoValue; } }

	// A shop row as the shop's lists carry them, pressed as the start does.
	static void Buy(PurchaseTypeTag type, string product)
	{
		Play.Click(type, product);
		Play.Wait(1f);
	}

	static void Ok()
	{
		Play.Click(GameManager.notic_ok_button.gameObject);
		Play.Wait(1f);
	}

	[Fact]
	public void PaidPurchaseWhoseReceiptTheServerAcceptsGrantsTheProductAndIsConsumed()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			// Recorded before buying so that the index `consumed` picks out the request this
			// purchase adds.
			int consumed = GoogleIAB.consumeRequests.Count;
			// Both test hooks must be armed before the click: billing reports success, and the
			// server accepts the receipt.
			GoogleIAB.SimulatePurchaseSucceededForTest("token", "signature");
			play.Server.AcceptNextPurchaseForTest();
			Buy(PurchaseTypeTag.Cash, Diamonds110);
			Assert.Equal(110, Info.DiamondAll());
			Assert.Equal(1, play.Server.PlayerOf(play.UserId).Paid);
			Assert.Equal(Diamonds110, GoogleIAB.consumeRequests[consumed]);
		}
	}

	[Fact]
	public void PurchaseAnsweredUnpaidOrWithARefusedReceiptGrantsNothing()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			int asked = GoogleIAB.purchaseRequests.Count, consumed = GoogleIAB.consumeRequests.Count;
			Buy(PurchaseTypeTag.Cash, Diamonds110);
			// With no simulated success armed, the click only adds a purchase request.
			Assert.Equal(asked + 1, GoogleIAB.purchaseRequests.Count);

			GoogleIAB.SimulatePurchaseSucceededForTest("token", "signature");	// paid, but the server refuses the receipt
			Buy(PurchaseTypeTag.Cash, Diamonds110);
			Assert.Equal(asked + 2, GoogleIAB.purchaseRequests.Count);
			Assert.Equal(0, Info.DiamondAll());
			Assert.Equal(0, play.Server.PlayerOf(play.UserId).Paid);
			// An unchanged consume count shows that a refused receipt is never consumed.
			Assert.Equal(consumed, GoogleIAB.consumeRequests.Count);
		}
	}

	[Fact]
	public void ItemsForDiamondsOrPotionsAreRefusedWhenShortAndPaidFromTheStockOtherwise()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			string[] etc = DataTests.Table("etc_string");
			Buy(PurchaseTypeTag.G_Cash_Dia, "magic1day");
			// Even when short of diamonds, the confirm dialog opens; the refusal text appears only
			// after OK.
			Assert.Equal(ButtonTag.MagicFingerDiaBuy, GameManager.notic_ok_button.bt);
			Ok();
			Assert.Equal(etc[73], GameManager.lab_conf_info.text);	// not enough diamonds
			Assert.Equal(0, Info.DiamondAll());

			int price = GameDatabase.GetInstance().MagicFingerBuyDia("magic1day")[1];
			// The third argument sets the diamonds, so a price p stocked as p + 5 leaves exactly 5
			// after the purchase.
			Info.PSD_Save(0, 0, price + 5, 0, false);
			Buy(PurchaseTypeTag.G_Cash_Dia, "magic1day");
			Ok();
			Assert.Equal(5, Info.DiamondAll());

			Buy(PurchaseTypeTag.G_Cash_Potion, "com.mobs.sword_magicfinger1");
			// The potion purchase refuses at once, with no confirm dialog, so no Ok is pressed
			// here.
			Assert.Equal(etc[103], GameManager.lab_conf_info.text);	// not enough potions
			Info.PSD_Save(5000, 0, 0, 0, false);
			Buy(PurchaseTypeTag.G_Cash_Potion, "com.mobs.sword_magicfinger1");
			Assert.Equal(ButtonTag.FingerPotionBuy, GameManager.notic_ok_button.bt);
			Ok();
			Assert.Equal(1, Info.PotionAll());
			Assert.Equal("1", Play.Data("userData0", 15));	// the magic finger is the player's
		}
	}

	[Fact]
	public void ExpendableBoughtForDiamondsIsAddedToTheStock()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			Play.Click(ButtonTag.InAppExpendPopUpList, 0);
			Assert.True(Play.Field<ConsumeBuyList>(GameManager.gm, "InAppPopUp_expend0").gameObject.activeSelf);
			Play.Click(ButtonTag.ConsumeBuyMecanicConfirm, etcString: "com.mobs.sword_bossdungeonkey_5");
			Assert.Equal(ButtonTag.InAppExpendablesBuy, GameManager.notic_ok_button.bt);
			Ok();
			Assert.Equal(0, Info.CounsumItemCount(0));	// 100 diamonds short

			// Exactly 100 diamonds, so the stock drops to 0 and the _5 key product adds five to
			// item slot 0.
			Info.PSD_Save(0, 0, 100, 0, false);
			Play.Click(ButtonTag.ConsumeBuyMecanicConfirm, etcString: "com.mobs.sword_bossdungeonkey_5");
			Ok();
			Assert.Equal(0, Info.DiamondAll());
			Assert.Equal(5, Info.CounsumItemCount(0));
		}
	}
}
