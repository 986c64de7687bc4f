/*
 * Plays sound effects and background music through a static array of AudioSources, with the last
 * source reserved for the looping music and the rest used in rotation for effects.
 * setAudioSourcesRef must be called first. Each play loads its clip from Resources by the
 * MySoundClip's file name and only advances the rotation when the load succeeds. Prefs.playSounds
 * gates every effect, and toggleBackgroundMusic starts or stops the music source according to
 * Prefs.playMusic.
 */
using System;
using UnityEngine;

public class Sounds
{
	static AudioSource[] m_audioSrcs;
	static int m_numAudioSrcs;
	static int m_curAudioSrc;

	public static void setAudioSourcesRef(AudioSource[] _srcs)
	{
		m_audioSrcs = _srcs;

		// With five sources, indices 0 to 3 rotate for effects and index 4 plays music. At least
		// two sources are needed, or the modulo in playSound divides by zero.
		m_numAudioSrcs = _srcs.Length-1;	// NOTE!!!!! (this excludes music, which is in a separate source - last one)
		m_curAudioSrc = 0;

		// Loads the music looping but does not start it.
		createSoundClip(MySoundClip.BackMusic, m_numAudioSrcs, true, false);
		m_audioSrcs[m_numAudioSrcs].volume = 0.7f; // lower the background music
	}

	public static void playSound(MySoundClip _what)
	{
		if (!Prefs.playSounds) return;

		if (createSoundClip(_what, m_curAudioSrc, false, true))
			m_curAudioSrc = (m_curAudioSrc + 1) % m_numAudioSrcs;
	}

	public static void playSoundForPlace(int _place)
	{
		MySoundClip clip;
		// Places 0, 1 and 2 get their own sounds; every other value plays the last-place sound.
		if (_place == 0)
			clip = MySoundClip.Place_1st;
		else if (_place == 1)
			clip = MySoundClip.Place_2nd;
		else if (_place == 2)
			clip = MySoundClip.Place_3rd;
		else clip = MySoundClip.Place_last;

		playSound(clip);
	}

	public static void playSoundForCardMove()
	{
		System.Random rand = new System.Random();
		// NextDouble is below 1, so this picks 0 to 3, one per card sound.
		int thisCard = Mathf.FloorToInt( 4*(float)(rand.NextDouble()) );
		MySoundClip clip;
		if (thisCard == 0)
			clip = MySoundClip.Card1;
		else if (thisCard == 1)
			clip = MySoundClip.Card2;
		else if (thisCard == 2)
			clip = MySoundClip.Card3;
		else clip = MySoundClip.Card4;

		playSound(clip);
	}

	public static void toggleBackgroundMusic()
	{
		if (Prefs.playMusic)
			m_audioSrcs[m_numAudioSrcs].Play();
		else
			m_audioSrcs[m_numAudioSrcs].Stop();
	}

	static bool createSoundClip(MySoundClip _what, int _srcIndex, bool _doLooping, bool _startImmediately)
	{
		// Loaded fresh on every play from the path Sounds/ plus resFile.
		AudioClip theClip = (AudioClip)Resources.Load("Sounds/"+_what.resFile, typeof(AudioClip));
		if (theClip != null)
		{
			m_audioSrcs[_srcIndex].clip = theClip;
			m_audioSrcs[_srcIndex].loop = _doLooping;
			if (_startImmediately)
				m_audioSrcs[_srcIndex].Play();

			return true;
		}
		return false;
	}

	/// <summary>
	/// A fixed set of named instances used like an enum; the name is the resource file name under
	/// Sounds.
	/// </summary>
	public sealed class MySoundClip
	{
		private readonly string name;
		private readonly int value;
		private MySoundClip(int value, string name) { this.name = name; this.value = value; }

		public static readonly MySoundClip Place_1st = new MySoundClip(1, "1st");
		public static readonly MySoundClip Place_2nd = new MySoundClip(2, "2nd");
		public static readonly MySoundClip Place_3rd = new MySoundClip(3, "3rd");
		public static readonly MySoundClip Place_last = new MySoundClip(4, "last");
		public static readonly MySoundClip Blup = new MySoundClip(5, "bulk");
		public static readonly MySoundClip StopSignal = new MySoundClip(6, "StopTheBus");
		public static readonly MySoundClip DrawScores = new MySoundClip(7, "DrawScores");
		public static readonly MySoundClip FareGiven1 = new MySoundClip(8, "token1");
		public static readonly MySoundClip FareGiven2 = new MySoundClip(9, "token2");
		public static readonly MySoundClip FareGiven3 = new MySoundClip(10, "token3");
		public static readonly MySoundClip Click = new MySoundClip(11, "click");

		public static readonly MySoundClip Card1 = new MySoundClip(12, "card1");
		public static readonly MySoundClip Card2 = new MySoundClip(13, "card2");
		public static readonly MySoundClip Card3 = new MySoundClip(14, "card3");
		public static readonly MySoundClip Card4 = new MySoundClip(15, "card4");

		public static readonly MySoundClip BackMusic = new MySoundClip(16, "backgroundSound");

		// for easier debugging
		public override string ToString() { return name; }

		public string resFile { get { return name; } }
	}
}
