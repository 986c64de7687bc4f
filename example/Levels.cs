/*
 * Registers one builder per level index with Host, and each builder creates the level's cameras,
 * sprites, buttons, panels and decks through small factory helpers, then stores them in the fields
 * of the level's main script. The helpers stack: place makes a named object at a point with one
 * component, sprite sizes it, wire gives a button a fixed size, its callback and a collider, and
 * toggle, deck and panels build on these. Buttons reach their script by method name, so each name
 * passed must exist on the script given.
 */
using System;
using UnityEngine;

/// <summary>
/// Unity's part that scenes would play: builds each level's objects and sets the fields the
/// scripts use. The menus' elements start hidden and fly in; prefabs are kept out of the scene.
/// </summary>
public static class Levels
{
	public static void register()
	{
		// These indices are what Host.loadLevel takes; Program starts with level 0.
		Host.registerLevel(0, buildMainMenu);
		Host.registerLevel(1, buildDifficultyMenu);
		Host.registerLevel(2, buildTable);
	}

	static void buildMainMenu()
	{
		Console.WriteLine("level 0");
		MenuMain menu = new GameObject("MenuMain").AddComponent<MenuMain>();
		menu.m_cams = new Camera[] { camera("MainCamera") };

		UIButton play = button("Play", 30, -25, menu, "onClickedPlay");
		PackedSprite highlight = sprite("PlayHighlight", 30, -25, 20, 14);
		// The highlight becomes a child of the play button and starts hidden; it is not passed to
		// hidden, so it stays out of m_elements.
		highlight.transform.parent = play.transform;
		highlight.Hide(true);
		menu.m_playBtnCollider = play.GetComponent<BoxCollider>();
		menu.m_playHighlight = highlight;
		// Three elements, as many as Constants.MENU_MAIN_ELEMS has entries.
		menu.m_elements = hidden(sprite("Title", 0, 25, 80, 20), sprite("BusPicture", -40, -10, 30, 15), play);
	}

	static void buildDifficultyMenu()
	{
		Console.WriteLine("level 1");
		MenuDifficulty menu = new GameObject("MenuDifficulty").AddComponent<MenuDifficulty>();
		menu.m_cams = new Camera[] { camera("MainCamera") };

		// Eight panels named Face0 to Face7, all at one spot; Back and Forward wrap, so MoveBack
		// from Face0 gives (0 + 8 - 1) % 8 = 7.
		menu.m_panelManagerFaces = panels("Faces", -50, -10, 8, delegate(int i) { return "Face" + i; });
		// With no script a click only cycles the state, Ticked to Unticked and back, and calls
		// nothing.
		menu.m_chkShowHelp = toggle("Help", -50, 20, null, null, "Ticked", "Unticked");
		// Eight elements, as many as Constants.MENU_DIFF_ELEMS has entries.
		menu.m_elements = hidden(sprite("ChooseTitle", 0, 40, 80, 12), menu.m_chkShowHelp,
			button("Casual", 40, 20, menu, "onClickedDiffCasual"), button("Regular", 40, 0, menu, "onClickedDiffRegular"),
			button("Expert", 40, -20, menu, "onClickedDiffExpert"), button("Cancel", 0, -40, menu, "onClickedCancel"),
			button("Back", -70, -10, menu.m_panelManagerFaces, "MoveBack"), button("Forward", -30, -10, menu.m_panelManagerFaces, "MoveForward"));
	}

	static void buildTable()
	{
		Console.WriteLine("level 2");
		GameObject goCtrl = new GameObject("GameController");
		for (int i=0 ; i<4 ; ++i)
			goCtrl.AddComponent<AudioSource>();		// the last one plays the music
		GameController ctrl = goCtrl.AddComponent<GameController>();
		ctrl.m_spriteManagerRef = goCtrl.AddComponent<SpriteManager>();
		Camera camMain = camera("MainCamera");
		Camera camBus = camera("BusCamera");
		ctrl.m_cams = new Camera[] { camMain, camBus };

		Tutorial tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
		tutorial.m_btnNext = button("Next", 0, 14, tutorial, "onBtnNext");
		// Panel i takes the name of the Tutorial.EVENT member whose value is i, and "Welcome" plus
		// i when no member has that value.
		tutorial.m_tutPnlManager = panels("TutorialPanels", 0, 20, 14, delegate(int i) {
			return Enum.IsDefined(typeof(Tutorial.EVENT), i) ? ((Tutorial.EVENT)i).ToString() : "Welcome" + i; });
		ctrl.m_ctrlTutorial = tutorial;

		PackedSprite card = sprite("Card", 0, 0, 12, 18);
		card.gameObject.AddComponent<Card>();
		// Deck.initStock copies this prefab once per card id.
		GameObject cardPrefab = prefab(card);
		// A non-null script gives the pile a button and BoxCollider, which Deck.initColliderSize
		// later resizes.
		ctrl.m_deckStock = deck<Deck>("Stock", -9, 0, cardPrefab, false, ctrl, "onClickedDeckStock");
		ctrl.m_deckWaste = deck<Deck>("Waste", 9, 0, cardPrefab, true, ctrl, "onClickedDeckWaste");
		// The shuffle piles get no script, so they have neither a button nor a BoxCollider.
		ctrl.m_decksForShuffle = new DeckShuffle[] { deck<DeckShuffle>("ShuffleLeft", -24, 0, cardPrefab, false, null, null),
													 deck<DeckShuffle>("ShuffleRight", 24, 0, cardPrefab, false, null, null) };
		// With a null target wire stores a null method name, so this prefab's clicks call nothing.
		ctrl.m_cardButtonPrefab = prefab(button("CardButton", 0, 0, null, null));

		TheBus bus = sprite("Bus", 0, 0, 8, 4).gameObject.AddComponent<TheBus>();
		bus.m_camBus = camBus;
		bus.m_camMain = camMain;
		ctrl.m_bus = bus;
		ctrl.m_btnStopTheBus = button("Stop", 0, 0, ctrl, "onClickedStop");

		// withText hangs a SpriteText named ScoreText under the sprite.
		ctrl.m_infoScorePrefab = prefab(withText(sprite("ScoreInfo", 0, 0, 10, 6), "ScoreText"));
		ctrl.m_infoPlacePrefab = prefab(sprite("PlaceInfo", 0, 0, 8, 8));
		ctrl.m_busPassPrefab = prefab(withText(sprite("BusPass", 0, 0, 24, 16), "PassName"));
		ctrl.m_photoPrefab = prefab(sprite("Photo", 0, 0, Constants.PHOTO_SIZE.x, Constants.PHOTO_SIZE.y));
		ctrl.m_farePrefab = prefab(sprite("Fare", 0, 0, 3, 3));

		ctrl.m_btnSoundsToggle = toggle("Sounds", -70, 44, ctrl, "onSoundToggle", "On", "Off");
		ctrl.m_btnMusicToggle = toggle("Music", -58, 44, ctrl, "onMusicToggle", "On", "Off");
		ctrl.m_quitPanelManager = panels("QuitPanel", 70, 44, 1, delegate(int i) { return "QuitQuestion"; });
		// Placed at the quit panel's spot and shown from the start.
		button("Quit", 70, 44, ctrl, "loadDiffMenu");		// the quit panel's yes
	}

