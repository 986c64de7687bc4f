/*
 * Holds one seat's cards in a four-slot array and lays them out along the hand's local x axis. It
 * also scores the cards and shows the sprites around them: score and place infos, a bus pass with
 * a name and photo, and up to three fare tokens parented to that pass. takeCard and removeCardAt
 * keep m_cards packed from slot 0. showYourScore stores the suit and score that showScoreInfo and
 * dissolveInfos read later. The prefab setters and positionIndex must be set before the show
 * methods, and showBusPass must run before any fare is taken.
 */
using System;
using UnityEngine;

public class Hand: MonoBehaviour
{
	bool m_isPlayer = false;
	int m_posIndex = -1;
	/// <summary>
	/// Four slots allocated in Start; only the first m_numCards entries are live, always packed
	/// from index 0.
	/// </summary>
	Card[] m_cards; int m_numCards;
	int m_currentScore;
	/// <summary>
	/// Set by calculateAndStoreCurrentScore and read again by showScoreInfo and dissolveInfos, so a
	/// hand's fades use the suit from its last scoring.
	/// </summary>
	Card.SUITE m_winningSuite;

	GameObject m_refInfoScore; GameObject m_infoScore;
	GameObject m_refInfoPlace; GameObject m_infoPlace;
	GameObject m_refBusPass; GameObject m_busPass;
	GameObject m_refPhoto;
	/// <summary>
	/// Starts at -1, so the first takeNextBusFare allocates the fare array.
	/// </summary>
	GameObject m_refFare; GameObject[] m_fares; int m_numFaresLeft=-1;

	/// <summary>
	/// Carries the place into reallyShowPlaceInfo, because a call made through Invoke cannot pass
	/// arguments.
	/// </summary>
	int m_placeToShow;
	Deck m_whereToDropCards;

#region init
	void Start()
	{
		m_cards = new Card[4];
		m_numCards = 0;
	}

	public bool isPlayer { get { return m_isPlayer; } set { m_isPlayer = value; } }
	/// <summary>
	/// Only the player's cards lie face up; takeCard passes this as the face the card should end
	/// on.
	/// </summary>
	public bool isCardFaceUp { get { return m_isPlayer; } }
	public int positionIndex { set { m_posIndex = value; } }

	public void setInfoPrefabRefs(GameObject _infoScore, GameObject _infoPlace)
	{
		m_refInfoScore = _infoScore;
		m_refInfoPlace = _infoPlace;
	}
	public void setPassPrefabRefs(GameObject _busPass, GameObject _photo, GameObject _fare)
	{
		m_refBusPass = _busPass;
		m_refPhoto = _photo;
		m_refFare = _fare;
	}
#endregion

	/// <summary>
	/// Shifts every later card one slot left, so removing index 1 of four cards moves cards 2 and 3
	/// into slots 1 and 2. Only those moved cards are re-animated, and each keeps its current
	/// rotation.
	/// </summary>
	public Card removeCardAt(int _cardNo)
	{
		Card _returnCard = m_cards[_cardNo];
		for ( int i=_cardNo ; i<m_numCards-1 ; ++i)
			m_cards[i] = m_cards[i+1];
		--m_numCards;

		for (int i=_cardNo ; i<m_numCards ; ++i)
			Utils.moveCard(m_cards[i].gameObject, getCardPos(i), getCardRotation(i) , i);

		// The card leaving the hand is lifted to the top draw layer so it stays above other cards
		// while it travels.
		_returnCard.GetComponent<PackedSprite>().SetDrawLayer(Constants.TOP_DRAW_LAYER);
		return _returnCard;
	}

	public void takeCard(Card _card, bool _wasFaceUp, Utils.SimpleDelegate _onCardMoved)
	{
		m_cards[m_numCards] = _card;

		// The frame depends on both the card's previous face and this hand's face, so an
		// opponent's hand receives it face down.
		int targetFrame = Utils.getNewCardFrame(_card, _wasFaceUp, this.isCardFaceUp);

		Vector3 rot = getMyRotation();
		System.Random rand = new System.Random();
		// Random tilt of 5*(r-0.4) degrees with r in [0,1), so between -2 and just under 3 degrees
		// around the hand's own angle.
		rot.z += 5.0f * ( (float)rand.NextDouble() - 0.4f );
		Utils.moveCard( _card.gameObject, getCardPos(m_numCards), rot, m_numCards, targetFrame, _onCardMoved );

		// Incremented only after the move, so getCardPos above placed the new card in slot
		// m_numCards.
		++m_numCards;
	}

