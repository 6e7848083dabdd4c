// Stand-in for the HSBColor struct of the colour picker: hue, saturation, brightness and alpha in 0..1, turned into a Unity Color.
using UnityEngine;

public struct HSBColor
{
	public float h;
	public float s;
	public float b;
	public float a;

	public HSBColor(float h, float s, float b, float a)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	public Color ToColor()
	{
		float v = Mathf.Clamp01(b);
		float sat = Mathf.Clamp01(s);
		if (sat <= 0f)
			return new Color(v, v, v, a);
		float sector = (h - System.MathF.Floor(h)) * 6f;
		int i = (int)System.MathF.Floor(sector) % 6;
		float f = sector - System.MathF.Floor(sector);
		float p = v * (1f - sat);
		float q = v * (1f - sat * f);
		float t = v * (1f - sat * (1f - f));
		switch (i)
		{
		case 0: return new Color(v, t, p, a);
		case 1: return new Color(q, v, p, a);
		case 2: return new Color(p, v, t, a);
		case 3: return new Color(p, q, v, a);
		case 4: return new Color(t, p, v, a);
		default: return new Color(v, p, q, a);
		}
	}
}
