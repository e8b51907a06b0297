// Replacement for the outside HSBColor helper, written from its callers: a colour as hue, saturation
// and brightness, each 0..1, converted to and from RGB with the alpha kept.
using System;
using UnityEngine;

public struct HSBColor {
	public float h, s, b, a;

	public static HSBColor FromColor(Color c) {
		float max = Math.Max(c.r, Math.Max(c.g, c.b)), d = max - Math.Min(c.r, Math.Min(c.g, c.b));
		float h = d == 0 ? 0 : max == c.r ? (c.g - c.b) / d : max == c.g ? 2 + (c.b - c.r) / d : 4 + (c.r - c.g) / d;
		return new HSBColor { h = (h / 6 + 1) % 1, s = max == 0 ? 0 : d / max, b = max, a = c.a };
	}

	public Color ToColor() {
		float sector = (h % 1 + 1) % 1 * 6, f = sector - (float)Math.Floor(sector);
		float p = b * (1 - s), q = b * (1 - s * f), t = b * (1 - s * (1 - f));
		switch ((int)sector) {
			case 0: return new Color(b, t, p, a);
			case 1: return new Color(q, b, p, a);
			case 2: return new Color(p, b, t, a);
			case 3: return new Color(p, q, b, a);
			case 4: return new Color(t, p, b, a);
			default: return new Color(b, p, q, a);
		}
	}
}
