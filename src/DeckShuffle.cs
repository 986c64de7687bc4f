/// <summary>
/// One of the two face-down piles the shuffle animation deals onto.
/// </summary>
public class DeckShuffle : Deck
{
	public void receiveCard(Card _card)
	{
		receiveCard(_card, false);
	}
}
