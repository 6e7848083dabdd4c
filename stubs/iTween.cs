// Stand-in for the iTween library: MoveTo, ScaleTo, FadeTo and FadeFrom as linear tweens run by a component on the target, with oncomplete sent by SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string type;
	Hashtable args;
	float time = 1f;
	float elapsed;
	bool done;

	bool isLocal;
	Vector3 from, to;

	SpriteRenderer[] sprites;
	float[] fromAlpha, toAlpha;

	public static Hashtable Hash(params object[] args)
	{
		// iTween's own Hash logs this error and returns null; this stub logs it and still returns
		// a table of the complete pairs, dropping the last unpaired key.
		if (args.Length % 2 != 0)
			Debug.LogError("iTween.Hash needs pairs of key and value");
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "move", args);
		tween.isLocal = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		Transform t = target.transform;
		tween.from = tween.isLocal ? t.localPosition : t.position;
		tween.to = ToVector(args["position"], tween.isLocal, tween.from);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "scale", args);
		tween.from = target.transform.localScale;
		object scale = args["scale"];
		tween.to = scale is Transform ? ((Transform)scale).localScale : ToVector(scale, true, tween.from);
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		iTween tween = Launch(target, "fade", Hash("alpha", alpha, "time", time));
		tween.FindSprites();
		for (int i = 0; i < tween.sprites.Length; i++)
		{
			tween.fromAlpha[i] = tween.sprites[i].color.a;
			tween.toAlpha[i] = alpha;
		}
	}

	public static void FadeFrom(GameObject target, float alpha, float time)
	{
		iTween tween = Launch(target, "fade", Hash("alpha", alpha, "time", time));
		tween.FindSprites();
		for (int i = 0; i < tween.sprites.Length; i++)
		{
			tween.fromAlpha[i] = alpha;
			tween.toAlpha[i] = tween.sprites[i].color.a;
		}
		tween.ApplyFade(0f);
	}

	// A new tween of a kind replaces the one of that kind still running on the target.
	static iTween Launch(GameObject target, string type, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.type == type && !old.done)
			{
				old.done = true;
				Destroy(old);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
		// Only time is read from the table here; iTween also honours keys such as delay, which
		// this stub ignores, so a delayed tween starts at once.
		if (args.ContainsKey("time"))
			tween.time = Convert.ToSingle(args["time"]);
		return tween;
	}

	static Vector3 ToVector(object value, bool local, Vector3 fallback)
	{
		if (value is Vector3)
			return (Vector3)value;
		if (value is Vector2)
			return (Vector2)value;
		if (value is Transform)
			return local ? ((Transform)value).localPosition : ((Transform)value).position;
		Debug.LogError("iTween: no target value given");
		return fallback;
	}

	void FindSprites()
	{
		sprites = GetComponentsInChildren<SpriteRenderer>(true);
		fromAlpha = new float[sprites.Length];
		toAlpha = new float[sprites.Length];
	}

	void ApplyFade(float t)
	{
		for (int i = 0; i < sprites.Length; i++)
		{
			Color c = sprites[i].color;
			c.a = t < 1f ? Mathf.Lerp(fromAlpha[i], toAlpha[i], t) : toAlpha[i];
			sprites[i].color = c;
		}
	}

	void Update()
	{
		if (done)
			return;
		if (args == null)
		{
			done = true;
			Destroy(this);
			return;
		}
		elapsed += Time.deltaTime;
		float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
		switch (type)
		{
		case "move":
			if (isLocal)
				transform.localPosition = t < 1f ? Vector3.Lerp(from, to, t) : to;
			else
				transform.position = t < 1f ? Vector3.Lerp(from, to, t) : to;
			break;
		case "scale":
			transform.localScale = t < 1f ? Vector3.Lerp(from, to, t) : to;
			break;
		case "fade":
			ApplyFade(t);
			break;
		}
		if (t < 1f)
			return;
		done = true;
		Destroy(this);
		string method = args["oncomplete"] as string;
		if (string.IsNullOrEmpty(method))
			return;
		GameObject receiver = args["oncompletetarget"] as GameObject;
		if (receiver == null)
			receiver = gameObject;
		receiver.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}
