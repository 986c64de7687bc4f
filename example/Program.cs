using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Starts the game at level 0 and reads commands, one a line, until input ends or the game quits:
/// click NAME, wait SECONDS, key Escape, show.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Levels.register();
		Host.loadLevel(0);

		string line;
		while (!Host.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			if (words.Length == 0)
				continue;
			else if (words[0] == "click" && !click(arg))
				Console.WriteLine("no shown, enabled button " + arg);
			else if (words[0] == "wait")
				Host.runSeconds(float.Parse(arg, CultureInfo.InvariantCulture));
			else if (words[0] == "key")
				Host.holdKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
			else if (words[0] == "show")
				Console.Write(show());
			else if (words[0] != "click")
				Console.WriteLine("commands: click NAME, wait SECONDS, key Escape, show");
		}
		if (Host.quitRequested)
			Console.WriteLine("quit");
	}

	/// <summary>
	/// Clicks the shown, enabled button whose object name or method is _name; false when there is none.
	/// </summary>
	public static bool click(string _name)
	{
		foreach (GameObject go in Host.objects)
		{
			UIButton btn = go.GetComponent<UIButton>();
			if (btn != null && (go.name == _name || btn.methodToInvoke == _name) && btn.click())
				return true;
		}
		return false;
	}

	/// <summary>
	/// The screen: a line per shown sprite (same lines counted once), the panel each panel manager
	/// shows, and the clips playing.
	/// </summary>
	public static string show()
	{
		List<string> lines = new List<string>();
		foreach (GameObject go in Host.objects)
		{
			SpriteRoot sr = go.GetComponent<SpriteRoot>();
			UIPanelManager pm = go.GetComponent<UIPanelManager>();
			if (sr != null && !sr.IsHidden())
				lines.Add(describe(go, sr));
			if (pm != null)
				lines.Add(go.name + " shows " + (pm.CurrentPanel == null ? "nothing" : pm.CurrentPanel.gameObject.name));
			foreach (AudioSource src in go.GetComponents<AudioSource>())
				if (src.isPlaying)
					lines.Add("playing " + src.clip.name);
		}

		StringBuilder screen = new StringBuilder();
		for (int i=0 ; i<lines.Count ; )
		{
			int same = 1;
			while (i + same < lines.Count && lines[i + same] == lines[i])
				++same;
			screen.AppendLine(same > 1 ? lines[i] + " (x" + same + ")" : lines[i]);
			i += same;
		}
		return screen.ToString();
	}

	static string describe(GameObject _go, SpriteRoot _sr)
	{
		string line = _go.name + " at " + _go.transform.position;
		PackedSprite ps = _sr as PackedSprite;
		UIStateToggleBtn toggle = _sr as UIStateToggleBtn;
		SpriteText text = _go.GetComponentInChildren<SpriteText>();
		if (ps != null)
			line += ps.frame < 0 ? " back" : " frame " + ps.frame + " layer " + ps.drawLayer;
		if (toggle != null)
			line += " " + toggle.StateName;
		if (text != null && text.Text != "")
			line += " \"" + text.Text + "\"";
		if (_sr.color.a < 0.99f)
			line += " alpha " + _sr.color.a.ToString("0.00", CultureInfo.InvariantCulture);
		return line;
	}
}
