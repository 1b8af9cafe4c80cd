// Small helpers the scene builders use to make blank objects: art is not here, so every object is
// an empty transform with only the components that the scripts look up.
using System.Collections.Generic;
using UnityEngine;

public static class Build
{
	public static GameObject Obj(string name, Transform parent = null, Vector3 position = default, string tag = null, bool active = true)
	{
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		g.transform.parent = parent;
		g.transform.localPosition = position;
		g.transform.localRotation = Quaternion.identity;
		g.SetActive(active);
		return g;
	}

	/// <summary>A blank box with a collider and a renderer.</summary>
	public static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, bool trigger, string tag = null, int layer = 0)
	{
		var g = Obj(name, parent, position, tag);
		g.layer = layer;
		var box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		g.AddComponent<MeshRenderer>();
		return g;
	}

	/// <summary>Every button built, for the host to list the ones on screen.</summary>
	public static readonly List<GameObject> Buttons = new List<GameObject>();

	/// <summary>A button: a box that the camera in front of it can click; onMousePress when it handles the name.</summary>
	public static GameObject Button(string name, Transform parent, float x, float y, bool pressable = true)
	{
		var g = Box(name, parent, new Vector3(x, y, 0), new Vector3(1.4f, 0.8f, 0.2f), false);
		if (pressable) g.AddComponent<onMousePress>();
		Buttons.Add(g);
		return g;
	}

	public static TextMesh Text(string name, Transform parent, float x = 0, float y = 0, string text = "")
	{
		var t = Obj(name, parent, new Vector3(x, y, 0)).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	public static GameObject Blank(string name, Transform parent, Vector3 position = default, bool active = true)
	{
		var g = Obj(name, parent, position, null, active);
		g.AddComponent<MeshRenderer>();
		return g;
	}

	public static AudioClip Clip(string name, float length = 1)
	{
		return new AudioClip { name = name, length = length };
	}

	public static AudioSource Sound(GameObject g, string clip = null, float length = 1)
	{
		var a = g.AddComponent<AudioSource>();
		if (clip != null) a.clip = Clip(clip, length);
		return a;
	}

	public static GameObject SoundObj(string name, Transform parent)
	{
		var g = Obj(name, parent);
		Sound(g, name);
		return g;
	}

	public static AudioClip[] Clips(string name, int count)
	{
		var clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = Clip(name + (i + 1));
		return clips;
	}

	/// <summary>A camera at the position, looking along +z.</summary>
	public static Camera Camera(string name, Vector3 position, bool main = true)
	{
		var g = Obj(name, null, position, main ? "MainCamera" : null);
		return g.AddComponent<Camera>();
	}

	public static GameObject[] Bars(string name, Transform parent, int count)
	{
		var bars = new GameObject[count];
		for (int i = 0; i < count; i++) bars[i] = Blank(name + (i + 1), parent, new Vector3(0.3f * i, 0, 0));
		return bars;
	}

	/// <summary>A power bar: a holder with its "Bar" child, which the game scales.</summary>
	public static GameObject PowerBar(string name, Transform parent, float y)
	{
		var g = Obj(name, parent, new Vector3(-8, y, 0));
		Text(name + "label", g.transform, -1, 0, name);
		Blank("Bar", g.transform);
		return g;
	}
}
