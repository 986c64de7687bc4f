using UnityEngine;

/// <summary>
/// A card on the card sprite; cardId is the frame of its face in animation 0, 13 frames per suit,
/// from the ace up to the king.
/// </summary>
public class Card : MonoBehaviour
{
	// The first four index the suit scores in Hand; THREE_OF_A_KIND is frame 4 of the score info.
	public enum SUITE { CLUBS, DIAMONDS, HEARTS, SPADES, THREE_OF_A_KIND }

	public int cardId;

	public SUITE suite { get { return (SUITE)(cardId / 13); } }
	public int type { get { return cardId % 13; } }		// the rank: 0 for the ace, 12 for the king

	// 11 for an ace, 10 for a king, queen or jack, and the number otherwise
	public int score
	{
		get
		{
			if (type == 0)
				return 11;
			return Mathf.Min(type + 1, 10);
		}
	}
}
