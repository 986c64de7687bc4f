using UnityEngine;

public class Tutorial : MonoBehaviour {
	/// <summary>
	/// The values are panel indexes in m_tutPnlManager and indexes into the arrays below, which
	/// hold 14 entries.
	/// </summary>
	public enum EVENT : int {Welcome = 0,   // Player has started the game
		PlayerTookFromDeck = 5,   // 2nd, 4th: Player has taken a ticket from a deck
		PlayerWastedCard = 6,   // 5th: Player has wasted a card
		FirstTimeStopBtn = 7,   // 6th: Just to say that he can stop the bus here
		StoppedTheBusMe = 8,    // 7th: Last round is over: player has stopped the bus with an orange bag
		StoppedTheBusOpp = 9,   // 8th: Last round is over: one of the opps has stopped the bus with an orange bag
		RoundOver = 10,                 // Round is over: can go to the next or restart (maybe)
		NewRound = 11,                  // A new round is started
		YouWin = 12,                    // You take all the money from your opps
		YouLose = 13}                   // You lose all the money you have

	// Reference to the controller's callback
	private Utils.SimpleDelegate m_onDoneCurStep;

	// Buttons on the scene
	public UIButton m_btnNext;  // Next button

	// Panel manager on the scene
	public UIPanelManager m_tutPnlManager; // Panel manager

	// The tutorial sequence
	private int[] m_nextInSeq = new int[] {1, 2, 3, 4, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1}; // Next event in queue

	// Is the 'Next' button diplayed while the panel is shown
	private bool[] m_isBtnVisible = new bool[] {true, true, true, true, false, false, true, true, true, true, true, true, true, true};

    /// <summary>
    /// Static, so a tip shown once stays marked for every Tutorial instance until the app restarts.
    /// </summary>
    private static bool[] m_shownTips = new bool[14];

	/// <summary>
	/// Performs the tutorial initialization
	/// </summary>
	public void init() {
		m_btnNext.Hide(true);
	}

	/// <summary>
	/// Handles the tutorial event come from the controller
	/// </summary>
	/// <param name="_evt">The event came</param>
	public void onEvent(EVENT _evt) {
		onEvent(_evt, null);
	}

	/// <summary>
	/// Handles the tutorial event come from the controller and a callback delegate - call it when done
	/// </summary>
	/// <param name="_evt">The event came</param>
	/// <param name="_onDone">Delegate that should be called when done</param>
	public void onEvent(EVENT _evt, Utils.SimpleDelegate _onDone) {
		// First, check if tutorial should be shown
		// And if there is a tutorial to show for the current event
		bool isWinLoose = _evt == EVENT.YouWin || _evt == EVENT.YouLose;
		// Win and lose panels show even with the tutorial off and are never marked as shown.
		if (!isWinLoose && !Prefs.showTutorial) {
			if (_onDone != null) {
				_onDone();
			}
			
			return;
		}

		// Check if the tip have already shown
		int idx = (int)_evt;
		if (!isWinLoose && m_shownTips[idx]) {
			if (_onDone != null) {
				_onDone();
			}

			return;
		}

		// Show the tip's panel
		m_tutPnlManager.BringIn(idx);

		// Hide/Show the button
		m_btnNext.Hide(!m_isBtnVisible[idx]);

        // Store the tip as shown
        if (!isWinLoose) {
            m_shownTips[idx] = true;
        }

		// Save the callback reference
		m_onDoneCurStep = _onDone;

		// No Next click can come while the button is hidden, so call the callback now
		if (!m_isBtnVisible[idx] && _onDone != null) {
			m_onDoneCurStep = null;
			_onDone();
		}

		// Disable tutorial if new round is started
		if (_evt == EVENT.NewRound) {
			// Panels already on screen still finish; only later events are skipped.
			Prefs.showTutorial = false;
		}
	}

	/// <summary>
	/// Handles the 'Next' button click event
	/// </summary>
	public void onBtnNext() {
		// Seek for the next step in tutorial
		int nextStep = m_nextInSeq[m_tutPnlManager.CurrentPanel.index];
		if (nextStep >= 0) {
			m_tutPnlManager.BringIn(nextStep);

			// Check if next step has hidden flag
			if (!m_isBtnVisible[nextStep]) {
				// Hide the button
				m_btnNext.Hide(true);

				// Call the callback
				if (m_onDoneCurStep != null) {
					m_onDoneCurStep();
					m_onDoneCurStep = null;
				}
			}
		}
		else {
			// Hide the panel
			m_tutPnlManager.Dismiss();
			m_btnNext.Hide(true);

			// Start the game
			if (m_onDoneCurStep != null) {
				m_onDoneCurStep();
				m_onDoneCurStep = null;
			}
		}
	}
}