	public int showYourScore()
	{
		calculateAndStoreCurrentScore();

		if (!isPlayer)
		{
			// The opponent's cards are turned over first, one flip per repeat at short intervals;
			// the info waits 1.1 s so it appears after the flips.
			Utils.repeatAction(Constants.REPEATER_ID_HAND, flipCard, null, 3, 0.07f, 0.1f);
			Invoke("showScoreInfo", 1.1f);
		}
		else
		{
			showScoreInfo();
		}

		// Returned at once, even while the info for an opponent is still pending.
		return m_currentScore;
	}
	void showScoreInfo()
	{
		// The info sprite's frame is the winning suit's enum value, which makes three of a kind
		// its own frame.
		PackedSprite ps = Utils.createSprite(m_refInfoScore, getInfoPos(), Quaternion.identity, (int)m_winningSuite);
        GameObject newInfo = ps.gameObject;
		ps.SetDrawLayer(Constants.SCORES_DRAW_LAYER);

		// For three of a kind no number is written and no card is dimmed; otherwise every card
		// outside the winning suit fades out.
		if (m_winningSuite != Card.SUITE.THREE_OF_A_KIND)
		{
			newInfo.GetComponentInChildren<SpriteText>().Text = m_currentScore.ToString();

			for (int i=0 ; i<m_numCards ; ++i)
				if (m_cards[i].suite != m_winningSuite)
					Utils.fadeOutCard(m_cards[i].gameObject);
		}

		Utils.showInfo(newInfo);

		m_infoScore = newInfo;
	}

	void flipCard(int _cardIndex)
	{
		Utils.flipCardAnim(m_cards[_cardIndex].gameObject, m_cards[_cardIndex].cardId);
	}


	public void showPlaceInfo(int _place, float _delay)
	{
		m_placeToShow = _place;
		// A delayed call goes through Invoke, which can only reach the parameterless overload, and
		// that overload passes false, so only an immediate place info plays its sound.
		if (_delay>0)
			Invoke("reallyShowPlaceInfo", _delay);
		else
			reallyShowPlaceInfo(true);
	}
	void reallyShowPlaceInfo()
	{
		reallyShowPlaceInfo(false);
	}
	void reallyShowPlaceInfo(bool _playSound)
	{
		PackedSprite ps = Utils.createSpriteStandAlone(m_refInfoPlace, getPlacePos(), Quaternion.identity, m_placeToShow);
        GameObject newInfo = ps.gameObject;

		Utils.showInfo(newInfo);
		if (_playSound)
			Sounds.playSoundForPlace(m_placeToShow);

		m_infoPlace = newInfo;
	}



	/// <summary>
	/// Expects both the place info and the score info to exist, and fades back in the cards that
	/// showScoreInfo dimmed for the same winning suit.
	/// </summary>
	public void dissolveInfos()
	{
		Sounds.playSound(Sounds.MySoundClip.Blup);

		Utils.dissolveOut(m_infoPlace, onPlaceInfoDissolved);
		Utils.dissolveOut(m_infoScore, onScoreInfoDissolved);
		Utils.dissolveOut(m_infoScore.GetComponentInChildren<SpriteText>());

		for (int i=0 ; i<m_numCards ; ++i)
			if (m_cards[i].suite != m_winningSuite)
				Utils.fadeCardBackIn(m_cards[i].gameObject);
	}

	void onPlaceInfoDissolved() { Destroy(m_infoPlace); }
	void onScoreInfoDissolved() { Destroy(m_infoScore); }