	static Camera camera(string _name)
	{
		GameObject go = new GameObject(_name);
		go.transform.position = new Vector3(0, 0, -10);
		Camera cam = go.AddComponent<Camera>();
		// A view 100 units high, the size Constants' table layout is laid out for.
		cam.orthographicSize = 50;
		return cam;
	}

	/// <summary>
	/// The object is positioned before the component is added, at z = 0.
	/// </summary>
	static T place<T>(string _name, float _x, float _y) where T : Component, new()
	{
		GameObject go = new GameObject(_name);
		go.transform.position = new Vector3(_x, _y, 0);
		return go.AddComponent<T>();
	}

	static PackedSprite sprite(string _name, float _x, float _y, float _width, float _height)
	{
		PackedSprite ps = place<PackedSprite>(_name, _x, _y);
		ps.width = _width;
		ps.height = _height;
		return ps;
	}

	static UIButton button(string _name, float _x, float _y, MonoBehaviour _script, string _method)
	{
		return wire(place<UIButton>(_name, _x, _y), _script, _method);
	}

	static UIStateToggleBtn toggle(string _name, float _x, float _y, MonoBehaviour _script, string _method, params string[] _states)
	{
		UIStateToggleBtn btn = wire(place<UIStateToggleBtn>(_name, _x, _y), _script, _method);
		btn.states = _states;
		return btn;
	}

	static T wire<T>(T _btn, MonoBehaviour _script, string _method) where T : UIButton
	{
		// Every button, toggle and pile button gets this same 20 by 14 size.
		_btn.width = 20;
		_btn.height = 14;
		_btn.scriptWithMethodToInvoke = _script;
		_btn.methodToInvoke = _method;
		_btn.gameObject.AddComponent<BoxCollider>();
		return _btn;
	}

	static UIPanelManager panels(string _name, float _x, float _y, int _count, Func<int, string> _panelName)
	{
		UIPanelManager pm = place<UIPanelManager>(_name, _x, _y);
		pm.panels = new UIPanel[_count];
		for (int i=0 ; i<_count ; ++i)
		{
			pm.panels[i] = place<UIPanel>(_panelName(i), _x, _y);
			pm.panels[i].index = i;
			// Each panel is created at the manager's point and then made its child.
			pm.panels[i].transform.parent = pm.transform;
		}
		return pm;
	}

	static T deck<T>(string _name, float _x, float _y, GameObject _cardPrefab, bool _isFaceUp, MonoBehaviour _script, string _method) where T : Deck, new()
	{
		T d = place<T>(_name, _x, _y);
		d.m_cardPrefab = _cardPrefab;
		d.m_isCardFaceUp = _isFaceUp;
		if (_script != null)
			wire(d.gameObject.AddComponent<UIButton>(), _script, _method);
		return d;
	}

	static SpriteRoot withText(SpriteRoot _sprite, string _textName)
	{
		// The text is placed at (0, -4) in the world before parenting; the sprites passed here sit
		// at the origin, so it ends 4 units below them.
		SpriteText text = place<SpriteText>(_textName, 0, -4);
		text.transform.parent = _sprite.transform;
		return _sprite;
	}

	static GameObject prefab(Component _root)
	{
		// The same object is returned, so callers keep a reference to what Host made a prefab.
		Host.makePrefab(_root.gameObject);
		return _root.gameObject;
	}

	static GameObject[] hidden(params SpriteRoot[] _elements)
	{
		GameObject[] gos = new GameObject[_elements.Length];
		for (int i=0 ; i<_elements.Length ; ++i)
		{
			// The returned objects keep the argument order, which the menus' element tables rely
			// on to match entries.
			_elements[i].Hide(true);
			gos[i] = _elements[i].gameObject;
		}
		return gos;
	}
}
