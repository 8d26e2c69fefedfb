/*
 * Colour helpers that each return a three-element array. To_RGB chains To_HSL, which turns hue in
 * degrees plus two 0–1 values into RGB, with To_CIE_CO, which turns RGB into CIE x, y and
 * luminance. To_CIE_RGB runs the other way: To_CIE_HSL maps x, y and brightness to RGB, and
 * To_HSL_From_CIE_HSL maps that to hue, saturation and the maximum channel. Every result passes
 * through Clamp.
 */
using System;

namespace pelvaVia {
   internal static class ColourConverter {
		/// <summary>
		/// Edits the given array in place and returns it; NaN and negatives become 0, while values
		/// above 1 are left as they are.
		/// </summary>
		private static double[] Clamp(double[] co)
		{
			for (int i = 0; i < co.Length; ++i)
			{
				if (double.IsNaN(co[i]) || co[i] < 0.0)
					co[i] = 0.0;
			}
			return co;
		}

		public static double[] To_RGB(double hue, double sat, double lt)
		{
			double[] hsl = To_HSL(hue, sat, lt);
			double[] cieco = To_CIE_CO(hsl[0], hsl[1], hsl[2]);
			return cieco;
		}
      public static double[] To_CIE_RGB(double hue, double sat, double lt) {
         double[] ch = To_CIE_HSL(hue, sat, lt);
         double[] cieco = To_HSL_From_CIE_HSL(ch[0], ch[1], ch[2]);
         return cieco;
      }
		public static double[] To_HSL(double hue, double sat, double lt)
		{
			// c is the chroma, taken as sat times lt. For hue 90, sat 1 and lt 1: c=1,
			// x=1*(1-|1.5-1|)=0.5 and m=0, so the 60–120 branch gives (0.5, 1, 0).
			double c = sat * lt;
			double x = c * (1.0 - Math.Abs((hue / 60.0) % 2.0 - 1.0));
			double m = lt - c;
			double a, b, c2;
			if (hue >= 0.0 && hue < 60.0)
			{
				a = c;
				b = x;
				c2 = 0.0;
			}
			else if (hue >= 60.0 && hue < 120.0)
			{
				a = x;
				b = c;
				c2 = 0.0;
			}
			else if (hue >= 120.0 && hue < 180.0)
			{
				a = 0.0;
				b = c;
				c2 = x;
			}
			else if (hue >= 180.0 && hue < 240.0)
			{
				a = 0.0;
				b = x;
				c2 = c;
			}
			else if (hue >= 240.0 && hue < 300.0)
			{
				a = x;
				b = 0.0;
				c2 = c;
			}
			else
			{
				a = c;
				b = 0.0;
				c2 = x;
			}
			var color = new double[3] { (a + m), (b + m), (c2 + m) };
			return Clamp(color);
		}

		public static double[] To_CIE_CO(double r, double g, double b)
		{
			// gamma correction
			double rl = (r > 0.04045) ? Math.Pow((r + 0.055) / (1.0 + 0.055), 2.4) : (r / 12.92);
			double gl = (g > 0.04045) ? Math.Pow((g + 0.055) / (1.0 + 0.055), 2.4) : (g / 12.92);
			double bl = (b > 0.04045) ? Math.Pow((b + 0.055) / (1.0 + 0.055), 2.4) : (b / 12.92);

			// RGB to XYZ, D65
			double X = (rl * 0.4124 + gl * 0.3576 + bl * 0.1805);
			double Y = (rl * 0.2126 + gl * 0.7152 + bl * 0.0722);
			double Z = (rl * 0.0193 + gl * 0.1192 + bl * 0.9505);

			// convert XYZ to x, y
			double cx = X / (X + Y + Z);    // CIEco, x
			double cy = Y / (X + Y + Z);    // CIEco, y
			double cb = Y;                // CIEco, brightness
			var cieco = new double[3] { cx, cy, cb };
			return Clamp(cieco);
		}

		public static double[] To_CIE_HSL(double x, double y, double brightness)
		{
			double z = 1.0 - x - y;
			double Y = brightness;
			double X = (Y / y) * x;
			double Z = (Y / y) * z;

			// XYZ to RGB, using Wide RGB D65 conversion
			double r = X * 1.656492 - Y * 0.354851 - Z * 0.255038;
			double g = -X * 0.707196 + Y * 1.655397 + Z * 0.036152;
			double b = X * 0.051713 - Y * 0.121364 + Z * 1.011530;

			// reverse gamma
			r = r <= 0.0031308 ? 12.92 * r : (1.0 + 0.055) * Math.Pow(r, (1.0 / 2.4)) - 0.055;
			g = g <= 0.0031308 ? 12.92 * g : (1.0 + 0.055) * Math.Pow(g, (1.0 / 2.4)) - 0.055;
			b = b <= 0.0031308 ? 12.92 * b : (1.0 + 0.055) * Math.Pow(b, (1.0 / 2.4)) - 0.055;

			// clipping out-of-gamut
			r = Math.Max(r, 0.0);
			g = Math.Max(g, 0.0);
			b = Math.Max(b, 0.0);
			var rgbmax = Math.Max(Math.Max(r, g), b);
			// Dividing by the largest channel keeps the channel ratios, e.g. (1.2, 0.6, 0.3)
			// becomes (1, 0.5, 0.25).
			if (rgbmax > 1.0)
			{
				// normalize
				r /= rgbmax;
				g /= rgbmax;
				b /= rgbmax;
			}

			var color = new double[3] { r, g, b };
			return Clamp(color);
		}

		public static double[] To_HSL_From_CIE_HSL(double r, double g, double b)
		{
			double max = Math.Max(Math.Max(r, g), b);
			double min = Math.Min(Math.Min(r, g), b);
			// Hue
			double h;
			// h is in degrees and l is the maximum channel, so the output is HSV-style.
			double diff = max - min;
			// Equal channels (greys, black, white) get hue 0.
			if (diff == 0.0)
				h = 0.0;
			else if (max == r)
				h = (60.0 * (((g - b) / diff + 6.0) % 6.0));
			else if (max == g)
				h = (60.0 * ((b - r) / diff + 2.0));
			else
				h = (60.0 * ((r - g) / diff + 4.0));

			// Saturation
			double s = (max == 0.0) ? 0.0 : (diff / max);

			// Luminance
			double l = max;
			var color = new double[3] { h, s, l };
			return Clamp(color);
		}
   }
}
