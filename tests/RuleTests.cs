/*
 * Checks single rules of the game: hand scores, places and lost fares, whose turn it is, the bus
 * route, opponents' names and photos, the action repeater and the opponent AI. Most tests start a
 * table, put chosen cards into hands or onto the decks, then call game methods or click buttons.
 * They assert on the results and on what the scene shows. The score helper sets a hand, has it
 * show its score and returns the points.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Table;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests
{
	static int score(Hand _hand, params int[] _ids)
	{
		setCards(_hand, _ids);
		int result = _hand.showYourScore();
		wait(0.5f);
		return result;
	}

	[Fact]
	public void handScore_threeOfAKindIs30_elseTheBestSuitsSum_aceElevenFacesTen()
	{
		startTable(false, AI.DIFFICULTY.Expert);
		// The ace (11) plus the king (10) in spades give 21. The queen of hearts is another suit,
		// so it is left out and its card is faded.
		Assert.Equal(21, score(player, card(Card.SUITE.SPADES, 1), card(Card.SUITE.SPADES, 13), card(Card.SUITE.HEARTS, 12)));
		PackedSprite info = all("ScoreInfo(Clone)")[0].GetComponent<PackedSprite>();
		Assert.Equal((int)Card.SUITE.SPADES, info.frame);
		Assert.Equal("21", info.gameObject.GetComponentInChildren<SpriteText>().Text);
		Assert.Equal(Constants.CARD_FADED_ALPHA, player.cardsAtHand[2].GetComponent<PackedSprite>().color.a, 3);

		// Three sevens score 30 rather than a suit sum, shown with the THREE_OF_A_KIND frame and
		// no number.
		Assert.Equal(30, score(player, card(Card.SUITE.CLUBS, 7), card(Card.SUITE.DIAMONDS, 7), card(Card.SUITE.HEARTS, 7)));
		info = all("ScoreInfo(Clone)")[1].GetComponent<PackedSprite>();
		Assert.Equal((int)Card.SUITE.THREE_OF_A_KIND, info.frame);
		Assert.Equal("", info.gameObject.GetComponentInChildren<SpriteText>().Text);

		Assert.Equal(4, score(player, LOW_4));
		Assert.Equal(20, score(hand("OppHand1"), CLUBS_20));
		Assert.Equal(new[] { (int)Card.SUITE.CLUBS, 20 }, hand("OppHand1").calculateCurrentScore());
	}

	[Fact]
	public void places_equalScoresShareAPlace_aUniqueLastLosesAFare_aTiedBottomLosesNone()
	{
		startTable(false, AI.DIFFICULTY.Expert);
		playRound(SPADES_31, new Dictionary<string, int[]> { { "OppHand0", CLUBS_20 }, { "OppHand1", DIAMONDS_20 }, { "OppHand2", LOW_4 } });
		waitFor(() => places().Count == 4, 20);
		// Scores 31, 20, 20 and 4 give places 0, 1, 1 and 3, and the single lowest, OppHand2,
		// loses a fare.
		Assert.Equal(new[] { 0, 1, 1, 3 }, places());
		waitFor(() => fares("OppHand2") == 2, 5);

		startTable(false, AI.DIFFICULTY.Expert);
		playRound(SPADES_31, new Dictionary<string, int[]> { { "OppHand0", HEARTS_31 }, { "OppHand1", LOW_4 }, { "OppHand2", LOW_4 } });
		waitFor(() => places().Count == 4, 20);
		// With 31, 31, 4 and 4 the bottom is a tie at place 1, so nobody loses a fare and all 12
		// stay, 3 per seat.
		Assert.Equal(new[] { 0, 0, 1, 1 }, places());
		waitFor(() => !exists("PlaceInfo(Clone)") && waste == 1 && player.numCardsAtHand == 3, 60);
		Assert.Equal(12, all("Fare(Clone)").Count);
		wait(0.6f);
	}

	[Fact]
	public void turns_thePlayerActsOnlyInTheirTurn_theStopButtonFromTheSecondTurn_nobodyAfterTheEnd()
	{
		startTable(false, AI.DIFFICULTY.Expert);
		UIButton stop = find<UIButton>("Stop");
		Assert.True(stop.IsHidden());
		click("Stock");
		click("Waste");
		wait(0.6f);
		Assert.Equal(4, player.numCardsAtHand);
		// Only one take per turn: the Waste click after Stock changes neither the hand nor the
		// waste.
		Assert.Equal(1, waste);
		click("onClickedCard3");
		wait(0.6f);
		click("onClickedCard2");
		click("Stock");
		wait(0.6f);
		Assert.Equal(3, player.numCardsAtHand);
		// After the throw the turn has passed, so the later card and Stock clicks change nothing.
		Assert.Equal(2, waste);

		waitFor(() => Program.click("Stop"), 20);
		Assert.False(stop.IsHidden());
		Assert.False(stop.controlIsEnabled);
		Assert.Equal(UIButton.CONTROL_STATE.OVER, stop.controlState);
		// Once pressed, Stop stays visible but disabled, held in the OVER state and placed at stop
		// 0's x.
		Assert.Equal(find<TheBus>("Bus").getStopWorldPosition(0).x, stop.transform.position.x, 3);
		takeAndThrow("Stock", 3);
		waitFor(() => exists("ScoreInfo(Clone)"), 20);
		int stockBefore = stock;
		click("Stock");
		Assert.Equal(3, player.numCardsAtHand);
		Assert.Equal(stockBefore, stock);
		waitFor(() => !exists("PlaceInfo(Clone)") && waste == 1 && player.numCardsAtHand == 3, 60);
		wait(0.6f);
	}

	[Fact]
	public void busRoute_stopsLieOnItsFourSides_theBusDrivesForwardAndCallsBackOnArrival()
	{
		startTable(false, AI.DIFFICULTY.Expert);
		TheBus bus = find<TheBus>("Bus");
		Vector3[] stops = new Vector3[4];
		for (int i = 0; i < 4; ++i)
			stops[i] = bus.getStopWorldPosition(i);
		// Stops 0 to 3 lie on the bottom, left, top and right sides: y -24.5, x -44, y 23.5 and x
		// 44.
		Assert.Equal(-24.5f, stops[0].y, 3);
		Assert.Equal(-44f, stops[1].x, 3);
		Assert.Equal(23.5f, stops[2].y, 3);
		Assert.Equal(44f, stops[3].x, 3);
		Assert.Equal(stops[0].x, bus.transform.position.x, 3);

		int arrived = 0;
		bus.moveToStop(2, delegate() { ++arrived; });
		wait(0.5f);
		Assert.Equal(0, arrived);
		wait(0.6f);
		// The move to stop 2 takes between 0.5 and 1.1 s, and the bus comes to rest 0.5 above the
		// stop's y.
		Assert.Equal(1, arrived);
		Assert.Equal(stops[2].x, bus.transform.position.x, 3);
		Assert.Equal(stops[2].y + 0.5f, bus.transform.position.y, 3);
		bus.moveToStop(2, delegate() { ++arrived; });
		// A move to the stop the bus is already on calls back at once.
		Assert.Equal(2, arrived);

		bool passedRightSide = false;
		bus.moveToStop(1, delegate() { ++arrived; });
		// From stop 2 (top) to stop 1 (left), the bus goes forward through the right side at x 44
		// rather than the short way.
		waitFor(() => { passedRightSide |= Mathf.Abs(bus.transform.position.x - 44) < 0.01f; return arrived == 3; }, 2);
		Assert.True(passedRightSide);
		Assert.Equal(stops[1].y + 0.5f, bus.transform.position.y, 3);

		bus.setShiftedStopNo(2);
		Vector3 shifted = bus.getStopWorldPosition(2);
		Assert.Equal(23.5f, shifted.y, 3);
		// Shifting stop 2 moves it along the top to a larger x, and resetShiftedStop puts it back.
		Assert.True(shifted.x > stops[2].x);
		bus.resetShiftedStop();
		Assert.Equal(stops[2].x, bus.getStopWorldPosition(2).x, 3);
	}

	[Fact]
	public void prefs_opponentsGetUniqueNamesAndPhotos_neverThePlayers()
	{
		restartApp(false);
		Assert.Equal("[#ffffff]You", Prefs.giveMeName(0, true));
		for (int n = 0; n < 20; ++n)
			foreach (bool isMale in new[] { true, false })
			{
				Prefs.playerPhotoId = isMale ? 5 : 2;
				Assert.Equal(isMale ? 5 : 2, Prefs.giveMePhoto(0, isMale));
				HashSet<string> names = new HashSet<string>();
				HashSet<int> photos = new HashSet<int> { Prefs.playerPhotoId };
				for (int seat = 1; seat <= 3; ++seat)
				{
					Assert.True(names.Add(Prefs.giveMeName(seat, isMale)));
					int photo = Prefs.giveMePhoto(seat, isMale);
					Assert.True(photos.Add(photo));
					// Opponents' photos never repeat the player's, and they fall in 4 to 7 for
					// males and 0 to 3 for females.
					Assert.InRange(photo, isMale ? 4 : 0, isMale ? 7 : 3);
				}
			}
	}

	[Fact]
	public void repeatAction_callsTheGivenTimesAfterTheDelay_thenDoneOnceAPeriodLater()
	{
		restartApp(false);
		List<string> calls = new List<string>();
		// The checks at 0.9, 1.1, 2.1 and 2.6 s bracket a first call near 1.0 s and then one every
		// 0.5 s: call 0 at 1.0, calls 1 and 2 by 2.0, and done at 2.5.
		Utils.repeatAction(Constants.REPEATER_ID_HAND, delegate(int i) { calls.Add("" + i); }, delegate() { calls.Add("done"); }, 3, 0.5f, 1.0f);
		wait(0.9f);
		Assert.Empty(calls);
		wait(0.2f);
		Assert.Equal(new[] { "0" }, calls);
		wait(1.0f);
		Assert.Equal(new[] { "0", "1", "2" }, calls);
		wait(0.5f);
		Assert.Equal(new[] { "0", "1", "2", "done" }, calls);
		wait(2);
		Assert.Equal(4, calls.Count);
	}

	[Fact]
	public void ai_takesWhatRaisesItsSuit_throwsTheLowestOutside_stopsAtTheBar_andStraysByDifficulty()
	{
		startTable(false, AI.DIFFICULTY.Expert);
		AI ai = new AI(find<GameController>("GameController"));
		Hand opp = hand("OppHand0");
		Deck wasteDeck = find<Deck>("Waste");
		int h4 = card(Card.SUITE.HEARTS, 4), h5 = card(Card.SUITE.HEARTS, 5), h9 = card(Card.SUITE.HEARTS, 9), c2 = card(Card.SUITE.CLUBS, 2);

		setCards(opp, SPADES_31);
		wasteDeck.topCard.cardId = card(Card.SUITE.SPADES, 2);
		find<Deck>("Stock").topCard.cardId = c2;
		ai.takeCard(0, null);
		// Holding SPADES_31, the opponent passes over the two of spades on the waste and takes
		// from the stock, 39 to 38, then throws the club two it drew.
		Assert.Equal(38, stock);
		ai.wasteCard(0, 6, false, null);
		Assert.Equal(c2, wasteDeck.topCard.cardId);
		Assert.True(find<UIButton>("Stop").IsHidden());

		setCards(opp, h4, h5, c2);
		wasteDeck.topCard.cardId = h9;
		ai.takeCard(0, null);
		// The four and five of hearts plus the nine taken from the waste raise hearts to 18, and
		// the club two is thrown.
		Assert.Equal(h9, opp.cardsAtHand[3].cardId);
		ai.wasteCard(0, 2, true, null);
		Assert.Equal(c2, wasteDeck.topCard.cardId);
		Assert.True(find<UIButton>("Stop").IsHidden());		// 18 is under the second turn's bar

		setCards(opp, h4, h5, h9);
		ai.takeCard(0, null);
		ai.wasteCard(0, 3, true, null);
		Assert.False(find<UIButton>("Stop").IsHidden());		// but not the third's
		Assert.False(find<UIButton>("Stop").controlIsEnabled);

		Assert.Equal(0, strays(ai, AI.DIFFICULTY.Expert, 30));
		Assert.True(strays(ai, AI.DIFFICULTY.Regular, 100) > 0);
		Assert.True(strays(ai, AI.DIFFICULTY.Casual, 30) > 0);
	}

	// how often the opponent takes from the stock when the waste's card would raise its suit
	static int strays(AI _ai, AI.DIFFICULTY _difficulty, int _tries)
	{
		AI.setCurrentDifficulty(_difficulty);
		Hand opp = hand("OppHand2");
		int found = 0;
		for (int i = 0; i < _tries; ++i)
		{
			setCards(opp, card(Card.SUITE.HEARTS, 4), card(Card.SUITE.HEARTS, 5), card(Card.SUITE.CLUBS, 2));
			find<Deck>("Waste").topCard.cardId = card(Card.SUITE.HEARTS, 9);
			int before = stock;
			_ai.takeCard(2, null);
			// A smaller stock means the opponent passed over the nine of hearts that would raise
			// its hearts to 18.
			if (stock < before)
				++found;
			_ai.wasteCard(2, 1, false, null);
		}
		return found;
	}
}
