/*
 * Registers the scene builders and loads MapEditor or Title, then splits each input line on spaces
 * and hands it to Command. Command dispatches on the first word, and an exception from any command
 * is printed so that one bad line does not end the run. The touch commands go through Press, which
 * keeps the pressed object and the last position in static fields from one call to the next. A
 * Began touch must come before Moved or Ended for drag or release events to reach an object.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: boots the engine stand-in on the game's first scene and runs frames, reading one
/// command a line from standard input (frames, tap, send, touch, pause, resume, show, quit).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		// Only an exact first argument of MapEditor picks the editor; any other argument, or none,
		// starts at Title.
		bool editor = args.Length > 0 && args[0] == "MapEditor";
		Scenes.Register(editor);
		Engine.LoadScene(editor ? "MapEditor" : "Title");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] arg = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped, so a command script can hold
			// comments.
			if (arg.Length == 0 || arg[0].StartsWith("#"))
			{
				continue;
			}
			if (arg[0] == "quit")
			{
				break;
			}
			// A missing word gives IndexOutOfRangeException and a bad number gives
			// FormatException; either is printed after "host: " and reading goes on.
			try
			{
				Command(arg);
			}
			catch (Exception e)
			{
				Console.WriteLine("host: " + e.Message);
			}
		}
		// Reached both on quit and at the end of input, so prefs are saved either way.
		PlayerPrefs.Save();
		return 0;
	}

	public static void Command(string[] arg)
	{
		switch (arg[0])
		{
		case "frames":
			Engine.Frames(int.Parse(arg[1]));
			break;
		case "tap":
			Tap(Find(arg[1]));
			break;
		case "send":
			GameObject target = Find(arg[1]);
			// With more than three words, the rest is joined into one string argument: "send Obj
			// Msg a b" sends "a b" to Msg.
			if (arg.Length > 3)
			{
				target.SendMessage(arg[2], string.Join(" ", arg.Skip(3)), SendMessageOptions.RequireReceiver);
			}
			else
			{
				target.SendMessage(arg[2]);
			}
			break;
		case "touch":
			Vector2 position = new Vector2(float.Parse(arg[1]), float.Parse(arg[2]));
			// The phase name is matched ignoring case, so "began" works; an unknown name throws.
			TouchPhase phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), arg[3], true);
			Engine.Touch(position, phase);
			// The engine's touch is set first, then the NGUI events are sent, then one frame runs
			// so the game reads the touch.
			Press(position, phase);
			Engine.Frame();
			break;
		case "pause":
			Engine.ApplicationPause(true);
			break;
		case "resume":
			Engine.ApplicationPause(false);
			break;
		case "show":
			Console.WriteLine(Show(arg[1]));
			break;
		default:
			Console.WriteLine("host: unknown command " + arg[0]);
			break;
		}
	}

	// A finger's press and release: the engine's mouse messages and NGUI's touch events.
	public static void Tap(GameObject target)
	{
		// A touch reaches only an object whose collider takes it.
		if ((target.collider != null && !target.collider.enabled) || (target.collider2D != null && !target.collider2D.enabled))
		{
			Console.WriteLine("host: " + target.name + " takes no touch now");
			return;
		}
		// Sent in press, release, click order, as one finger tap would produce them.
		target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The object hit at Began, kept across touch commands; null when nothing was hit or after
	/// release.
	/// </summary>
	static GameObject pressed;
	/// <summary>
	/// Set on every phase, so a move from (100,200) to (110,190) sends OnDrag (10,-10).
	/// </summary>
	static Vector2 lastPosition;

	// NGUI's touch events, as UICamera sends them: OnPress(true) to the object under the finger,
	// then to that object OnDrag with each move (in pixels) and OnPress(false) on release.
	static void Press(Vector2 position, TouchPhase phase)
	{
		RaycastHit hit;
		if (phase == TouchPhase.Began)
		{
			// Only a 3D collider under the main camera's ray is hit.
			pressed = Physics.Raycast(Camera.main.ScreenPointToRay(position), out hit) ? hit.collider.gameObject : null;
			if (pressed != null)
			{
				pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (pressed != null && phase == TouchPhase.Moved)
		{
			pressed.SendMessage("OnDrag", position - lastPosition, SendMessageOptions.DontRequireReceiver);
		}
		else if (pressed != null && (phase == TouchPhase.Ended || phase == TouchPhase.Canceled))
		{
			pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			pressed = null;
		}
		lastPosition = position;
	}

	public static string Show(string name)
	{
		GameObject target = Engine.FindAny(name);
		if (target == null)
		{
			return name + ": not found";
		}
		string text = name + ": active=" + target.activeInHierarchy + " position=" + target.transform.position;
		tk2dTextMesh mesh = target.GetComponent<tk2dTextMesh>();
		UILabel label = target.GetComponent<UILabel>();
		if (mesh != null)
		{
			text += " text=\"" + mesh.text + "\"";
		}
		// When an object has both text components, both texts are appended.
		if (label != null)
		{
			text += " text=\"" + label.text + "\"";
		}
		tk2dBaseSprite sprite = target.GetComponent<tk2dBaseSprite>();
		if (sprite != null)
		{
			text += " sprite=" + sprite.spriteName + " color=" + sprite.color;
		}
		UIButton button = target.GetComponent<UIButton>();
		if (button != null)
		{
			text += " button=" + (button.isEnabled ? "enabled" : "disabled");
		}
		return text;
	}

	static GameObject Find(string name)
	{
		// GameObject.Find sees only active objects, so tap or send on an inactive object throws
		// here.
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			throw new ArgumentException("no active object " + name);
		}
		return target;
	}
}
