// Replacement for PlayerPrefsX, the array helpers the game calls: each array is kept in PlayerPrefs
// under its own key, so PlayerPrefs.HasKey sees it. Written from its callers.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	const char Separator = '\u001f';

	public static void SetIntArray(string key, int[] values) => PlayerPrefs.SetString(key, string.Join(",", values));
	/// <summary>The stored array, or one of the given size filled with the default when none is stored.</summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize) =>
		Get(key, defaultSize, defaultValue, s => s.Split(',').Select(int.Parse).ToArray());

	public static void SetStringArray(string key, string[] values) => PlayerPrefs.SetString(key, string.Join(Separator.ToString(), values));
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize) =>
		Get(key, defaultSize, defaultValue, s => s.Split(Separator));

	static T[] Get<T>(string key, int size, T fallback, Func<string, T[]> parse)
	{
		string stored = PlayerPrefs.GetString(key, null);
		T[] values = string.IsNullOrEmpty(stored) ? new T[0] : parse(stored);
		return values.Concat(Enumerable.Repeat(fallback, Math.Max(0, size - values.Length))).ToArray();
	}
}
