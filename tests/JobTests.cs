using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Table;

/// <summary>One test for each job the game does.</summary>
public class JobTests
{
	[Fact]
	public void mainMenu_firstStartFadesAndReloads_playOpensTheDifficultyMenu_escapeQuits()
	{
		restartApp(true);
		Host.loadLevel(0);
		MenuMain first = find<MenuMain>("MenuMain");
		Assert.True(exists("InstantFade"));
		wait(1);
		// A different MenuMain instance after one second means the main menu level was loaded
		// again, and InstantFade must be gone by then.
		Assert.NotSame(first, find<MenuMain>("MenuMain"));
		Assert.False(exists("InstantFade"));

		wait(1.5f);
		click("Play");
		waitFor(() => exists("MenuDifficulty"), 3);
		wait(1.2f);

		// Level 0 is loaded afresh so that Escape reaches a main menu. A single held frame counts
		// as a key-down, since Escape was not held the frame before.
		Host.loadLevel(0);
		Host.holdKey(KeyCode.Escape);
		Assert.True(Host.quitRequested);
		// The flag is static, and runSeconds runs no frames while it is set, so it must be cleared
		// before any later wait can move the game on.
		Host.quitRequested = false;
	}

	[Fact]
	public void difficultyMenu_showsAndSavesTheFaceAndHelp_startsTheGame_cancelGoesBack()
	{
		restartApp(false);
		Prefs.playerPhotoId = 3;
		Host.loadLevel(1);
		wait(2);
		Assert.Equal(3, find<UIPanelManager>("Faces").CurrentPanel.index);
		Assert.Equal(0, find<UIStateToggleBtn>("Help").StateNum);

		click("Forward");
		click("Help");
		click("Expert");
		Assert.Equal(4, Prefs.playerPhotoId);
		Assert.False(Prefs.showTutorial);
		// The chosen difficulty is kept in a private static field of AI, so it is read here
		// through reflection.
		Assert.Equal(AI.DIFFICULTY.Expert, typeof(AI).GetField("ms_curDifficulty", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
		waitFor(() => exists("GameController"), 3);
		wait(1.2f);

		restartApp(false);
		Host.loadLevel(1);
		wait(2);
		click("Cancel");
		waitFor(() => exists("MenuMain"), 3);
		wait(1.2f);

		restartApp(false);
		Host.loadLevel(1);
		wait(2);
		Host.holdKey(KeyCode.Escape);
		Host.holdKey(KeyCode.Escape);		// held for two frames: one fade back
		// On the second frame Host still has Escape as last frame's key, so GetKeyDown is false
		// while GetKey stays true. Only one Fade object may exist.
		Assert.Single(all("Fade"));
		waitFor(() => exists("MenuMain"), 3);
		wait(1.2f);
	}

	[Fact]
	public void tableSetUp_everySeatHasAPassThreeFaresAndThreeCards()
	{
		HashSet<string> clips = new HashSet<string>();
		startTable(false, AI.DIFFICULTY.Expert, delegate() {
			foreach (AudioSource src in find<GameController>("GameController").gameObject.GetComponents<AudioSource>())
				if (src.isPlaying)
					clips.Add(src.clip.name);
		});
		// xUnit's Subset takes the superset first, so token1, token2 and token3 must all have been
		// heard; other clips may have played too.
		Assert.Subset(clips, new HashSet<string> { "token1", "token2", "token3" });
		List<string> names = all("PassName").ConvertAll(go => go.GetComponent<SpriteText>().Text);
		Assert.Equal(4, names.Count);
		Assert.Equal("[#ffffff]You", player.gameObject.GetComponentInChildren<SpriteText>().Text);
		Assert.Equal(4, new HashSet<string>(names).Count);
		foreach (string seat in new[] { "PlayerHand", "OppHand0", "OppHand1", "OppHand2" })
		{
			Hand h = hand(seat);
			Assert.Equal(3, fares(seat));
			Assert.Equal(3, h.numCardsAtHand);
			for (int i = 0; i < 3; ++i)
				Assert.Equal(h == player ? h.cardsAtHand[i].cardId : -1, h.cardsAtHand[i].GetComponent<PackedSprite>().frame);
		}
		Assert.Equal(1, waste);
		// 1 card on the waste, 39 in the stock and 4 seats of 3 cards make up the 52-card pack.
		Assert.Equal(39, stock);
	}

	[Fact]
	public void aTurn_thePlayerTakesAndThrows_thenEachOpponentInTurn()
	{
		startTable(false, AI.DIFFICULTY.Expert);
		click("onClickedCard0");
		wait(0.6f);
		Assert.Equal(3, player.numCardsAtHand);

		click("Stock");
		wait(0.6f);
		Assert.Equal(4, player.numCardsAtHand);
		Assert.Equal(38, stock);
		Card thrown = player.cardsAtHand[1];
		click("onClickedCard1");
		wait(0.6f);
		Assert.Equal(3, player.numCardsAtHand);
		Assert.Same(thrown, find<Deck>("Waste").topCard);
		Assert.Equal(thrown.cardId, thrown.GetComponent<PackedSprite>().frame);

		List<string> movers = new List<string>();
		// Records each opponent when its hand reaches 4 cards, skipping a repeat of the last name,
		// until the Stop button shows. The list must then read seat 0, 1 and 2 in that order.
		waitFor(() => {
			foreach (string opp in new[] { "OppHand0", "OppHand1", "OppHand2" })
				if (hand(opp).numCardsAtHand == 4 && (movers.Count == 0 || movers[movers.Count - 1] != opp))
					movers.Add(opp);
			return !find<UIButton>("Stop").IsHidden();
		}, 20);
		Assert.Equal(new[] { "OppHand0", "OppHand1", "OppHand2" }, movers);
		// With every hand back at 3 cards, the stock and waste plus the 12 cards in hands still
		// count 52.
		Assert.Equal(52, stock + waste + 12);
		Assert.Equal(3, hand("OppHand2").numCardsAtHand);

		click("Waste");
		wait(0.6f);
		Assert.Equal(4, player.numCardsAtHand);
		click("onClickedCard0");
		wait(0.6f);
	}

	[Fact]
	public void quitWhileAnOpponentsCardMoves_theNextTableFromTheDifficultyMenuPlaysOn()
	{
		startTable(false, AI.DIFFICULTY.Casual);
		click("Stock");
		click("onClickedCard3");
		wait(0.5f);
		click("Quit");
		waitFor(() => exists("MenuDifficulty"), 3);
		wait(2);
		click("Casual");
		waitFor(() => exists("Stock") && waste == 1, 30);
		wait(0.6f);

		// Stock is clicked on each check until the player holds 4 cards, so the click lands once
		// the player's turn comes round.
		waitFor(() => Program.click("Stock") && player.numCardsAtHand == 4, 30);
		wait(0.6f);
		Card taken = player.cardsAtHand[3];
		Assert.Equal(taken.cardId, taken.GetComponent<PackedSprite>().frame);
		click("onClickedCard0");
		waitFor(() => hand("OppHand2").numCardsAtHand == 4, 20);
		waitFor(() => Program.click("Stock") && player.numCardsAtHand == 4, 20);
		wait(0.6f);
	}

	[Fact]
	public void stoppingTheBus_endsTheRoundAfterALap_theLastLosesAFare_thenANewDeal()
	{
		startTable(false, AI.DIFFICULTY.Expert);
		playRound(SPADES_31, new Dictionary<string, int[]> { { "OppHand0", LOW_4 }, { "OppHand1", HEARTS_31 }, { "OppHand2", DIAMONDS_20 } });
		waitFor(() => places().Count == 4, 20);
		Assert.Equal(4, all("ScoreInfo(Clone)").Count);
		// The scores 31, 31, 20 and 4 give places 0, 0, 1 and 3. The two 31s share 0, the 20 comes
		// next at 1, and the single lowest takes 3.
		Assert.Equal(new[] { 0, 0, 1, 3 }, places());
		waitFor(() => fares("OppHand0") == 2, 5);
		// Only OppHand0, with 4 points, loses a fare; the other three seats keep 3 each, 9 in all.
		Assert.Equal(9, fares("PlayerHand") + fares("OppHand1") + fares("OppHand2"));

		waitFor(() => !exists("PlaceInfo(Clone)") && waste == 1 && player.numCardsAtHand == 3, 60);
		wait(0.6f);
		Assert.Equal(39, stock);
	}

	[Fact]
	public void gameEnd_thePlayerWithNoFaresLoses()
	{
		startTable(false, AI.DIFFICULTY.Expert);
		player.giveOutOneFare();
		wait(1);
		player.giveOutOneFare();
		wait(1);
		playRound(LOW_4, new Dictionary<string, int[]> { { "OppHand0", SPADES_31 }, { "OppHand1", HEARTS_31 }, { "OppHand2", DIAMONDS_20 } });
		waitFor(() => tutorialPanel == "YouLose", 20);
		wait(1);
		for (int i = 0; i < 3; ++i)
			player.takeNextBusFare(i);		// fares taken again after all three were given out
		wait(1);
		// With three fares back, giving one out returns false and leaves the seat with 2.
		Assert.False(player.giveOutOneFare());
		wait(1);
		Assert.Equal(2, fares("PlayerHand"));
		click("Next");
		waitFor(() => exists("MenuDifficulty"), 3);
		wait(1.2f);
	}

	[Fact]
	public void gameEnd_opponentsWithNoFaresLeaveWithTheirCards_thePlayerWins()
	{
		startTable(false, AI.DIFFICULTY.Expert);
		string[] opps = { "OppHand0", "OppHand1", "OppHand2" };
		// Each opponent gives out two of its three fares, so one more lost round puts it out of
		// the game with no cards.
		foreach (string opp in opps)
		{
			hand(opp).giveOutOneFare();
			wait(1);
			hand(opp).giveOutOneFare();
			wait(1);
		}
		for (int left = 0; left < 3; ++left)
		{
			Dictionary<string, int[]> cards = new Dictionary<string, int[]>();
			for (int i = left; i < 3; ++i)
				cards[opps[i]] = i == left ? LOW_4 : HEARTS_31;
			playRound(SPADES_31, cards);
			waitFor(() => hand(opps[left]).numCardsAtHand == 0, 20);
			if (left < 2)
			{
				// The seats still dealt are the player and the 2 - left remaining opponents: 3
				// after the first round and 2 after the second. The stock then holds 51 - 9 = 42
				// or 51 - 6 = 45.
				int seats = 3 - left;
				waitFor(() => waste == 1 && player.numCardsAtHand == 3 && stock == 51 - 3 * seats, 60);
				Assert.Equal(seats, all("BusPass(Clone)").Count);
				wait(0.6f);
			}
		}
		waitFor(() => tutorialPanel == "YouWin", 10);
	}

	[Fact]
	public void tutorial_leadsThroughItsSteps_eachTipOnce_noneAfterANewRoundOrWithHelpOff()
	{
		startTable(false, AI.DIFFICULTY.Expert);
		Assert.Equal("nothing", tutorialPanel);
		takeAndThrow("Stock", 3);
		Assert.Equal("nothing", tutorialPanel);
		bool done = false;
		Prefs.showTutorial = true;
		// Turning the tutorial on and sending the event directly shows its panel at once.
		find<Tutorial>("Tutorial").onEvent(Tutorial.EVENT.PlayerTookFromDeck, delegate() { done = true; });
		Assert.Equal("PlayerTookFromDeck", tutorialPanel);
		Assert.True(done);		// no Next is shown to wait for

		// With true, the table opens on Welcome, and four Next clicks step through Welcome1 to
		// Welcome4, after which Next is hidden.
		startTable(true, AI.DIFFICULTY.Expert);
		Assert.Equal("Welcome", tutorialPanel);
		for (int i = 1; i <= 4; ++i)
		{
			click("Next");
			Assert.Equal("Welcome" + i, tutorialPanel);
		}
		Assert.True(find<UIButton>("Next").IsHidden());
		waitFor(() => Program.click("Stock") && player.numCardsAtHand == 4, 5);
		Assert.Equal("PlayerTookFromDeck", tutorialPanel);
		wait(0.6f);
		click("onClickedCard3");
		wait(0.6f);
		Assert.Equal("PlayerWastedCard", tutorialPanel);
		wait(3);
		Assert.Equal(3, hand("OppHand0").numCardsAtHand);		// the opponents wait for Next
		click("Next");
		waitFor(() => tutorialPanel == "FirstTimeStopBtn", 20);
		click("Next");
		Assert.Equal("nothing", tutorialPanel);

		click("Stop");
		Assert.Equal("StoppedTheBusMe", tutorialPanel);
		click("Next");
		takeAndThrow("Stock", 3);
		Assert.Equal("nothing", tutorialPanel);
		waitFor(() => tutorialPanel == "RoundOver", 20);
		click("Next");
		waitFor(() => tutorialPanel == "NewRound", 30);
		click("Next");
		// Next on the NewRound panel turns the tutorial off in Prefs, so the following lap shows
		// no tip.
		Assert.False(Prefs.showTutorial);
		takeAndThrow("Stock", 3);
		waitFor(() => !find<UIButton>("Stop").IsHidden(), 20);
		Assert.Equal("nothing", tutorialPanel);
	}

	[Fact]
	public void soundAndMusicToggles_followThePreferences()
	{
		startTable(false, AI.DIFFICULTY.Expert);
		AudioSource[] sources = find<GameController>("GameController").gameObject.GetComponents<AudioSource>();
		// The fourth AudioSource plays from the start, and it is the one the Music toggle stops
		// and starts again.
		Assert.True(sources[3].isPlaying);
		click("Music");
		Assert.False(Prefs.playMusic);
		Assert.False(sources[3].isPlaying);
		click("Music");
		Assert.True(Prefs.playMusic);
		Assert.True(sources[3].isPlaying);

		click("Sounds");
		Assert.False(Prefs.playSounds);
		wait(0.5f);
		click("Stock");
		// With sounds off, clicking Stock must start no source other than the music one.
		Assert.DoesNotContain(sources, s => s != sources[3] && s.isPlaying);
		click("Sounds");
		Assert.True(Prefs.playSounds);
		Assert.Contains(sources, s => s.isPlaying && s.clip.name == "click");
		wait(0.6f);
		click("onClickedCard3");
		wait(0.6f);
	}
}
