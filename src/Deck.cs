using UnityEngine;

/// <summary>
/// A pile of cards on the table: the stock (face down) or the waste (face up). The level sets the
/// card prefab and whether the cards lie face up; the pile's button is wired to the controller.
/// </summary>
public class Deck : MonoBehaviour
{
	public GameObject m_cardPrefab;
	public bool m_isCardFaceUp;

	Card[] m_cards;
	int m_numCards;

	public Card topCard { get { return m_numCards > 0 ? m_cards[m_numCards-1] : null; } }
	public int numCards { get { return m_numCards; } }
	public bool isCardFaceUp { get { return m_isCardFaceUp; } }

	public void init()
	{
		m_cards = new Card[Constants.TOTAL_CARDS_NUM];
		m_numCards = 0;
	}

	/// <summary>
	/// Creates one card of each id, face down on the pile, in shuffled order.
	/// </summary>
	public void initStock()
	{
		init();
		for (int i=0 ; i<Constants.TOTAL_CARDS_NUM ; ++i)
		{
			PackedSprite ps = Utils.createSprite(m_cardPrefab, transform.position, transform.rotation);
			ps.SetDrawLayer(i);
			m_cards[i] = ps.GetComponent<Card>();
			m_cards[i].cardId = i;
		}
		m_numCards = Constants.TOTAL_CARDS_NUM;
		shuffle();
	}

	/// <summary>
	/// Shuffles the stock once every card is back in it, so each round deals new hands.
	/// </summary>
	public void resetStock()
	{
		if (m_numCards == Constants.TOTAL_CARDS_NUM)
			shuffle();
	}

	public float getCardWidth() { return m_cardPrefab.GetComponent<PackedSprite>().width; }
	public float getCardHeight() { return m_cardPrefab.GetComponent<PackedSprite>().height; }

	public void initColliderSize(float _cardWidth, float _cardHeight)
	{
		GetComponent<BoxCollider>().size = new Vector3(_cardWidth, _cardHeight, 1.0f);
	}

	public Card removeTopCard()
	{
		--m_numCards;
		return m_cards[m_numCards];
	}

	public void receiveCard(Card _card, bool _wasFaceUp)
	{
		receiveCard(_card, _wasFaceUp, null);
	}

	/// <summary>
	/// Puts the card on top, turning it to the pile's side, and calls _onCardMoved when it lands.
	/// </summary>
	public void receiveCard(Card _card, bool _wasFaceUp, Utils.SimpleDelegate _onCardMoved)
	{
		m_cards[m_numCards] = _card;
		int targetFrame = Utils.getNewCardFrame(_card, _wasFaceUp, isCardFaceUp);
		Utils.moveCard(_card.gameObject, transform.position, transform.eulerAngles, m_numCards, targetFrame, _onCardMoved);
		++m_numCards;
	}

	// the ids are shuffled over the cards in place: the pile keeps its cards and layers
	void shuffle()
	{
		System.Random rand = new System.Random();
		for (int i=m_numCards-1 ; i>0 ; --i)
		{
			int j = rand.Next(i+1);
			int id = m_cards[i].cardId;
			m_cards[i].cardId = m_cards[j].cardId;
			m_cards[j].cardId = id;
		}
	}
}
