// Host side: small helpers the screen builders use to make their objects in code (there are no scene files).
// While a screen is built (Screens wraps every builder in Begin/End), the roots made by Go sit under an
// inactive stage, so no Awake runs before the builder has set the fields; End then makes them roots and
// activates them in the order they were made, as a scene load does. A root the builder switched off
// itself (SetActive(false)) stays off. Prefab(name) gives a template that scripts copy with
// Instantiate / NGUITools.AddChild: it is active itself (so its copies are) but kept under an inactive
// holder, so the template never runs.
using System;
using System.Collections.Generic;
using UnityEngine;
using GlobalEnums;

public static class SceneKit
{
	static GameObject stage;

	public static void Begin()
	{
		stage = new GameObject("stage");
		stage.SetActive(false);
	}

	public static void End()
	{
		if (!stage) return;
		var roots = new List<Transform>();
		foreach (Transform t in stage.transform) roots.Add(t);
		var s = stage;
		stage = null;
		prefabs = null;
		foreach (var t in roots)
		{
			bool on = t.gameObject.activeSelf;
			t.gameObject.SetActive(false);
			t.parent = null;
			t.gameObject.SetActive(on);
		}
		UnityEngine.Object.DestroyImmediate(s);
	}

	// New object under parent (or a root of the screen being built), local position zero, scale one.
	public static GameObject Go(string name, GameObject parent = null)
	{
		var go = new GameObject(name);
		var p = parent ? parent : stage;
		if (p) go.transform.parent = p.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = new Vector3(1, 1, 1);
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Go(name, parent).AddComponent<T>();
	}

	// Inactive object (a panel or root shown later).
	public static GameObject Off(string name, GameObject parent = null)
	{
		var go = Go(name, parent);
		go.SetActive(false);
		return go;
	}

	static GameObject prefabs;

	public static GameObject Prefab(string name)
	{
		if (!prefabs) prefabs = Off("Prefabs");
		return Go(name, prefabs);
	}

	public static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	public static Texture2D Tex(string name)
	{
		return new Texture2D(2, 2) { name = name };
	}

	// Sets every public AudioClip field of c to a blank clip named after the field.
	public static void Clips(Component c)
	{
		foreach (var f in c.GetType().GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Clip(f.Name));
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		var l = Add<UILabel>(name, parent);
		l.text = text;
		return l;
	}

	public static UISprite Sprite(string name, GameObject parent, string sprite = "")
	{
		var s = Add<UISprite>(name, parent);
		s.spriteName = sprite;
		return s;
	}

	// A UITexture on a new object, or on parent itself when name is null.
	public static UITexture Texture(string name, GameObject parent, Texture2D tex = null)
	{
		var t = name == null ? parent.AddComponent<UITexture>() : Add<UITexture>(name, parent);
		t.mainTexture = tex;
		return t;
	}

	// A tappable object: UIButton, BoxCollider and the button sound.
	public static GameObject Button(string name, GameObject parent)
	{
		var go = Go(name, parent);
		go.AddComponent<UIButton>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButtonSoundEx>();
		return go;
	}

	// Home button named after its type, its background texture the button's own UITexture.
	public static HomeButtonBase HomeButton(enumHomeButtonType type, GameObject parent)
	{
		var go = Button(type.ToString(), parent);
		var b = go.AddComponent<HomeButtonBase>();
		b.buttonType = type;
		b.btnUITexture = Texture(null, go, Tex(type.ToString()));
		b.textureON = Tex(type + "ON");
		b.textureOFF = Tex(type + "OFF");
		return b;
	}

	public static GameButtons GameButton(enumGameButtonType type, GameObject parent)
	{
		var go = Button(type.ToString(), parent);
		var b = go.AddComponent<GameButtons>();
		b.buttonType = type;
		b.btnUITexture = Texture(null, go, Tex(type.ToString()));
		b.textureON = Tex(type + "ON");
		b.textureOFF = Tex(type + "OFF");
		return b;
	}

	public static FacebookButton FbButton(enumFacebookButtonType type, GameObject parent)
	{
		var b = Button(type.ToString(), parent).AddComponent<FacebookButton>();
		b.type = type;
		return b;
	}

	static UIPanel FbPanel(string name, GameObject parent, params enumFacebookButtonType[] buttons)
	{
		var p = Off(name, parent).AddComponent<UIPanel>();
		Label("Text", p.gameObject, name);
		foreach (var t in buttons) FbButton(t, p.gameObject);
		return p;
	}

	// What every screen needs to be played on its own: main camera (tagged MainCamera, at z -10 looking at
	// the picture, with Glow11), the persistent managers (a later
	// screen's copies remove themselves in their Awake) and the event handler.
	public static void Shared()
	{
		bool own = !stage;
		if (own) Begin();
		var cam = Go("MainCamera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<Glow11.Glow11>();
		Add<LevelsManager>("LevelsManager");
		var audio = Go("AudioManager");
		audio.AddComponent<AudioSource>();
		Clips(audio.AddComponent<AudioManager>());
		Add<GameCenterManager>("GameCenterManager");
		Add<CloudManager>("CloudManager");
		var fb = Add<FacebookManager>("FacebookManager");
		var g = fb.gameObject;
		fb.Background = Off("Background", g);
		fb.login = FbPanel("login", g, enumFacebookButtonType.Close);
		fb.loginError = FbPanel("loginError", g, enumFacebookButtonType.Close);
		fb.sending = FbPanel("sending", g, enumFacebookButtonType.Close);
		fb.sent = FbPanel("sent", g, enumFacebookButtonType.Close);
		fb.askPermission = FbPanel("askPermission", g, enumFacebookButtonType.CloseExecuteAction, enumFacebookButtonType.Close);
		fb.scores = FbPanel("scores", g, enumFacebookButtonType.Login, enumFacebookButtonType.InviteFriends, enumFacebookButtonType.Close);
		var row = Off("Friend", fb.scores.gameObject).AddComponent<Friend>();
		row.pictTexture = Texture("pictTexture", row.gameObject);
		row.defaultTexture = Tex("defaultPicture");
		row.lblName = Label("lblName", row.gameObject);
		row.lblScore = Label("lblScore", row.gameObject);
		Add<FacebookPlugin>("FacebookPlugin");
		Add<MyEventHandler>("MyEventHandler");
		if (own) End();
	}
}
