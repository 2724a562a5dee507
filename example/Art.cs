// The host's part: blank placeholder art and the small helpers the scene builders use to set up objects as Unity's editor would.
using System;
using UnityEngine;

static class Art
{
	public static Texture2D Tex(string name)
	{
		Texture2D t = new Texture2D(2, 2);
		t.name = name;
		return t;
	}

	public static Texture2D[] Texs(string prefix, int count)
	{
		Texture2D[] list = new Texture2D[count];
		for (int i = 0; i < count; i++) list[i] = Tex(prefix + (i + 1));
		return list;
	}

	public static AudioClip Clip(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false, false);
	}

	public static GameObject Go(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	public static GameObject Go(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = Go(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return (T)go.AddComponent(typeof(T));
	}

	// a sound object as the sound library holds them: an object with its audio source
	public static GameObject SoundObject(string name)
	{
		GameObject go = new GameObject(name);
		Add<AudioSource>(go).clip = Clip(name, 2f);
		Player.Prefab(go);
		return go;
	}

	public static void Animate(Animation anim, string state, float length)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = state;
		clip.length = length;
		anim.AddClip(clip, state);
	}

	public static GUIStyle Style(Color text)
	{
		GUIStyle s = new GUIStyle();
		s.normal.textColor = text;
		return s;
	}
}
