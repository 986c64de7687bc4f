/*
 * Wraps PlayerPrefs for the tutorial, sound, music and face settings, with booleans stored as 1 or
 * 0 and defaulting to on. It also hands out opponent names and photos for seats 1 to 3 at random,
 * retrying until a pick differs from every value stored for any seat. The takenNames and
 * takenPhotos arrays hold one entry per seat. Setting playerPhotoId resets both arrays and
 * reserves the player's photo in seat 0.
 */
using System;
using UnityEngine;

public class Prefs
{
	public static bool IsCardAnimSpeedFast = false;

	public static bool showTutorial
	{
		get { int iBool = PlayerPrefs.GetInt("tutorial", 1); return iBool>0; }
		set { PlayerPrefs.SetInt("tutorial", value?1:0); }
	}
	public static bool playSounds
	{
		get { int iBool = PlayerPrefs.GetInt("sounds", 1); return iBool>0; }
		set { PlayerPrefs.SetInt("sounds", value?1:0); }
	}
	public static bool playMusic
	{
		get { int iBool = PlayerPrefs.GetInt("music", 1); return iBool>0; }
		set { PlayerPrefs.SetInt("music", value?1:0); }
	}
	public static int playerPhotoId
	{
		get { return PlayerPrefs.GetInt("charFace", 0); }
		set { PlayerPrefs.SetInt("charFace", value); clearOppsInfo(); }
	}

	static int[] takenNames = {-1, -1, -1, -1};
	static int[] takenPhotos = {5, -1, -1, -1};
	static void clearOppsInfo()
	{
		takenNames = new int[] {-1, -1, -1, -1};
		takenPhotos = new int[] {playerPhotoId, -1, -1, -1};
	}

	public static string giveMeName(int _playerNo, bool _isMale)
	{
		if (_playerNo == 0)
			return "[#ffffff]You";

		else return Constants.getName( getRandomNameIndex(_playerNo, _isMale) );
	}
	public static int giveMePhoto(int _playerNo, bool _isMale)
	{
		if (_playerNo == 0)
			return playerPhotoId;

		return getRandomPhotoIndex(_playerNo, _isMale);
	}

	static int getRandomNameIndex(int _playerNo, bool _isMale)
	{
		while (true)
		{
			// Draws one of ten buckets and lets Constants map it to a name index for the chosen
			// gender.
			int randVal = Constants.getNameIndex( Mathf.FloorToInt(10*UnityEngine.Random.value), _isMale );
			if (isFree(takenNames, randVal))
			{
				takenNames[_playerNo]=randVal;
				return randVal;
			}
		}
	}

	static int getRandomPhotoIndex(int _playerNo, bool _isMale)
	{
		while (true)
		{
			int randVal = Mathf.FloorToInt(4*UnityEngine.Random.value);		// from 0 to 3
			// UnityEngine.Random.value can return exactly 1, which would floor to 4; the clamp
			// keeps the result in 0 to 3. Male photos then move to 4 to 7.
			randVal = Mathf.Min(randVal, 3);
			if (_isMale) randVal+=4;
			if (isFree(takenPhotos, randVal))
			{
				takenPhotos[_playerNo]=randVal;
				return randVal;
			}
		}
	}

	static bool isFree(int[] _where, int _what)
	{
		// Checks exactly four slots, one per seat.
		for (int i=0 ; i<4 ; ++i)
			if (_where[i]==_what)
				return false;

		return true;
	}
}
