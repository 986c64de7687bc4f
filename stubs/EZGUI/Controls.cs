// Small working replacement for the EZ GUI controls the game's scripts call, written for this
// project from those calls (not the plug-in's code). A host program clicks buttons with click().
using System;
using UnityEngine;

public class UIButton : SpriteRoot
{
	public enum CONTROL_STATE { NORMAL, OVER }

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public bool controlIsEnabled = true;
	public CONTROL_STATE controlState;

	public void SetControlState(CONTROL_STATE _state) { controlState = _state; }

	/// <summary>A click counts only while the button is shown and enabled; false when it doesn't.</summary>
	public bool click()
	{
		if (IsHidden() || !controlIsEnabled)
			return false;
		onClicked();
		return true;
	}

	protected virtual void onClicked()
	{
		if (scriptWithMethodToInvoke != null)
			scriptWithMethodToInvoke.callMethod(methodToInvoke);
	}
}

/// <summary>A click moves it to its next state, then calls its method.</summary>
public class UIStateToggleBtn : UIButton
{
	public string[] states;
	int m_stateNum;

	public string StateName { get { return states[m_stateNum]; } }
	public int StateNum { get { return m_stateNum; } }

	public void SetToggleState(string _stateName) { m_stateNum = Array.IndexOf(states, _stateName); }
	public void SetToggleState(int _stateNum) { m_stateNum = _stateNum; }

	protected override void onClicked()
	{
		m_stateNum = (m_stateNum + 1) % states.Length;
		base.onClicked();
	}
}

public class UIPanel : MonoBehaviour
{
	public int index;
}

/// <summary>Shows at most one of its panels at a time.</summary>
public class UIPanelManager : MonoBehaviour
{
	public UIPanel[] panels;
	UIPanel m_current;

	public UIPanel CurrentPanel { get { return m_current; } }

	public void BringIn(int _index) { m_current = Array.Find(panels, p => p.index == _index); }
	public void BringInImmediate(int _index) { BringIn(_index); }
	public void Dismiss() { m_current = null; }

	public void MoveForward() { BringIn((currentIndex + 1) % panels.Length); }
	public void MoveBack() { BringIn((currentIndex + panels.Length - 1) % panels.Length); }

	int currentIndex { get { return m_current == null ? 0 : m_current.index; } }
}
