/*
 * Adjusts every listed camera's orthographic size on Android screens wider than 854 pixels, once
 * when the menu wakes and once more on its first qualifying Update. Subclasses call
 * onAwakeCamResize from Awake and onUpdateCamResize from Update, and m_hasUpdatedCam keeps the
 * second step to one run.
 */
using UnityEngine;

public class MainScriptCommon : MonoBehaviour
{
	public Camera[] m_cams;

	bool m_hasUpdatedCam = false;

	protected void onAwakeCamResize()
	{
		// if not on PC
		if (Constants.IS_ANDROID && Screen.width>854)
			foreach (Camera cam in m_cams)
				cam.orthographicSize *= Constants.CAM_ASP_RATIO_FORWARD;
	}

	protected void onUpdateCamResize()
	{
		// if not on PC
		if (!m_hasUpdatedCam && Constants.IS_ANDROID && Screen.width>854)
		{
			m_hasUpdatedCam = true;
			foreach (Camera cam in m_cams)
				cam.orthographicSize /= Constants.CAM_ASP_RATIO_BACKWARD;
		}
	}
}
