using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 영어 텍스트 (Resources/Texts: 키, 탭, 텍스트)
/// </summary>
public static class LocalizationText
{
	private static Dictionary<string, string> dicText;

	/// <summary>
	/// 없는 키는 키를 그대로 돌려준다
	/// </summary>
	public static string GetText(string key)
	{
		if (dicText == null)
		{
			dicText = new Dictionary<string, string>();
			foreach (string line in Resources.Load<TextAsset>("Texts").text.Split('\n'))
			{
				string[] kv = line.TrimEnd('\r').Split('\t');
				if (kv.Length == 2)
				{
					dicText[kv[0]] = kv[1];
				}
			}
		}
		string text;
		return dicText.TryGetValue(key, out text) ? text : key;
	}
}
