// Stands in for the Unity player's input: the typed commands that take the place of taps on the
// missing scenes. Each prints plain text.
//   show [Type]                 live objects with their components and the text of active labels
//   call Type Method [args...]  invokes a method on the live component of that type; with none live,
//                               a public static method of that name on the type (call AppMaster OnBack)
//   click Name                  sends OnClick to the object of that name (a UIButton runs its onClick)
//   type Name text              sets the UIInput's value on the object of that name
//   press X Y | move X Y        the mouse (a touch) goes down at / moves to the screen point X Y (pixels,
//   release                     from the bottom left of the 1280x720 screen); release lets it go
//   press Name | release Name   sends NGUI's OnPress(true) / OnPress(false) to the object of that name
//   wait seconds                lets the frames run that long before the next command
//   quit
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Player
{
	public class Commands
	{
		public bool quit { get; private set; }
		public bool waiting { get { return waitLeft > 0f; } }

		float waitLeft = 0f;

		public void Tick(float seconds)
		{
			if (waitLeft > 0f)
				waitLeft -= seconds;
		}

		public void Run(string line)
		{
			string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return;

			Console.WriteLine("> " + line.Trim());
			try
			{
				switch (words[0])
				{
				case "show": Show(words.Length > 1 ? words[1] : null); break;
				case "call": Call(words); break;
				case "click": Click(Rest(line, 1)); break;
				case "type": TypeText(words); break;
				case "press": Press(words, true); break;
				case "move": Input.Move(Point(words)); Console.WriteLine("moved to " + words[1] + " " + words[2]); break;
				case "release": Press(words, false); break;
				case "wait": waitLeft = float.Parse(words[1], CultureInfo.InvariantCulture); break;
				case "quit": quit = true; break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
				}
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Console.WriteLine("error: " + inner.GetType().Name + ": " + inner.Message);
			}
		}

		static string Rest(string line, int skip)
		{
			string rest = line.Trim();
			for (int i = 0; i < skip; i++)
			{
				int space = rest.IndexOfAny(new[] { ' ', '\t' });
				rest = space < 0 ? string.Empty : rest.Substring(space + 1).TrimStart();
			}
			return rest;
		}

		void Show(string typeName)
		{
			foreach (GameObject go in EngineLoop.AllObjects)
			{
				Component[] components = go.GetComponents<Component>();
				if (typeName != null && components.Any(c => c != null && c.GetType().Name == typeName) == false)
					continue;

				int depth = 0;
				for (Transform t = go.transform.parent; t != null; t = t.parent)
					depth++;

				StringBuilder sb = new StringBuilder();
				sb.Append(' ', depth * 2).Append(go.name);
				if (go.activeInHierarchy == false)
					sb.Append(" (inactive)");
				sb.Append(" [").Append(string.Join(", ", components.Where(c => c != null && (c is Transform) == false).Select(c => c.GetType().Name))).Append(']');
				foreach (Component c in components)
				{
					if (c != null && c.GetType().Name == "UILabel" && go.activeInHierarchy)
						sb.Append(" \"").Append(Get(c, "text")).Append('"');
				}
				Console.WriteLine(sb.ToString());
			}
		}

		void Call(string[] words)
		{
			Component target = FindComponent(words[1]);
			Type type = target != null ? target.GetType() : FindType(words[1]);
			if (type == null)
			{
				Console.WriteLine("no live " + words[1]);
				return;
			}

			// With no live component only a public static method is reached.
			BindingFlags flags = target != null
				? BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy
				: BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy;
			string[] args = words.Skip(3).ToArray();
			MethodInfo method = type.GetMethods(flags)
				.FirstOrDefault(m => m.Name == words[2] && m.GetParameters().Count(p => p.IsOptional == false) <= args.Length && m.GetParameters().Length >= args.Length);
			if (method == null)
			{
				Console.WriteLine((target == null ? "no live " + words[1] + " and no static method " : "no method ") + words[1] + "." + words[2] + " taking " + args.Length + " arguments");
				return;
			}

			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
				values[i] = i < args.Length ? Convert(args[i], parameters[i].ParameterType) : parameters[i].DefaultValue;

			object result = method.Invoke(method.IsStatic ? null : target, values);
			if (method.ReturnType != typeof(void))
				Console.WriteLine(result == null ? "null" : result.ToString());
			Console.WriteLine("called " + type.Name + "." + method.Name);
		}

		void Click(string name)
		{
			GameObject go = FindObject(name);
			if (go == null)
			{
				Console.WriteLine("no live object " + name);
				return;
			}

			// A UIButton runs its onClick from its own OnClick, as a tap would.
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			Console.WriteLine("clicked " + name);
		}

		static Vector2 Point(string[] words)
		{
			return new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
		}

		// At a point the mouse goes down or up; on a named object, NGUI's press message is sent as a touch on it would.
		void Press(string[] words, bool pressed)
		{
			if (words.Length == 2)
			{
				GameObject go = FindObject(words[1]);
				if (go == null)
				{
					Console.WriteLine("no live object " + words[1]);
					return;
				}
				go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
				Console.WriteLine((pressed ? "pressed " : "released ") + words[1]);
			}
			else if (pressed)
			{
				Input.Press(Point(words));
				Console.WriteLine("pressed at " + words[1] + " " + words[2]);
			}
			else
			{
				Input.Release();
				Console.WriteLine("released");
			}
		}

		void TypeText(string[] words)
		{
			GameObject go = FindObject(words[1]);
			Component input = go == null ? null : go.GetComponents<Component>().FirstOrDefault(c => c != null && c.GetType().Name == "UIInput");
			if (input == null)
			{
				Console.WriteLine("no live UIInput on " + words[1]);
				return;
			}

			string text = string.Join(" ", words.Skip(2));
			PropertyInfo value = input.GetType().GetProperty("value");
			value.SetValue(input, text);
			Console.WriteLine("typed into " + words[1]);
		}

		static Component FindComponent(string typeName)
		{
			Component inactive = null;
			foreach (GameObject go in EngineLoop.AllObjects)
			{
				foreach (Component c in go.GetComponents<Component>())
				{
					if (c == null || c.GetType().Name != typeName)
						continue;
					if (go.activeInHierarchy)
						return c;
					if (inactive == null)
						inactive = c;
				}
			}
			return inactive;
		}

		// The type of that name (without namespace, or with it) in the loaded assemblies.
		static Type FindType(string typeName)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = assembly.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				Type found = types.FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
				if (found != null)
					return found;
			}
			return null;
		}

		static GameObject FindObject(string name)
		{
			GameObject inactive = null;
			foreach (GameObject go in EngineLoop.AllObjects)
			{
				if (go.name != name)
					continue;
				if (go.activeInHierarchy)
					return go;
				if (inactive == null)
					inactive = go;
			}
			return inactive;
		}

		static object Get(object target, string member)
		{
			Type type = target.GetType();
			PropertyInfo property = type.GetProperty(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (property != null)
				return property.GetValue(target);
			FieldInfo field = type.GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return field == null ? null : field.GetValue(target);
		}

		static object Convert(string text, Type type)
		{
			if (type == typeof(string))
				return text;
			if (type.IsEnum)
				return Enum.Parse(type, text, true);
			if (type == typeof(bool))
				return bool.Parse(text);
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}
