/*
 * Runs the difficulty menu. Shortly after waking it restores the tutorial checkbox and the chosen
 * face from Prefs, and after 0.3 s it animates m_elements between their scene transforms and the
 * MENU_DIFF_ELEMS table, revealing them one by one. Choosing a difficulty stores the difficulty,
 * face and tutorial choice and then fades to level 2. Cancel, or Escape on Android, fades back to
 * level 0.
 */
using UnityEngine;

public class MenuDifficulty : MainScriptCommon
{
	public UIPanelManager m_panelManagerFaces;
	public UIStateToggleBtn m_chkShowHelp;

	public GameObject[] m_elements;
	int m_nextToShow;

	void Awake()
	{
		onAwakeCamResize();

		// The short delay lets the UI controls finish their own setup before their state is set.
		Invoke("updateFromPrefs", 0.01f);
	}

	void updateFromPrefs()
	{
		m_chkShowHelp.SetToggleState( Prefs.showTutorial?0:1 );		// NOTE: checked = 0, UNchecked = 1

		m_panelManagerFaces.BringInImmediate( Prefs.playerPhotoId );
	}

	void Update()
	{
		onUpdateCamResize();

		// check for back button stuff
		if (Constants.IS_ANDROID)
		{
			// GetKeyDown fires only on the frame the key goes down, so one press starts one fade.
			if (Input.GetKeyDown(KeyCode.Escape))
				onClickedCancel();
		}
	}

	void Start()
	{
		Invoke("arrangeAllElements", 0.3f);
	}


	public void onClickedCancel()
	{
		LevelLoadFade.fadeAndLoadLevel(0, Color.black, 1.0f);
	}





	public void onClickedDiffCasual()
	{
		loadTheGame(AI.DIFFICULTY.Casual);
	}
	public void onClickedDiffRegular()
	{
		loadTheGame(AI.DIFFICULTY.Regular);
	}
	public void onClickedDiffExpert()
	{
		loadTheGame(AI.DIFFICULTY.Expert);
	}

	void loadTheGame(AI.DIFFICULTY _diff)
	{
		AI.setCurrentDifficulty(_diff);
		// Setting the photo also clears the opponents' name and photo picks inside Prefs.
		Prefs.playerPhotoId = m_panelManagerFaces.CurrentPanel.index;
		// State 0 means checked, so a checked box turns the tutorial on.
		Prefs.showTutorial = m_chkShowHelp.StateNum==0;

		LevelLoadFade.fadeAndLoadLevel(2, Color.black, 1.0f);
	}







	void arrangeAllElements()
	{
		float delayConst = 0.1f;
		for (int i=0 ; i<m_elements.Length ; ++i)
		{
			Vector3 curPos = m_elements[i].transform.position;
			Vector3 curRot = m_elements[i].transform.eulerAngles;

			// The table needs at least as many entries as m_elements; x and y give the position,
			// and z is used as the z rotation angle.
			Vector3 myConstPos = Constants.MENU_DIFF_ELEMS[i];
			Vector3 toPos = new Vector3( myConstPos.x, myConstPos.y, curPos.z);
			Vector3 toRot = new Vector3( 0, 0, myConstPos.z);

			// Each element starts i*0.1 s after the previous one, so they move in index order.
			AnimatePosition.Do(m_elements[i], EZAnimation.ANIM_MODE.FromTo, toPos, curPos, Constants.MENU_INTERP, Constants.MENU_ANIM_DURATION, i*delayConst, null, null);
			AnimateRotation.Do(m_elements[i], EZAnimation.ANIM_MODE.FromTo, toRot, curRot, Constants.MENU_INTERP, Constants.MENU_ANIM_DURATION, i*delayConst, null, null);

			// Each showNext call is timed just after its element's animation starts. m_nextToShow
			// assumes these calls fire in the same index order.
			Invoke("showNext", i*delayConst + 0.01f);
		}
	}

	void showNext()
	{
		m_elements[m_nextToShow].GetComponent<SpriteRoot>().Hide(false);

		SpriteRoot sr = m_elements[m_nextToShow].GetComponent<SpriteRoot>();
		BoxCollider bc = m_elements[m_nextToShow].GetComponent<BoxCollider>();
		if (bc != null)
			bc.size = new Vector3( sr.width, sr.height, 1.0f);

		++m_nextToShow;
	}
}
