/*
 * Converts packed integer colors to Xamarin.Forms colors and picks black or white to contrast with
 * a given color.
 */
using Xamarin.Forms;

namespace Pelrimex.AppComm.Core
{
	public static class PerdisColorExtension
	{
		public static Color FromPerdis (this int color)
		{
			float alpha = 1.0f;
			float red = ((color & 0xFF0000) >> 16) / 255.0f;
			float green = ((color & 0x00FF00) >> 8) / 255.0f;
			float blue = ((color & 0x0000FF)) / 255.0f;

			// The low byte becomes the red channel and the high byte blue, so 0x0000FF gives pure
			// red; alpha is always fully opaque.
			return new Color (blue, green, red, alpha);
		}

		public static double PerceptiveLuminance (this Color color)
		{
			// Returns 1 minus the weighted brightness, so white gives 0 and black gives 1.
			return 1 - (0.299 * color.R + 0.587 * color.G + 0.114 * color.B);
		}

		public static Color ContrastColor (this Color color)
		{
			// A color equal to new Color() comes back as is; otherwise light colors (below 0.5)
			// get black and dark ones white.
			return color == new Color () ? new Color () : PerceptiveLuminance (color) < 0.5 ? Color.Black : Color.White;
		}
	}
}
