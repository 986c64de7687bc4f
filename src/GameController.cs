using UnityEngine;

/**
*	Main game controller
*	This class take ownership of initial game preferences and components, start a new game, and utilities resources to
* instantiate sprites, show notifications, and draw correctly labels on screen.  
*/
public partial class GameController : MainScriptCommon {

	public SpriteManager		m_spriteManagerRef;		// ref for filling it below with references from all sprites

	public Tutorial				m_ctrlTutorial;			// we don't destroy it while playing

	public Deck					m_deckStock;			// face down
	public Deck					m_deckWaste;			// face up

	public DeckShuffle[]		m_decksForShuffle;		// face down affix to be drawn to temporary shuffle cards

	public GameObject			m_cardButtonPrefab;
	
	public TheBus				m_bus;					// bus part of final score

	public UIButton				m_btnStopTheBus;		

	public GameObject			m_infoScorePrefab;	// ref to text
	public GameObject			m_infoPlacePrefab;

	//imagery for designations at windows
	public GameObject			m_busPassPrefab;
	public GameObject 			m_photoPrefab;
	public GameObject			m_farePrefab;
	
	public UIStateToggleBtn 	m_btnSoundsToggle;  	// just a reference on a button's script to define which state to draw after the passing the level
	public UIStateToggleBtn		m_btnMusicToggle; 		// just a reference on a button's script to define which state to draw after the passing the level

	public UIPanelManager 		m_quitPanelManager;

	private Hand				m_playerHand;			// his name is always 'PlayerHand'
	private Hand[]				m_oppHands;				// their names are always 'OppHandX' where X goes from 0 to 2
	private int					m_numPlayers;

	public enum PLACE : byte{
		NONE,
		FIRST,
		SECOND,
		THIRD,
		LAST,
	}
	private int					m_whoStarts;
	private TheGame				m_curGame;

	private bool				m_holdForStoppedTutorial;
	private Utils.SimpleDelegate m_cbOnShownStoppedTutorial;

	private int[]				m_curRoundScores;		// at least just plane ints instead of each Hand a list of fares
	private PLACE[] 			m_curRoundPlaces;	 
	private PLACE				m_nextPlaceToShow;
	private int					m_numAlreadyShownPlaces;

	// PUBLIC FUNCTIONS

	public TheBus busRef{
		get{ return m_bus; }
	}

	public Hand getOppHandRef(int _oppNo){ // 0 for 1-st opp, not player himself 
		return m_oppHands[_oppNo];
	}

	public Card wasteTopCard{
		get{ return m_deckWaste.topCard; }
	}

	// PRIVATE FUNCTIONS
	
	private void Awake() {
		onAwakeCamResize();
	}
	
	private void Update(){
		onUpdateCamResize();
	}
	
	private void Start () {		// period of user responding

		Sounds.setAudioSourcesRef(gameObject.GetComponents<AudioSource>());

		m_btnStopTheBus.transform.position = Constants.BTN_STOP_POS;

		m_btnMusicToggle.SetToggleState( Prefs.playMusic ? "On" : "Off"); 
		m_btnSoundsToggle.SetToggleState( Prefs.playSounds ? "On" : "Off"); 
		Sounds.toggleBackgroundMusic();

		Utils.dropPending();
		Utils.setSPManagerRef(m_spriteManagerRef);
		
		// Initialisation is delayed so the scene's other components finish Start first.
		Invoke("init", 0.1f);	
	}

	// IO

	private void onClickedCard0(){
		onClickedPlayerCard(0);
	}
	private void onClickedCard1(){
		onClickedPlayerCard(1);
	}
	private void onClickedCard2(){
		onClickedPlayerCard(2);
	}
	private void onClickedCard3(){
		onClickedPlayerCard(3);
	}
	private void onClickedDeckWaste(){
		if( m_curGame.onPickedADeck() ){
			takeCard(m_playerHand, m_deckWaste);
			m_ctrlTutorial.onEvent(Tutorial.EVENT.PlayerTookFromDeck);
		}
	}
	private void onClickedDeckStock(){
		if( m_curGame.onPickedADeck() ){
			takeCard(m_playerHand, m_deckStock);
			m_ctrlTutorial.onEvent(Tutorial.EVENT.PlayerTookFromDeck);
		}
	}
	private void onClickedPlayerCard(int _cardNo){
		if( m_curGame.onPickedACard() ){
			wasteCard(m_playerHand, _cardNo, onCardWasted_continueTutorial);
		}
	}
	private void onCardWasted_continueTutorial(){
		m_ctrlTutorial.onEvent(Tutorial.EVENT.PlayerWastedCard, m_curGame.onPlayerDone);
	}

