// The start: a console program that does the engine's part for the game's scripts. It registers the scene builders
// (what a scene file would hold), loads a scene, runs the player loop, plays a scenario's input as a player would,
// and prints what the game shows and plays.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Marks a static method that builds the scene of that name.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class SceneBuilderAttribute : Attribute {
	public string name;
	public SceneBuilderAttribute(string name) { this.name = name; }
}

/// <summary>Marks a static method that plays one scenario of the start; a string[] parameter gets the words after its name.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class ScenarioAttribute : Attribute {
	public string name, description;
	public ScenarioAttribute(string name, string description) { this.name = name; this.description = description; }
}

public static class Scenes {
	static IEnumerable<(MethodInfo method, T attr)> Marked<T>() where T : Attribute {
		return typeof(Scenes).Assembly.GetTypes()
			.SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
			.Select(m => (m, m.GetCustomAttribute<T>()))
			.Where(p => p.Item2 != null);
	}

	/// <summary>Registers every scene builder with the engine, as the build's scene list would.</summary>
	public static void RegisterAll() {
		foreach (var (method, attr) in Marked<SceneBuilderAttribute>()) {
			var m = method;
			Host.RegisterScene(attr.name, () => m.Invoke(null, null));
		}
	}

	public static Dictionary<string, (MethodInfo method, string description)> Scenarios() {
		return Marked<ScenarioAttribute>().OrderBy(p => p.attr.name)
			.ToDictionary(p => p.attr.name, p => (p.method, p.attr.description));
	}
}

public static class Program {
	public static int Main(string[] args) {
		var scenarios = Scenes.Scenarios();
		if (args.Length == 0 || !scenarios.ContainsKey(args[0])) {
			if (args.Length > 0)
				Console.WriteLine("unknown scenario: " + args[0]);
			Console.WriteLine("usage: dotnet run --project example -- <scenario>");
			int width = scenarios.Keys.Max(k => k.Length) + 2;
			foreach (var s in scenarios)
				Console.WriteLine("  " + s.Key.PadRight(width) + s.Value.description);
			return args.Length == 0 ? 0 : 1;
		}
		Host.Reset();
		Scenes.RegisterAll();
		Host.echo = true;
		try {
			MethodInfo method = scenarios[args[0]].method;
			method.Invoke(null, method.GetParameters().Length == 0 ? null : new object[] { args.Skip(1).ToArray() });
		} catch (TargetInvocationException e) {
			Console.WriteLine(e.InnerException);
			return 1;
		}
		return 0;
	}
}
