using UnityEngine;

public class TheGame {
	// Game states
	private enum STATE : byte {PICK_A_DECK = 0, PICK_A_CARD, OPP_PICK_A_DECK, OPP_PICK_A_CARD}
	
	private STATE m_curState; // Current game state
	private GameController m_ctrlRef; // Game controller's reference
	private AI m_ai; // The computer's intelligence

	// Turns
	private int m_curTurnNum; // Current turn number
	/// <summary>
	/// A 0 means the player; n means opponent n, whose index in m_curOpp is n-1.
	/// </summary>
	private int m_whoStartedRound; // Current turn started by (O - player, 1 - AI 1, etc.)
	
	// Moves
	private int m_busLastStop;    // Last stop where the bus stopped
	private bool m_hasBusMoved;    // The bus has moved at the current turn

	/// <summary>
	/// One slot per opponent; markOppAsOut takes the 1-based number and clears slot number-1.
	/// </summary>
	private bool[] m_oppsInGame = new bool[] {true, true, true}; // Opponents that are still in game

	private int m_curOpp; // Opponent that is making a move now
	
	private bool m_isGameStopped = true;  // Someone has already stopped the game



	/// <summary>
	/// Initializes a new instance of the TheGame class
	/// </summary>
	/// <param name="_ctrlRef">Game controller's reference</param>
	public TheGame(GameController _ctrlRef) {
		// Save game controller's reference
		m_ctrlRef = _ctrlRef;

		// Create the ai
		m_ai = new AI(_ctrlRef);
	}

	/// <summary>
	/// Starts new round by the player with the given player number
	/// </summary>
	/// <param name="_playerNo">Player number who is to start the round</param>
	public void start(int _playerNo) {
		// A round is just newly started
		m_curTurnNum = 1;

		m_whoStartedRound = _playerNo;
		// -1 means nobody has stopped the bus yet this round.
		m_busLastStop = -1;
		m_isGameStopped = false; // Game is not stopped

		if (_playerNo == 0) { // If the player 1 starts a round,
			m_curState = STATE.PICK_A_DECK; // Allow player to take a card from one of the decks
		}
		else {
			m_curState = STATE.OPP_PICK_A_DECK;
			// Opponent numbers are 1-based here and m_curOpp is 0-based.
			makeOppMoves(_playerNo - 1); // Let opp to start a round
		}
	}

	/// <summary>
	/// Handles the player's 'onPickADeck' callback from the UI controller
	/// </summary>
	/// <returns>If the game handles the action: true, otherwise - false</returns>
	public bool onPickedADeck() {
		// Check if game is stopped
		if (m_isGameStopped) {
			return false;
		}

		// Check if player can take a card from the deck now
		if (m_curState == STATE.PICK_A_DECK) { // Yes, player can do it
			m_curState = STATE.PICK_A_CARD; // Switch to the next state: player should pick a card to waste

			return true;
		}

		return false;
	}

	/// <summary>
	/// Handles the player's 'onPickACard' callback from the UI controller
	/// </summary>
	/// <returns>If the game handles the action: true, otherwise - false</returns>
	public bool onPickedACard() {
		// Check if game is stopped
		if (m_isGameStopped) {
			return false;
		}

		// Check if player can pick a card now
		if (m_curState == STATE.PICK_A_CARD) { // Yes, player has current state of picking a card
			// The opps move next - change state to Opp's pick a deck
			m_curState = STATE.OPP_PICK_A_DECK;

			// Show the button only if the bus has already been stopped
			m_ctrlRef.setBtnStopTheBusVisibility(m_busLastStop >= 0);
		
			return true;
		}
		
		return false;
	}

	public void onPlayerDone() {
		makeOppMoves();
	}

	/// <summary>
	/// Gets the next player who is making his move
	/// </summary>
	/// <value>Player number: 0 - the player, n - the n-ith opp.</value>
	public int nextPlayer {
		get {
			// Get player number
			if (m_curState == STATE.PICK_A_CARD || m_curState == STATE.PICK_A_DECK) { // If the player is making a move,
				return 0; // then the next player is the first one
			}
			return m_curOpp + 1; // Otherwise the next player is the current opp
		}
	}

	/// <summary>
	/// Handles the player's 'onClickedStopTheBus' callback from the UI controller
	/// </summary>
	/// <param name="_playerNo">Clicked player's index (O - is the player, 1..3 - is the opp number)</param>
	public void onClickedStopTheBus(int _playerNo) {
		// Only records who stopped it; the round ends when the turn comes back to that player in
		// aiMakeAMove.
		m_busLastStop = _playerNo;
	}
	
	/// <summary>
	/// Kicks off the given opp from the game
	/// </summary>
	/// <param name="_oppNo">Opp number [1;3]</param>
	public void markOppAsOut(int _oppNo) {
		kickOffTheOpp(_oppNo);
	}

	/// <summary>
	/// Performs moves for all opps
	/// </summary>
	private void makeOppMoves() {
		makeOppMoves(firstOp());
	}