	public void onTutorialShowStopBtn(){
		m_ctrlTutorial.onEvent(Tutorial.EVENT.FirstTimeStopBtn);
	}

	private void onClickedStop(){
		onClickedStop(0);
	}
	/// <summary>
	/// Player number 0 is the human player, and 1 to 3 are opponents. The button moves to that
	/// player's stop and is locked so it can't be clicked again this round.
	/// </summary>
	private void onClickedStop(int _playerNo){
		
		Sounds.playSound(Sounds.MySoundClip.StopSignal);

		m_bus.setShiftedStopNo(_playerNo);
				
		m_btnStopTheBus.transform.position = m_bus.getStopWorldPosition(_playerNo);
		m_btnStopTheBus.Hide(false);
		m_btnStopTheBus.SetControlState(UIButton.CONTROL_STATE.OVER);
		m_btnStopTheBus.controlIsEnabled = false;

		m_curGame.onClickedStopTheBus(_playerNo);

		// The AI stays held through canAIContinue until the stop tutorial finishes. Only one
		// waiting callback is stored, so a later call replaces an earlier one.
		m_holdForStoppedTutorial = true;
		if( _playerNo == 0 ){
			m_ctrlTutorial.onEvent(Tutorial.EVENT.StoppedTheBusMe, onShownStoppedTutorial);
		} else {
			m_ctrlTutorial.onEvent(Tutorial.EVENT.StoppedTheBusOpp, onShownStoppedTutorial); 
		}

	}

	private void onShownStoppedTutorial(){
		m_holdForStoppedTutorial = false;
		if( m_cbOnShownStoppedTutorial != null ){
			m_cbOnShownStoppedTutorial();
			m_cbOnShownStoppedTutorial = null;
		}
	}

	// AI

	public bool canAIContinue(Utils.SimpleDelegate _cb){
		if( !m_holdForStoppedTutorial ){
			return true;
		}
		m_cbOnShownStoppedTutorial = _cb;
		return false;
	}

	public void moveTheBus(int _playerNo, Utils.SimpleDelegate _onMoved){
		Utils.moveBus(m_bus, _playerNo, _onMoved);
	}

	// process

	private void init(){

		m_curGame = new TheGame(this);

		setBtnStopTheBusVisibility(false);
		initDeck();

		m_ctrlTutorial.init();
		Invoke("continueInit", 0.1f);
	}

	private void continueInit(){
				
		float cardWidth = m_deckStock.getCardWidth();
		float cardHeight = m_deckStock.getCardHeight();
		
		m_deckStock.initColliderSize(cardWidth, cardHeight);
		m_deckWaste.initColliderSize(cardWidth, cardHeight);

		createElements(cardWidth, cardHeight);
		layoutElements();
		playOut();
	}

	private void nextRound(){
		m_ctrlTutorial.onEvent(Tutorial.EVENT.NewRound, onNextRoundAfterTutorial);
	}
	
	private void onNextRoundAfterTutorial(){
		Utils.repeatAction(Constants.REPEATER_ID_GAME, dissolveScore, dropCards, m_numPlayers, 0.3f, 0.3f);
	}
	
	private void dissolveScore(int _hand){
		getAHand(_hand).dissolveInfos();
	}

	/// <summary>
	/// The fast animation flag covers the whole gather and shuffle sequence. startNextRound sets it
	/// back.
	/// </summary>
	private void dropCards(){
		
		Prefs.IsCardAnimSpeedFast = true;
						
		// Each hand holds three cards, so 3 * m_numPlayers drops take one card from each hand in
		// turn until all are empty.
		Utils.repeatAction(Constants.REPEATER_ID_GAME, 
						  dropAllCardsAtHand, 
						  dropAllFromWaste,
						  3 * m_numPlayers, 
						  0.25f, 
						  1.5f);	
	}
	
	private void dropAllCardsAtHand(int _iter){
		
		Hand h = getAHand(_iter % m_numPlayers);
		dropCard(h, h.numCardsAtHand - 1);
	}
	