	public void showBusPass()
	{
		PackedSprite ps = Utils.createSprite(m_refBusPass, transform.position, Quaternion.identity);
        GameObject newPass = ps.gameObject;
		// Parenting first makes the following localPosition the seat's pass position relative to
		// this hand.
		newPass.transform.parent = gameObject.transform;

		Vector3 toPos = getBusPassPos();
		newPass.transform.localPosition = toPos;

		// One random gender is used for both the name and the photo, so the two match.
		bool isMale = UnityEngine.Random.value < 0.5f;
		newPass.GetComponentInChildren<SpriteText>().Text = Prefs.giveMeName(m_posIndex, isMale);

		PackedSprite photo = Utils.createSprite(m_refPhoto, newPass.transform.position, Quaternion.identity, Prefs.giveMePhoto(m_posIndex, isMale));
		photo.SetDrawLayer(1);
        GameObject newPhoto = photo.gameObject;
		newPhoto.transform.parent = newPass.transform;
		// Offsets the photo from the centre of the pass toward its top-left edge; with a pass 40
		// wide and a photo 10 wide, x = -0.5*(40-10)+1 = -14.
		newPhoto.transform.localPosition = getPhotoPos(ps.width, ps.height);

		m_busPass = newPass;

		System.Random rand = new System.Random();
		float xMul = 1.0f, yMul = 1.0f;
		// The axis with the larger offset is doubled and the other grows by a random fraction; for
		// toPos (10,3), x becomes 20 and y becomes 3+3r.
		if (Mathf.Abs(toPos.x)>Mathf.Abs(toPos.y))
			yMul = (float)rand.NextDouble();
		else
			xMul = (float)rand.NextDouble();

		toPos.x += xMul*toPos.x;
		toPos.y += yMul*toPos.y;

		// The pushed-out point and a random z angle in [-75,75) degrees are handed to the move
		// animation.
		Utils.moveToCurrentPos(newPass, toPos, new Vector3(0,0,150.0f*((float)rand.NextDouble()-0.5f)), Constants.CARD_ANIM_DURATION_NORMAL*0.7f);
		Sounds.playSoundForCardMove();
	}

	/// <summary>
	/// The three fare slots are created on the first call, and again once all fares were given
	/// out; the other calls reuse the same array.
	/// </summary>
	public void takeNextBusFare(int _fareIndex)
	{
		if (m_numFaresLeft <= 0)
		{
			m_numFaresLeft = 3;
			m_fares = new GameObject[3];
		}
		showNextFare(_fareIndex);
	}
	void showNextFare(int _fareIndex)
	{
		// Fares 0, 1 and 2 play the first, second and third token sounds.
		Sounds.playSound(_fareIndex==0?Sounds.MySoundClip.FareGiven1: _fareIndex==1?Sounds.MySoundClip.FareGiven2: Sounds.MySoundClip.FareGiven3);

        PackedSprite ps = Utils.createSprite(m_refFare, m_busPass.transform.position, Quaternion.AngleAxis(360*UnityEngine.Random.value, Vector3.forward));
		// Fares 0, 1 and 2 get draw layers 5, 6 and 7, so each later token lies over the earlier
		// ones.
		ps.SetDrawLayer(5+_fareIndex);
        GameObject newFare = ps.gameObject;

		// it needs to be under the bus pass anyway
		newFare.transform.parent = m_busPass.transform;

		newFare.transform.localPosition = getFarePos(_fareIndex);

		m_fares[_fareIndex] = newFare;
		Utils.dissolveIn(newFare);
	}

	/// <summary>
	/// Decrements before indexing, so tokens leave in the reverse order of arrival (2, then 1, then
	/// 0). Returns true when the last one goes, and the count of 0 makes the next takeNextBusFare
	/// allocate a fresh set.
	/// </summary>
	public bool giveOutOneFare()
	{
		--m_numFaresLeft;
		Utils.dissolveOut(m_fares[m_numFaresLeft], deleteFareSprite);
		Sounds.playSound(Sounds.MySoundClip.Blup);

		if (m_numFaresLeft==0)
			return true;
		return false;
	}
	void deleteFareSprite() { m_fares[m_numFaresLeft].GetComponent<SpriteRoot>().Delete(); }



	public void getTFO(Deck _whereToDropCards)
	{
		dissolveInfos();

		m_whereToDropCards = _whereToDropCards;

		// Switches the shared card animation speed to fast before the drops start.
		Prefs.IsCardAnimSpeedFast = true;
		// Three repeats drop three cards, and removeBusPass is the callback passed for after them.
		Utils.repeatAction(Constants.REPEATER_ID_HAND2, dropACard, removeBusPass, 3, 0.4f, 0.5f);
	}
	void dropACard(int _iter)
	{
		// Iterations 0, 1 and 2 remove slots 2, 1 and 0, taking from the end so removeCardAt never
		// has to shift a card.
		m_whereToDropCards.receiveCard( removeCardAt(2-_iter), true);
	}

