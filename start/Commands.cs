// The start's typed commands, so that a person can play headless (read from standard input by Program, and
// run in-process by the tests): screen, click PATH, toggle PATH, type PATH TEXT, slide PATH VALUE, key NAME, wait SECONDS, quit.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Dortatia.Start
{
	public sealed class Commands
	{
		readonly TextWriter _out;

		public Commands(TextWriter output)
		{
			_out = output;
		}

		/// <summary>Runs one command line and writes what it shows; false once the game has quit.</summary>
		public bool Run(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return true;
			try
			{
				switch (words[0])
				{
					case "screen":
						Screen();
						break;
					case "wait":
						Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
						break;
					case "quit":
						Player.Quit();
						break;
					case "click":
						Player.Click(Target(words[1]));
						Player.Step();
						break;
					case "toggle":
						Toggle toggle = Get<Toggle>(Target(words[1]));
						if (toggle == null)
							throw new ArgumentException("no toggle at " + words[1]);
						toggle.isOn = !toggle.isOn;
						Player.Step();
						break;
					case "type":
						Player.Type(Target(words[1]), words.Length > 2 ? words[2] : "");
						Player.Step();
						break;
					case "slide":
						Slider slider = Get<Slider>(Target(words[1]));
						if (slider == null)
							throw new ArgumentException("no slider at " + words[1]);
						slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
						Player.Step();
						break;
					case "key":
						Player.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
						Player.Step();
						break;
					default:
						_out.WriteLine("commands: screen, click PATH, toggle PATH, type PATH TEXT, slide PATH VALUE, key NAME, wait SECONDS, quit");
						break;
				}
			}
			catch (Exception e)
			{
				_out.WriteLine(words[0] + ": " + e.Message);
			}
			return !Player.QuitRequested;
		}

		static GameObject Target(string path)
		{
			GameObject go = Player.Find(path);
			if (go == null || !go.activeInHierarchy)
				throw new ArgumentException("no active object " + path);
			// nor one under a switched-off canvas, which the screen does not show
			for (Transform t = go.transform; t != null; t = t.parent)
				foreach (Canvas canvas in t.gameObject.GetComponents<Canvas>())
					if (!canvas.enabled)
						throw new ArgumentException("no active object " + path);
			return go;
		}

		// the scene, then every active object that shows something, by path, with its text or value
		void Screen()
		{
			_out.WriteLine("scene " + Application.loadedLevelName);
			foreach (GameObject root in Player.Roots)
				List(root);
		}

		void List(GameObject go)
		{
			if (!go.activeSelf)
				return;
			foreach (Canvas canvas in go.GetComponents<Canvas>())
				if (!canvas.enabled)
					return;
			string shown = Shown(go);
			if (shown != null)
				_out.WriteLine(Player.PathOf(go) + " " + shown);
			foreach (Transform child in go.transform)
				List(child.gameObject);
		}

		static string Shown(GameObject go)
		{
			InputField input = Get<InputField>(go);
			if (input != null)
				return "[input] " + Quote(input.text);
			Toggle toggle = Get<Toggle>(go);
			if (toggle != null)
				return "[toggle] " + (toggle.isOn ? "on" : "off");
			Slider slider = Get<Slider>(go);
			if (slider != null)
				return "[slider] " + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
			Button button = Get<Button>(go);
			if (button != null)
				return "[button]" + (button.interactable ? "" : " disabled");
			Text text = Get<Text>(go);
			if (text != null)
				return Quote(text.text);
			Image image = Get<Image>(go);
			if (image != null)
				return "[image]" + (image.sprite != null ? " " + image.sprite.name : "");
			return null;
		}

		// an enabled component of the object, without making one on a placeholder
		static T Get<T>(GameObject go) where T : Behaviour
		{
			foreach (T c in go.GetComponents<T>())
				if (c.enabled)
					return c;
			return null;
		}

		static string Quote(string text)
		{
			return "\"" + (text ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";
		}
	}
}