	private void dropAllFromWaste(){
		// The count is read when this call runs, after the hands are emptied, so every waste card
		// goes back.
		Utils.repeatAction(Constants.REPEATER_ID_GAME, 
						  returnNextCard, 
						  playShuffleAnim,
						  (int)m_deckWaste.numCards, 
						  0.2f, 
						  0.3f);
	}
	
	private void returnNextCard(int _iter){
		fromWasteBackToStock();
	}
		
	private void playShuffleAnim(){
		// Cards alternate between the two shuffle decks, so m_decksForShuffle needs at least two
		// entries.
		Utils.repeatAction(Constants.REPEATER_ID_GAME, 
						  sendCardToShuffle, 
						  playUnShuffleAnim,
						  (int)Constants.TOTAL_CARDS_NUM, 
						  0.04f, 
						  0.3f);
	}
	private void sendCardToShuffle(int _iter){
		m_decksForShuffle[_iter%2].receiveCard( m_deckStock.removeTopCard() );
	}
	
	private void playUnShuffleAnim(){
		Utils.repeatAction(Constants.REPEATER_ID_GAME, 
						  getCardFromShuffle, 
						  startNextRound,
						  (int)Constants.TOTAL_CARDS_NUM, 
						  0.04f,
						  0.35f );
	}
	private void getCardFromShuffle(int _iter){
		m_deckStock.receiveCard( m_decksForShuffle[_iter%2].removeTopCard(), false);
	}

	private void startNextRound(){
					
		Prefs.IsCardAnimSpeedFast = false;
		
		m_bus.resetShiftedStop();
		m_bus.moveToStop(m_whoStarts);
		
		m_btnStopTheBus.transform.position = Constants.BTN_STOP_POS;
		m_btnStopTheBus.Hide(true);
		m_btnStopTheBus.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		m_btnStopTheBus.controlIsEnabled = true;

		Invoke("reallyStartNextRound", 1.0f);
	}
	
	private void reallyStartNextRound(){
		// The stock is reset only after the bus and button animations have had a second to play.
		m_deckStock.resetStock();
		giveOutCards();
	}
	
	private void onPlayerLost(){
		Sounds.playSound(Sounds.MySoundClip.Place_last);
		m_ctrlTutorial.onEvent(Tutorial.EVENT.YouLose, loadDiffMenu);
	}

	private void onPlayerWon(){
		Sounds.playSound(Sounds.MySoundClip.Place_1st);
		m_ctrlTutorial.onEvent(Tutorial.EVENT.YouWin, loadDiffMenu);
	}

	// element management

	private void initDeck(){
		m_deckWaste.init();
		m_deckStock.initStock();
		for(int i=0; i<m_decksForShuffle.Length; i++){
			m_decksForShuffle[i].init();
		}
	}

	// layout

	private void createElements(float _cardWidth, float _cardHeight){
		m_playerHand = createHand("PlayerHand", true, 0);
		m_oppHands = new Hand[3];
		for(int i=0; i<3; i++){
			m_oppHands[i] = createHand("OppHand"+i, false, i+1);
		}
		m_numPlayers = 4;

		// The four card buttons are bound by name to onClickedCard0 to onClickedCard3. Those
		// methods must keep these names.
		for(int i=0; i<4; i++){
			GameObject go = (GameObject) Instantiate(m_cardButtonPrefab);

			Vector3 pos = Constants.HAND_PLAYER_POS;
			pos.x += i * _cardWidth * Constants.CARDS_PLAYER_SPACING;
			go.transform.Translate(pos);
			UIButton b = go.GetComponent<UIButton>();
			b.scriptWithMethodToInvoke = this;
			b.methodToInvoke = "onClickedCard" + i;
			b.GetComponent<BoxCollider>().size = new Vector3(_cardWidth, _cardHeight, 1.0f);
		}
	}	
	
	private Hand createHand(string _name, bool _isPlayer, int _handPos){
		GameObject go = new GameObject(_name);
		Hand h = go.AddComponent<Hand>();
		h.isPlayer = _isPlayer;
		h.positionIndex = _handPos;
		h.setInfoPrefabRefs(m_infoScorePrefab, m_infoPlacePrefab);
		h.setPassPrefabRefs(m_busPassPrefab, m_photoPrefab, m_farePrefab);
		return h;
	}

