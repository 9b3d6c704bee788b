/*
 * Named RGB text colours in static fields; they are not readonly, so any assignment changes them
 * for every reader.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Base;

namespace Bomber
{
	public static class BomberDefaultColors
	{
		public static Color textGreen = new Color(57, 226, 69);
		public static Color textYellow = new Color(226, 201, 57);
		public static Color textDemo = new Color(45, 40, 12);
	}
}
