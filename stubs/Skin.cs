// Replacement for the maker's skin library: named colours, and skin art loaded from the
// skin/ folder shipped beside this assembly (blank placeholder files here).
using System;
using System.Collections;
using System.Drawing;
using System.IO;

namespace IXVEVO.CUE.Skinning.OneVoiceSkin
{
	public class Skin
	{
		private static readonly Hashtable _Colors = new Hashtable();

		static Skin()
		{
			_Colors["Grey1"] = Color.FromArgb(64, 64, 64);
			_Colors["Grey2"] = Color.FromArgb(96, 96, 96);
			_Colors["Grey9"] = Color.FromArgb(200, 200, 200);
			_Colors["White"] = Color.White;
			_Colors["Black"] = Color.Black;
			_Colors["Color9"] = Color.FromArgb(255, 153, 0);
		}

		public static Color GetColor(string name)
		{
			object c = _Colors[name];
			if (c == null)
			{
				throw new ArgumentException("Unknown skin colour: " + name);
			}
			return (Color)c;
		}

		public static void GetApplicationColors(out Color background, out Color foreground)
		{
			background = SystemColors.Control;
			foreground = SystemColors.ControlText;
		}

		public static Bitmap GetBitmapByID(string id)
		{
			using (FileStream fs = File.OpenRead(ArtPath(id)))
			{
				return new Bitmap(new Bitmap(fs));
			}
		}

		public static Icon GetIconByID(string id)
		{
			using (FileStream fs = File.OpenRead(ArtPath(id)))
			{
				return new Icon(fs);
			}
		}

		private static string ArtPath(string id)
		{
			string dir = Path.GetDirectoryName(new Uri(typeof(Skin).Assembly.CodeBase).LocalPath);
			return Path.Combine(Path.Combine(dir, "skin"), id.Replace('\\', Path.DirectorySeparatorChar));
		}
	}
}