	private void layoutElements(){

		m_playerHand.gameObject.transform.Translate( Constants.HAND_PLAYER_POS);

		for(int i=0; i<3; i++){
			m_oppHands[i].gameObject.transform.Translate( Constants.HAND_OPPS_POS[i] );
			m_oppHands[i].gameObject.transform.Rotate(0.0f, 0.0f, Constants.HAND_OPPS_ZROT[i]);
		}
	}

	// game management

	private void moveFromStockToWaste(){
		m_deckWaste.receiveCard( m_deckStock.removeTopCard(), false);
	}
			
	private void takeCard(Hand _who, Deck _from){
		takeCard(_who, _from, null);
	}
	private void takeCard(Hand _who, Deck _from, Utils.SimpleDelegate _onCardMoved){
		_who.takeCard( _from.removeTopCard(), _from.isCardFaceUp, _onCardMoved );
	}

	private void wasteCard(Hand _who, int _cardIndex){
		wasteCard(_who, _cardIndex, null);
	}
	private void wasteCard(Hand _who, int _cardIndex, Utils.SimpleDelegate _onCardMoved){
		m_deckWaste.receiveCard( _who.removeCardAt(_cardIndex), _who.isCardFaceUp, _onCardMoved );
	}

	private void dropCard(Hand _who, int _cardIndex){
		m_deckStock.receiveCard( _who.removeCardAt(_cardIndex), true);
	}

	private void fromWasteBackToStock(){
		m_deckStock.receiveCard( m_deckWaste.removeTopCard(), true);
	}

	public void aiTakeCard(int _oppNo, bool _fromStock, Utils.SimpleDelegate _onCardMoved){	// it's turn for opponent
		takeCard(m_oppHands[_oppNo], _fromStock ? m_deckStock : m_deckWaste, _onCardMoved );
	}
	
	public void aiWasteCard(int _oppNo, int _cardIndex, Utils.SimpleDelegate _onCardMoved){	// AI wastes the card
		wasteCard(m_oppHands[_oppNo], _cardIndex, _onCardMoved );
	}
	
	public void aiStopTheBus(int _oppNo){
		onClickedStop(_oppNo+1);		// opps hands go from 0, while player is 0-th hand
	}
	
	public void stopTheGame(){
		m_ctrlTutorial.onEvent(Tutorial.EVENT.RoundOver, showResults);
	}

	public void setBtnStopTheBusVisibility(bool _isVisible){
		m_btnStopTheBus.Hide(!_isVisible);
	}

	/// <summary>
	/// Takes a seat number where 0 is the player. Removing the player always ends the game as a
	/// loss. Removing an opponent ends it as a win once only one hand is left.
	/// </summary>
	private bool removeHand(int _oppNo){	// true if game continues
		bool result = true;
		if(_oppNo == 0){
			m_playerHand = null;
			onPlayerLost();
			result = false;
		} else {
			
			int realIndex = getRealHandIndex(_oppNo);
						
			// The opponent's cards go back to the stock before its slot is set to null. Otherwise
			// those cards would be lost from the deck cycle.
			m_oppHands[getOppHandIndex(_oppNo)].getTFO(m_deckStock);
			m_oppHands[getOppHandIndex(_oppNo)] = null;
			// m_numPlayers bounds every per-seat loop and array. Seats above the removed one must
			// stay reachable through getAHand and getOppHandIndex.
			m_numPlayers--;
			if( m_numPlayers == 1 ){
				onPlayerWon();
				result = false;
			} else {
				m_curGame.markOppAsOut( realIndex );
			}	
		}
		return result;
	}
	
	private Hand getAHand(int _oppNo){ // both my and for opps
		if(_oppNo == 0){
			return m_playerHand;
		}
		return m_oppHands[getOppHandIndex(_oppNo)];
	}
	
	/// <summary>
	/// Maps a seat in the current, shrunken numbering to a fixed index for TheGame and for who
	/// starts.
	/// </summary>
	private int getRealHandIndex(int _playerNo){	// for purposes of places only
		
		if(_playerNo == 0){
			return 0;	// always for me
		}
		
		return 1 + getOppHandIndex(_playerNo);
	}

