using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static and shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as a player would, through the levels the example builds.
/// </summary>
static class Table
{
	/// <summary>
	/// As after the app restarts: no saved preferences, no tips shown yet, and nothing pending in
	/// Utils, whose queues would otherwise still hold the moves of a table a test left mid-turn.
	/// </summary>
	public static void restartApp(bool _isFirstStart)
	{
		Levels.register();
		Host.quitRequested = false;
		PlayerPrefs.DeleteAll();
		Prefs.IsCardAnimSpeedFast = false;
		typeof(Tutorial).GetField("m_shownTips", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new bool[14]);
		typeof(MenuMain).GetField("m_firstTime", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, _isFirstStart);
		foreach (GameObject go in Host.objects)
			if (go.name == "Fade")
				UnityEngine.Object.Destroy(go);
		Utils.dropPending();
	}

	/// <summary>The table after the deal, with the player to move.</summary>
	public static void startTable(bool _showTutorial, AI.DIFFICULTY _difficulty, Action _eachStep = null)
	{
		restartApp(false);
		Prefs.showTutorial = _showTutorial;
		Prefs.playerPhotoId = 0;
		AI.setCurrentDifficulty(_difficulty);
		Host.loadLevel(2);
		waitFor(() => { if (_eachStep != null) _eachStep(); return exists("Stock") && find<Deck>("Waste").numCards == 1; }, 30);
		wait(0.6f);
	}

	public static void wait(float _seconds) { Host.runSeconds(_seconds); }

	public static void waitFor(Func<bool> _isDone, float _maxSeconds)
	{
		for (float t = 0; !_isDone(); t += 0.1f)
		{
			Assert.True(t < _maxSeconds, "timed out");
			Host.runSeconds(0.1f);
		}
	}

	public static bool exists(string _name) { return Host.objects.Exists(go => go.name == _name); }
	public static List<GameObject> all(string _name) { return Host.objects.FindAll(go => go.name == _name); }
	public static T find<T>(string _name) where T : class { return Host.objects.Find(go => go.name == _name).GetComponent<T>(); }

	public static Hand hand(string _name) { return find<Hand>(_name); }
	public static Hand player { get { return hand("PlayerHand"); } }
	public static int stock { get { return find<Deck>("Stock").numCards; } }
	public static int waste { get { return find<Deck>("Waste").numCards; } }
	public static string tutorialPanel
	{
		get { UIPanel p = find<UIPanelManager>("TutorialPanels").CurrentPanel; return p == null ? "nothing" : p.gameObject.name; }
	}

	/// <summary>A card's id from its suit and number (1 the ace, 11 to 13 the jack, queen and king).</summary>
	public static int card(Card.SUITE _suit, int _number) { return (int)_suit * 13 + _number - 1; }
	public static readonly int[] SPADES_31 = { card(Card.SUITE.SPADES, 1), card(Card.SUITE.SPADES, 13), card(Card.SUITE.SPADES, 12) };
	public static readonly int[] HEARTS_31 = { card(Card.SUITE.HEARTS, 1), card(Card.SUITE.HEARTS, 13), card(Card.SUITE.HEARTS, 12) };
	public static readonly int[] CLUBS_20 = { card(Card.SUITE.CLUBS, 13), card(Card.SUITE.CLUBS, 12), card(Card.SUITE.DIAMONDS, 2) };
	public static readonly int[] DIAMONDS_20 = { card(Card.SUITE.DIAMONDS, 13), card(Card.SUITE.DIAMONDS, 12), card(Card.SUITE.HEARTS, 2) };
	public static readonly int[] LOW_4 = { card(Card.SUITE.CLUBS, 2), card(Card.SUITE.DIAMONDS, 3), card(Card.SUITE.HEARTS, 4) };

	/// <summary>Gives the hand's first cards these ids.</summary>
	public static void setCards(Hand _hand, params int[] _ids)
	{
		for (int i = 0; i < _ids.Length; ++i)
			_hand.cardsAtHand[i].cardId = _ids[i];
	}

	public static void click(string _name) { Assert.True(Program.click(_name), "no shown, enabled button " + _name); }

	/// <summary>Takes from the deck as soon as the game lets the player, then throws card _throw.</summary>
	public static void takeAndThrow(string _deck, int _throw)
	{
		waitFor(() => Program.click(_deck) && player.numCardsAtHand == 4, 30);
		wait(0.6f);
		click("onClickedCard" + _throw);
		wait(0.6f);
	}

	/// <summary>
	/// Plays a round to its scores: a turn, then the player stops the bus on the next, keeping
	/// the given cards, and each opponent still in has its cards as the scores are read.
	/// </summary>
	public static void playRound(int[] _player, Dictionary<string, int[]> _opps)
	{
		takeAndThrow("Stock", 3);
		waitFor(() => Program.click("Stop"), 30);
		waitFor(() => Program.click("Stock") && player.numCardsAtHand == 4, 30);
		setCards(player, _player);
		wait(0.6f);
		click("onClickedCard3");
		waitFor(() => exists("ScoreInfo(Clone)"), 30);
		foreach (KeyValuePair<string, int[]> opp in _opps)
			setCards(hand(opp.Key), opp.Value);
	}

	/// <summary>The frames of the shown place infos, 0 for the first place, 3 for the last.</summary>
	public static List<int> places()
	{
		List<int> frames = all("PlaceInfo(Clone)").ConvertAll(go => go.GetComponent<PackedSprite>().frame);
		frames.Sort();
		return frames;
	}

	public static int fares(string _hand)
	{
		return all("Fare(Clone)").FindAll(go => go.transform.parent.parent == hand(_hand).transform).Count;
	}
}
