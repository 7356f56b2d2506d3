// The console host: it plays the engine's part and no more. It builds the scenes in code as Unity
// would load them, runs frames and passes on the player's input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	public const float Step = 1f / 30f;

	public static void Main ()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Start ();
		for (string line; (line = Console.ReadLine ()) != null;)
			Exec (line);
	}

	/// <summary>Registers the scenes and loads "game 1", as the app's start would.</summary>
	public static void Start ()
	{
		Engine.Reset ();
		Engine.Register ("game 1", Scenes.Shooting);
		Engine.Register ("game", Scenes.Game);
		Application.LoadLevelAsync ("game 1");
		Engine.Frame (Step);
	}

	public static void Exec (string line)
	{
		string[] words = line.Trim ().Split (' ', 2);
		try {
			if (words [0] == "click")
				Click (words [1]);
			else if (words [0] == "wait")
				for (int n = (int)MathF.Round (Number (words [1]) / Step); n > 0; n--)
					Engine.Frame (Step);
			else if (words [0] == "look") {
				float[] angles = words [1].Split (' ').Select (Number).ToArray ();
				Camera.main.transform.rotation = Quaternion.Euler (angles [0], angles [1], 0f);
			} else if (words [0] != "")
				Member (words [0], words.Length > 1 ? words [1] : null);
		} catch (Exception e) {
			Engine.Output ("? " + (e.InnerException ?? e).Message);
		}
	}

	static float Number (string text) => float.Parse (text, CultureInfo.InvariantCulture);

	/// <summary>A click as NGUI sends it: only to an active object whose button and collider are enabled.</summary>
	static void Click (string name)
	{
		GameObject target = Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		Collider collider = target?.GetComponent<Collider> ();
		UIButton button = target?.GetComponent<UIButton> ();
		if (target == null || (collider != null && !collider.enabled) || (button != null && !button.isEnabled))
			Engine.Output (name + " takes no click");
		else
			target.SendMessage ("OnClick");
	}

	/// <summary>TYPE.MEMBER [VALUE] on the live component of that type: calls a method, or prints or
	/// sets a field or property as the Inspector would.</summary>
	static void Member (string path, string value)
	{
		string[] parts = path.Split ('.');
		Type type = typeof(Engine).Assembly.GetTypes ().First (t => t.Name == parts [0]);
		object target = Engine.objects.OrderBy (g => !g.activeInHierarchy).SelectMany (g => g.components).FirstOrDefault (type.IsInstanceOfType);
		MemberInfo member = type.GetMember (parts [1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static) [0];
		if (member is MethodInfo method) {
			method.Invoke (target, method.GetParameters ().Select (p => value == null ? p.DefaultValue : Parse (value, p.ParameterType)).ToArray ());
			return;
		}
		var field = member as FieldInfo;
		var property = member as PropertyInfo;
		if (value != null) {
			object v = Parse (value, field?.FieldType ?? property.PropertyType);
			if (field != null)
				field.SetValue (target, v);
			else
				property.SetValue (target, v);
		} else {
			object v = field != null ? field.GetValue (target) : property.GetValue (target);
			Engine.Output (path + " = " + (v is Array a ? string.Join (", ", a.Cast<object> ()) : v));
		}
	}

	static object Parse (string value, Type type) =>
		type.IsEnum ? Enum.Parse (type, value) : Convert.ChangeType (value, type, CultureInfo.InvariantCulture);
}
