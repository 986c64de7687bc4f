using UnityEngine;

/// <summary>
/// Layout, timing and naming values. The layout is one table for a main camera at the origin with
/// an orthographic size of 50: the player's hand at the bottom, opponents 0, 1 and 2 at the left,
/// the top and the right, the stock and the waste in the middle, and the bus route between them.
/// </summary>
public static class Constants
{
	public const bool IS_ANDROID = true;		// the back button and the wide-screen camera code are for the phone build

	// wide screens: the camera size is scaled by the first at Awake and divided by the second at the first Update
	public const float CAM_ASP_RATIO_FORWARD = 1.2f;
	public const float CAM_ASP_RATIO_BACKWARD = 1.1f;

	// Utils has instMyRepeat0 to 2 only
	public const int REPEATER_ID_GAME = 0;
	public const int REPEATER_ID_HAND = 1;
	public const int REPEATER_ID_HAND2 = 2;
	public const int REPEATER_IDS_NUM = 3;

	public const int TOTAL_CARDS_NUM = 52;

	// hands and cards
	public static readonly Vector3 BTN_STOP_POS = new Vector3(44, -36, 0);
	public static readonly Vector3 HAND_PLAYER_POS = new Vector3(-18, -36, 0);
	public static readonly Vector3[] HAND_OPPS_POS = new Vector3[] { new Vector3(-66, 14, 0), new Vector3(12, 38, 0), new Vector3(66, -14, 0) };
	public static readonly float[] HAND_OPPS_ZROT = new float[] { 270, 180, 90 };	// cards face the middle
	public const float CARDS_PLAYER_SPACING = 1.1f;		// in card widths
	public const float CARDS_OPP_SPACING = 0.6f;

	public const int TOP_DRAW_LAYER = 60;		// above a full deck
	public const int SCORES_DRAW_LAYER = 61;

	// bus passes, relative to their hands, and their photos and fares
	public static readonly Vector2[] HANDS_PASS_POS = new Vector2[] { new Vector2(-30, 0), new Vector2(-22, 0), new Vector2(-22, 0), new Vector2(-22, 0) };
	public static readonly Vector2 PHOTO_SIZE = new Vector2(8, 10);

	public static Vector3 getFarePos(int _seat, int _fare)
	{
		// in a row on the right half of the pass, beside the photo
		return new Vector3(2 + 4 * _fare, -3, 0);
	}

	// animations
	public static float CARD_ANIM_DURATION { get { return Prefs.IsCardAnimSpeedFast ? 0.15f : CARD_ANIM_DURATION_NORMAL; } }
	public const float CARD_ANIM_DURATION_NORMAL = 0.5f;
	public static readonly EZAnimation.Interpolator CARD_INTERP = EZAnimation.cubicInOut;
	public const float CARD_FADED_ALPHA = 0.4f;
	public const float CARD_FADED_SCALE = 0.9f;

	public const float INFO_ANIM_DURATION = 0.4f;
	public static readonly EZAnimation.Interpolator INFO_INTERP = EZAnimation.linear;
	public const float DISSOLVE_ANIM_DURATION = 0.4f;
	public const float DISSOLVE_MAX_SCALE = 1.5f;

	// menus: for each element the off-screen point (x, y) and the z-turn it flies in from
	public static readonly Vector3[] MENU_MAIN_ELEMS = new Vector3[] { new Vector3(0, 90, 0), new Vector3(-130, 0, 45), new Vector3(130, -20, -45) };
	public static readonly Vector3[] MENU_DIFF_ELEMS = new Vector3[] {
		new Vector3(0, 90, 0), new Vector3(-130, 20, 30), new Vector3(130, 30, -30), new Vector3(130, 0, -30),
		new Vector3(130, -30, -30), new Vector3(0, -90, 0), new Vector3(-130, -20, 30), new Vector3(130, -20, -30) };
	public static readonly EZAnimation.Interpolator MENU_INTERP = EZAnimation.cubicInOut;
	public const float MENU_ANIM_DURATION = 0.8f;

	// opponents' names: six female, then six male
	static readonly string[] NAMES = new string[] { "Anna", "Maria", "Olga", "Kate", "Sofia", "Lena", "Ivan", "Peter", "Max", "Oleg", "Tom", "Nick" };

	public static string getName(int _index)
	{
		return NAMES[_index];
	}

	// _rand runs 0 to 10
	public static int getNameIndex(int _rand, bool _isMale)
	{
		return (_isMale ? 6 : 0) + _rand % 6;
	}

	// the bus route: a rounded rectangle between the hands and the middle, in the bus camera's world
	public static readonly Vector2 BP_SIZE = new Vector2(88, 48);
	public const float BP_RADIUS = 8;
	public static readonly Vector3 BP_ORIGIN = new Vector3(-44, -24, 0);	// lower-left corner
	public const float BP_SPEED = 1.0f;		// one move from stop to stop a second
	// the seats' stops as fractions of a lap from the right end of the lower edge: the player, left, top, right
	public static readonly float[] BP_STOPS_NORMAL = new float[] { 0.14f, 0.39f, 0.64f, 0.89f };
	public static readonly float[] BP_STOPS_SHIFTED = new float[] { 0.19f, 0.44f, 0.69f, 0.94f };	// the stop of whoever stopped the bus
}