	/// <summary>
	/// Maps a seat in the current, shrunken numbering (1 for the first opponent still in the game)
	/// to its index in m_oppHands, skipping the null slots of opponents who have left.
	/// </summary>
	private int getOppHandIndex(int _oppNo){
		int index = -1;
		for(int i=0; i<_oppNo; i++){
			do{ index++; } while( m_oppHands[index] == null );
		}
		return index;
	}
	
	/* play out management */
	
	public void playOut(){
				
		Prefs.IsCardAnimSpeedFast = false;
		
		m_bus.moveToStop(0);
		
		// The count is fixed at 4 because it runs only at game start, before any hand has been
		// removed.
		Utils.repeatAction(Constants.REPEATER_ID_GAME, 
						  showBusPasses, 
						  giveBusFares, 
						  4, 
						  0.35f,
						  1.0f);
	}
	
	private void showBusPasses(int _handNo){
				
		getAHand(_handNo).showBusPass();
	}
	
	private void giveBusFares(){
		Utils.repeatAction(Constants.REPEATER_ID_GAME, 
						  giveNextFare, 
						  giveOutCards,
						  3, 
						  0.7f,
						  1.0f);
	}
	
	private void giveNextFare(int _fareNo){
		for(int i=0; i<4; i++){
			getAHand(i).takeNextBusFare(_fareNo);
		}
	}
	
	private void giveOutCards(){
		Utils.repeatAction(Constants.REPEATER_ID_GAME, 
						  giveOutNextCard, 
						  finishPlayingOut,
						  3 * m_numPlayers, 
						  0.3f,
						  1.5f);
	}
	
	private void giveOutNextCard(int _iter){
		// Cards are dealt round-robin, so every hand ends up with three.
		takeCard( getAHand(_iter % m_numPlayers), m_deckStock);
	}	
	
	private void finishPlayingOut(){
		// One card is turned face up so the waste pile is never empty when play starts.
		moveFromStockToWaste();
		m_ctrlTutorial.onEvent(Tutorial.EVENT.Welcome, startAfterTutorial);
	}
	
	private void startAfterTutorial(){
		// When an opponent starts, a one-second pause lets the table settle before the AI moves.
		if(m_whoStarts > 0){
			Invoke("startAnotherRound", 1.0f);
		} else {
			startAnotherRound();
		}
	}

	private void startAnotherRound(){
		m_curGame.start(m_whoStarts);
	}

	/* FINAL RESULT: SCORES AND PLACES */	
	private void showResults(){
		// Sized to the current number of players. Index i is the seat used by getAHand.
		m_curRoundScores = new int[m_numPlayers];
		Utils.repeatAction(Constants.REPEATER_ID_GAME, 
						  showNextPlayerResult, 
						  calculatePlaces,
						  m_numPlayers, 
						  1.1f,
						  0.5f);

		Sounds.playSound(Sounds.MySoundClip.DrawScores);
	}
	
	/// <summary>
	/// Scores are read while the cards are still in the hands, before anything is returned to the
	/// stock.
	/// </summary>
	private void showNextPlayerResult(int _iter){		// they are still in the hands as we didn't merge cards back to the stock yet
		m_curRoundScores[_iter] = getAHand(_iter).showYourScore();
	}
	