	void removeBusPass()
	{
		Sounds.playSound(Sounds.MySoundClip.Blup);
		Utils.dissolveOut( m_busPass, onDissolvedBusPass );
	}
	void onDissolvedBusPass() { Destroy(m_busPass); }

	/// <summary>
	/// Returns the internal four-slot array; only the first numCardsAtHand entries are valid.
	/// </summary>
	public Card[] cardsAtHand { get { return m_cards; } }
	public int numCardsAtHand { get { return m_numCards; } }

	// returns [(int)suite, score]
	public int[] calculateCurrentScore()
	{
		return calculateCurrentScore(3);
	}

	// returns [(int)suite, score]
	public int[] calculateCurrentScore(int _numCards)
	{
		// Adds each card's score to its suit's total in card order and keeps the suit whose
		// running total is strictly highest so far. For hearts 10, clubs 11, hearts 5 the leader
		// goes hearts 10, then clubs 11, then hearts 15, giving [hearts, 15]. Ties keep the
		// earlier leader, and if every score is 0 the result is [CLUBS, 0].
		Card.SUITE fakeWinningSuite=Card.SUITE.CLUBS;
		int[] suiteScores = new int[4];
		int fakeCurrentScore = 0;
		for (int i=0 ; i<_numCards ; ++i)
		{
			// Indexes a four-entry array with the suit value, so only suits 0 to 3 may reach this
			// line.
			int thisScore = suiteScores[(int)(m_cards[i].suite)] += m_cards[i].score;
			if (thisScore > fakeCurrentScore)
			{
				fakeWinningSuite = m_cards[i].suite;
				fakeCurrentScore = thisScore;
			}
		}

		int[] tmpRetArr = new int[2];
		tmpRetArr[0] = (int)(fakeWinningSuite); tmpRetArr[1] = fakeCurrentScore;
		return tmpRetArr;
	}

	float getMyCardWidth() { return m_cards[0].GetComponent<PackedSprite>().width; }
	Vector3 getMyRotation() { return gameObject.transform.rotation.eulerAngles; }
	Vector3 getCardRotation(int _cardIndex) { return m_cards[_cardIndex].GetComponent<PackedSprite>().transform.rotation.eulerAngles; }

	/// <summary>
	/// Slot n sits n*spacing*cardWidth along the hand's local x axis, using card 0's width, so at
	/// least one card must be present.
	/// </summary>
	Vector3 getCardPos(float _cardNo)
	{
		float myCardSpacing = isPlayer? Constants.CARDS_PLAYER_SPACING : Constants.CARDS_OPP_SPACING;
		float myCardWidth = getMyCardWidth();

		return gameObject.transform.TransformPoint( Vector3.right*_cardNo*myCardSpacing*myCardWidth );
	}

	/// <summary>
	/// 1.5 falls between slots 1 and 2, the middle of a three-card hand.
	/// </summary>
	Vector3 getInfoPos() { return getCardPos(1.5f); }
	Vector3 getPlacePos() { return getCardPos(2.0f); }

	/// <summary>
	/// Reads the pass offset for this seat, so positionIndex must be set to a valid index first.
	/// </summary>
	Vector3 getBusPassPos() { Vector2 tmpPos = Constants.HANDS_PASS_POS[m_posIndex]; return new Vector3( tmpPos.x, tmpPos.y, 0 ); }
	Vector3 getPhotoPos(float _bpW, float _bpH) { Vector2 tmpSize = Constants.PHOTO_SIZE; return new Vector3( -0.5f*(_bpW-tmpSize.x)+1.0f, 0.5f*(_bpH-tmpSize.y)-2.5f, 0 ); }
	Vector3 getFarePos(int _fareIndex) { return Constants.getFarePos(m_posIndex, _fareIndex); }




	void calculateAndStoreCurrentScore()
	{
		// Three cards of the same type score a flat 30 and override the per-suit sum; only the
		// first three cards are looked at.
		if (m_cards[0].type==m_cards[1].type && m_cards[0].type==m_cards[2].type)
		{
			m_currentScore = 30;
			m_winningSuite = Card.SUITE.THREE_OF_A_KIND;
		}
		else
		{
			int[] tmpRetArr = calculateCurrentScore();
			m_winningSuite = (Card.SUITE)tmpRetArr[0];
			m_currentScore = tmpRetArr[1];
		}
	}
}
