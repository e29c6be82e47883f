using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Spine {
/// <summary>
/// Wakes first in the scene: holds the settings, the vars and the font sets that the rest reads.
/// </summary>
public class BackBone : BaseClass {

	[Serializable]
	public class FontSet {
		public string name;
		public FontDefinition[] fonts;

		[Serializable]
		public class FontDefinition {
			public float size;
			public Font font;
			public Font fontNumOnly;
		}
	}

	public static BackBone instance;
	public static Settings settings;
	public static Dictionary<string, FontSet> fontSetDictionary;
	/// <summary>
	/// Set only once ads are paid for; nothing in this project pays.
	/// </summary>
	public static bool adsDisabled;
	public static float deltaTime { get { return Time.deltaTime; } }

	public FontSet[] fontSets;
	public float fontScale = 1;

	// -------------------------------------------------------------------------------------------------------
	// virtual

	void Awake() {
		instance = this;
		fontSetDictionary = new Dictionary<string, FontSet>();
		for (int i = 0; i < fontSets.Length; i++) { fontSetDictionary[fontSets[i].name] = fontSets[i]; }

		TextAsset asset = (TextAsset)Resources.Load("settings");
		settings = new Settings((Dictionary<string, object>)Parse(JsonDocument.Parse(asset.text).RootElement));
		for (int i = 0; i < settings.vars.Length; i++) { VarManager.lookup[settings.vars[i].name] = settings.vars[i]; }
		for (int i = 0; i < settings.missions.Length; i++) { settings.missions[i].Initialize(i); }
		for (int i = 0; i < settings.unlockables.Length; i++) { settings.unlockables[i].Initialize(i); }
	}

	/// <summary>
	/// Turns JSON into the plain values that SettingsBase reads: dictionaries, lists, long, double,
	/// string and bool.
	/// </summary>
	private static object Parse(JsonElement e) {
		switch (e.ValueKind) {
			case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Parse(p.Value));
			case JsonValueKind.Array: return e.EnumerateArray().Select(Parse).ToList();
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
}