	/// <summary>
	/// Performs moves for all opponents starting from the opp with the given index
	/// </summary>
	/// <param name="_whoStarts">Who starts the moves</param>
	private void makeOppMoves(int _whoStarts) {
		m_curOpp = _whoStarts;
		m_hasBusMoved = false;

		aiMakeAMove();
	}
	
	/// <summary>
	/// Perfoms the AI's move
	/// </summary>
	private void aiMakeAMove() {
		// Check if AI can continue its move
		if (!m_ctrlRef.canAIContinue(aiMakeAMove)) {
			// Animation is playing, so block the ai's move and wait until it's done
			return;
		}

		// Check current game state
		if (m_curState == STATE.PICK_A_DECK || m_curState == STATE.OPP_PICK_A_DECK) { // If player should make a move
			// Move the bus first
			if (!m_hasBusMoved) { // Opp has not moved the bus yet
				// Set before moveTheBus, which calls back into this method; without it the bus
				// would move again on the callback.
				m_hasBusMoved = true; // Mark that the bus has moved
				
				// Transfer stop 'broadcasting' to the UI controller
				m_ctrlRef.moveTheBus(nextPlayer, aiMakeAMove);
				
				// Increase turn number if a round has begun
				if (m_curState == STATE.PICK_A_DECK && m_whoStartedRound == 0 || m_curState == STATE.OPP_PICK_A_DECK && m_whoStartedRound - 1 == m_curOpp) {
					m_curTurnNum++;
				}
				
				return;
			}
		}
		
		// At every AI's turn check if it should stop the game
		if (m_busLastStop >= 0) { // If there is a last stop place where the bus was stopped,
			// The game stops when the bus comes back to the one who stopped it
			bool playerHh = (m_busLastStop == 0 && m_curState == STATE.PICK_A_DECK);
			// m_curOpp is 0-based, m_busLastStop is 1-based for opponents.
			bool oppHh = (m_busLastStop == m_curOpp + 1 && m_curState == STATE.OPP_PICK_A_DECK);
			if (playerHh || oppHh) {
				// Stop the game at the place you have to stop
				m_ctrlRef.stopTheGame();
				m_isGameStopped = true;
				
				// === This is the end of the turn ===
				return;
			}
		}
		
		if (m_curState == STATE.OPP_PICK_A_DECK) { // If current AI can take a card from a deck,
			// Take a card from one of the decks
			m_ai.takeCard(m_curOpp, aiMakeAMove);
			
			// Move to the next state
			m_curState = STATE.OPP_PICK_A_CARD;
		}
		else if (m_curState == STATE.OPP_PICK_A_CARD) { // If current AI can pick a card to waste and let another AI take a card,
			// Waste one of the cards he has taken earlier
			m_ai.wasteCard(m_curOpp, m_curTurnNum, (m_busLastStop < 0 && m_curTurnNum > 1), aiMakeAMove);
			
			// Move to the next state
			if (nextOp()) {
				// nextOp returns true once the scan wraps past the last opponent, which hands the
				// turn back to the player.
				m_curState = STATE.PICK_A_DECK;
			}
			else {
				// Make same move
				m_curState = STATE.OPP_PICK_A_DECK;
			}
		}
		else if (m_curState == STATE.PICK_A_DECK) { // If wating for the player to take a deck,
			// Show 'stop the bus' button only after the first turn
			m_ctrlRef.setBtnStopTheBusVisibility(m_curTurnNum > 1);

			m_ctrlRef.onTutorialShowStopBtn();
		}
	}

	/// <summary>
	/// Kicks off the given opp from the game
	/// </summary>
	/// <param name="_oppNo">Opp number [1;3]</param>
	private void kickOffTheOpp(int _oppNo) {
		// Mark opp as out of game
		m_oppsInGame[_oppNo - 1] = false;
	}

	/// <summary>
	/// Finds the first opp who is in the game
	/// </summary>
	/// <returns>Opp's index [0;2]</returns>
	private int firstOp() {
		// Find the 1st opp in the game
		int i = 0;
		// Never ends if no opponent is in the game; at least one slot must stay true.
		while (!m_oppsInGame[i]) {
			i++;
		}
		
		// Return the index
		return i;
	}

	/// <summary>
	/// Seeks next opp who is in the game
	/// </summary>
	/// <returns>true if round is finished, false otherwise</returns>
	private bool nextOp() {
		// Get next opp's index
		m_hasBusMoved = false;

		int addFour;
		bool retVal = false;

		do {
			// Get the next opp
			m_curOpp++;
			// Wraps 0..2; m_curOpp keeps counting past 2 only so the division shows a wrap.
			addFour = m_curOpp % 3;

			// Set the retVal as true if the round has finished
			retVal = retVal || m_curOpp / 3 > 0;
		} while (!m_oppsInGame[addFour]);

		// He is in the game, so return his index
		m_curOpp = addFour;

		return retVal;
	}
}
