// The host's part (what Unity and NGUI do): loads GameScene, then reads lines from standard input:
// "wait SECONDS" moves game time on; "COMPONENT[#N] METHOD [ARGS]" clicks, calling that method on the
// N-th component of that type in the scene (from 0); end of input quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

GameScene.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try
	{
		if (words.Length == 0)
		{
			continue;
		}
		if (words[0] == "wait")
		{
			EngineHost.Advance(double.Parse(words[1], CultureInfo.InvariantCulture));
			continue;
		}
		string[] target = words[0].Split('#');
		Type type = typeof(GameScene).Assembly.GetType(target[0]) ?? typeof(UILabel).Assembly.GetType(target[0]) ?? throw new Exception("no component " + target[0]);
		UnityEngine.Object component = UnityEngine.Object.FindObjectsOfType(type)[target.Length > 1 ? int.Parse(target[1]) : 0];
		MethodInfo method = type.GetMethods().First(m => m.Name == words[1] && m.GetParameters().Length >= words.Length - 2);
		object[] values = method.GetParameters().Select((p, i) => i + 2 < words.Length ? Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
		method.Invoke(component, values);
		EngineHost.Advance(0);
	}
	catch (Exception e)
	{
		Console.WriteLine("error: " + line + ": " + (e.InnerException ?? e).Message);
	}
}
EngineHost.Quit();
