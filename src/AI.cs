using UnityEngine;

/// <summary>
/// Plays the opponents' turns through the controller. Expert always makes the best choice; Regular
/// now and then, and Casual often, takes or throws at random instead.
/// </summary>
public class AI
{
	public enum DIFFICULTY { Casual, Regular, Expert }

	// static, because the menu that chooses it and the table are different levels
	static DIFFICULTY ms_curDifficulty;

	GameController m_ctrlRef;

	public AI(GameController _ctrlRef)
	{
		m_ctrlRef = _ctrlRef;
	}

	public static void setCurrentDifficulty(DIFFICULTY _diff)
	{
		ms_curDifficulty = _diff;
	}

	/// <summary>
	/// Takes the waste's top card when it raises the best-suit score of three cards, else the stock's.
	/// </summary>
	public void takeCard(int _oppNo, Utils.SimpleDelegate _onDone)
	{
		bool fromStock;
		if (isRandomMove())
			fromStock = Random.value < 0.5f;
		else
			fromStock = !raisesScore(m_ctrlRef.getOppHandRef(_oppNo), m_ctrlRef.wasteTopCard);

		m_ctrlRef.aiTakeCard(_oppNo, fromStock, _onDone);
	}

	/// <summary>
	/// Throws the lowest card outside the best suit of the four (or the lowest of all when all four
	/// are of it), then stops the bus when allowed and the three cards kept reach the turn's bar.
	/// </summary>
	public void wasteCard(int _oppNo, int _turnNo, bool _canStopTheBus, Utils.SimpleDelegate _onDone)
	{
		Hand hand = m_ctrlRef.getOppHandRef(_oppNo);
		int cardIndex;
		if (isRandomMove())
			cardIndex = Mathf.Min(Mathf.FloorToInt(4*Random.value), 3);
		else
		{
			int bestSuite = hand.calculateCurrentScore(4)[0];
			cardIndex = lowestCard(hand, bestSuite, true);
			if (cardIndex < 0)
				cardIndex = lowestCard(hand, bestSuite, false);
		}

		m_ctrlRef.aiWasteCard(_oppNo, cardIndex, _onDone);

		// the bar falls by 5 a turn; from the sixth turn on every hand reaches it
		if (_canStopTheBus && hand.calculateCurrentScore(3)[1] >= 27 - 5*(_turnNo-1))
			m_ctrlRef.aiStopTheBus(_oppNo);
	}

	bool isRandomMove()
	{
		if (ms_curDifficulty == DIFFICULTY.Casual)
			return Random.value < 0.5f;
		if (ms_curDifficulty == DIFFICULTY.Regular)
			return Random.value < 0.2f;
		return false;
	}

	// the card adds to the collected suit: there is a card outside it to throw, or it beats the lowest of three
	bool raisesScore(Hand _hand, Card _card)
	{
		int bestSuite = _hand.calculateCurrentScore(3)[0];
		if ((int)_card.suite != bestSuite)
			return false;
		if (lowestCard(_hand, bestSuite, true) >= 0)
			return true;
		return _card.score > _hand.cardsAtHand[lowestCard(_hand, bestSuite, false)].score;
	}

	// the index of the lowest card outside (or inside) the suit, -1 when there is none
	int lowestCard(Hand _hand, int _suite, bool _outside)
	{
		int found = -1;
		for (int i=0 ; i<_hand.numCardsAtHand ; ++i)
		{
			Card c = _hand.cardsAtHand[i];
			if (((int)c.suite != _suite) == _outside && (found < 0 || c.score < _hand.cardsAtHand[found].score))
				found = i;
		}
		return found;
	}
}