	private void calculatePlaces(){ // and make sure they are unique
		
		// sort in decreasing order
		int[] result = new int[m_numPlayers];
		for(int i=0; i< m_numPlayers; i++) result[i] = i;
		// Array.Sort sorts the first array as keys and moves seat numbers in result along with
		// them. Sorting a clone keeps m_curRoundScores in seat order for the lookups below.
		// Example: scores {5,9,5,2} give result {3,0,2,1} before the reverse.
		System.Array.Sort( (int[])m_curRoundScores.Clone(), result);	// turn ref to a copy with Clone();
		// After reversing, result runs from the highest score to the lowest. With the example
		// above it becomes {1,2,0,3}.
		System.Array.Reverse(result);// reverse order now chose greatest, skipping same numbers
		
		m_curRoundPlaces = new PLACE[m_numPlayers];
		PLACE curPlace = PLACE.NONE;
		int higherValue = -1;
		for(int i=0; i<m_numPlayers; i++){ 
			int handNo = result[i];
			// Equal scores share one place, and the next different score takes the next place with
			// no gap. Scores {9,5,5,2} give FIRST, SECOND, SECOND, THIRD. higherValue starts at
			// -1, so the first hand always gets FIRST as long as no score is below zero.
			if(m_curRoundScores[handNo] != higherValue){
				curPlace++;
			}
			m_curRoundPlaces[handNo] = curPlace;
			higherValue = m_curRoundScores[handNo];
		}

		// check for uniqness of last place
		if( curPlace != PLACE.LAST ){
			int lastPlaceSeat = -1;
			for(int i=0; i<m_numPlayers; i++){
				if(m_curRoundPlaces[i] == curPlace){
					if(lastPlaceSeat < 0){
						lastPlaceSeat = i;
					} else {
						lastPlaceSeat = -1;
						break;
					}
				}
			}
			if( lastPlaceSeat >= 0){	// just one, so switch the place manually
				m_curRoundPlaces[lastPlaceSeat] = PLACE.LAST;
			}
		}
	
		// The first seat found with FIRST starts the next round. Among tied winners, the lowest
		// seat index wins.
		m_whoStarts = getRealHandIndex(whoHasTakenPlace(PLACE.FIRST));
		m_nextPlaceToShow = PLACE.FIRST;
		m_numAlreadyShownPlaces = 0;
		Invoke("showNextPlace", 1.0f);
	}
	
	private void showNextPlace(){ // show all players with a given place one after another each with its delay
		
		bool found = false;
		float delay = 0.0f;
		float subDelay = 0.0f;
		
		for(int i=0; i<m_numPlayers; i++){
			if(m_curRoundPlaces[i] == m_nextPlaceToShow){
				// The place is passed zero-based, so FIRST is 0. Hands that share a place appear
				// 0.2 s apart.
				getAHand(i).showPlaceInfo((byte)(m_nextPlaceToShow-PLACE.FIRST), subDelay); // show token with affix to the place number
				m_numAlreadyShownPlaces++;
				found = true;
				delay = 1.0f;
				subDelay += 0.2f;
			}
		}
		
		// Places are shown in order from FIRST upward. The loop ends when a place is empty after
		// every hand has been shown. It also ends when LAST is reached, and then the fare step
		// runs instead of nextRound.
		if(!found && m_numAlreadyShownPlaces == m_numPlayers){
			nextRound();
		} else if( m_nextPlaceToShow == PLACE.LAST) {
			Invoke("takeOneFare", 1.5f);
		} else {
			m_nextPlaceToShow++;
			// The next place waits 1 s plus the staggered time of the hands just shown. An empty
			// place waits only the stagger accumulated so far.
			Invoke("showNextPlace", delay + subDelay);
		}
	}
	
	private void takeOneFare(){
		bool isContinue = true;
		float delay = 0.5f;
		int unluckeyHandNo = whoHasTakenPlace(PLACE.LAST);
		// whoHasTakenPlace returns -1 when no hand holds LAST. That happens when the bottom place
		// is tied, and then no fare is taken.
		if(unluckeyHandNo >= 0){ // else all values are same so no double cards for anyone
			delay += 0.75f;
			// A true result is treated as this hand running out of fares, so it is removed. The
			// extra delay gives time to see the last fare go.
			if( getAHand(unluckeyHandNo).giveOutOneFare() ){
				delay += 0.75f; // time to recognize
				isContinue = removeHand(unluckeyHandNo);
			}
		}
		// When removeHand ends the game, the win or lose flow loads the menu instead of starting
		// another round.
		if(isContinue)	Invoke("nextRound", delay);
	}

	private int whoHasTakenPlace(PLACE _p){
		for(int i=0; i<m_numPlayers; i++){
			if(m_curRoundPlaces[i] == _p){return i;}
		}
		return -1;
	}
	
	// Notifications
	
	public void onSoundToggle() {
		// The new toggle state is set before this runs, so the saved preference follows the
		// button.
		Prefs.playSounds = (m_btnSoundsToggle.StateName == "On");
		playClickSound();
	}
	
	public void onMusicToggle() {
		playClickSound();
		Prefs.playMusic = (m_btnMusicToggle.StateName == "On");
		Sounds.toggleBackgroundMusic();
	}

	public void loadDiffMenu(){
		LevelLoadFade.fadeAndLoadLevel(1, Color.black, 1.0f);
	}

	public void playClickSound(){
		Sounds.playSound(Sounds.MySoundClip.Click);
	}
}
