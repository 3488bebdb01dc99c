// Stand-in for the host program's thumbnail generator and cache: decodes a still picture into a
// thumbnail (a blank frame for a video), reads its EXIF fields for the caller, and records which
// state of each file (last write time) a thumbnail was made from.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text;
using IXVEVO.CUE.Gallery.Asset;

namespace IXVEVO.CUE.Gallery.Thumbnails
{
	public class GenerateThumbnail
	{
		private static readonly Dictionary<string, DateTime> _Cache = new Dictionary<string, DateTime>();

		static GenerateThumbnail()
		{
			CacheEnabled = true;
		}

		/// <summary>True while a background generator runs; this build has none.</summary>
		public static bool Active { get { return false; } }

		public static bool CacheEnabled { get; set; }

		public static string EXIFDateTimeOriginal { get; private set; }
		public static string EXIFGPSLatitude { get; private set; }
		public static string EXIFGPSRefLatitude { get; private set; }
		public static string EXIFGPSLongitude { get; private set; }
		public static string EXIFGPSRefLongitude { get; private set; }
		public static string EXIFUserComment { get; private set; }
		public static bool HasAudio { get; private set; }
		public static bool FileTypeIsSupported { get; private set; }

		public static LEAD.Drawing.Image GenerateThumbnailInForeground(string path, int width, int height)
		{
			EXIFDateTimeOriginal = EXIFGPSLatitude = EXIFGPSRefLatitude = null;
			EXIFGPSLongitude = EXIFGPSRefLongitude = EXIFUserComment = null;
			HasAudio = false;
			FileTypeIsSupported = false;
			if (!File.Exists(path))
			{
				return null;
			}

			Bitmap thumbnail;
			if (AssetTypes.IsVideo(path))
			{
				thumbnail = new Bitmap(width, height * 3 / 4);
				using (Graphics g = Graphics.FromImage(thumbnail))
				{
					g.Clear(Color.DimGray);
				}
			}
			else if (AssetTypes.IsStillImage(path))
			{
				try
				{
					// Image.FromFile reads the EXIF items but does not map Windows separators.
					using (Image image = Image.FromFile(path.Replace('\\', Path.DirectorySeparatorChar)))
					{
						ReadExif(path, image);
						Size size = FitInto(image.Size, width, height);
						thumbnail = new Bitmap(size.Width, size.Height);
						using (Graphics g = Graphics.FromImage(thumbnail))
						{
							g.InterpolationMode = InterpolationMode.HighQualityBicubic;
							g.DrawImage(image, 0, 0, size.Width, size.Height);
						}
					}
				}
				catch
				{
					return null;
				}
			}
			else
			{
				return null;
			}
			FileTypeIsSupported = true;
			UpdateFileInfo(path);
			return new LEAD.Drawing.Image(thumbnail);
		}

		public static bool IsCachedThumbnailUpToDate(string path)
		{
			DateTime recorded;
			return _Cache.TryGetValue(Key(path), out recorded) && File.Exists(path) &&
				File.GetLastWriteTimeUtc(path) == recorded;
		}

		public static void DeleteThumbnail(string path)
		{
			_Cache.Remove(Key(path));
		}

		public static void DeleteCache(string directory)
		{
			string dir = Key(directory);
			foreach (string file in new List<string>(_Cache.Keys))
			{
				if (string.Equals(Path.GetDirectoryName(file), dir, StringComparison.Ordinal))
				{
					_Cache.Remove(file);
				}
			}
		}

		public static void UpdateFileInfo(string path)
		{
			if (File.Exists(path))
			{
				_Cache[Key(path)] = File.GetLastWriteTimeUtc(path);
			}
		}

		public static Size GetSizeOriginal(string path)
		{
			using (FileStream fs = File.OpenRead(path))
			using (Image image = Image.FromStream(fs, false, false))
			{
				return image.Size;
			}
		}

		private static string Key(string path)
		{
			return Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar));
		}

		private static Size FitInto(Size original, int width, int height)
		{
			double f = Math.Min(1.0, Math.Min((double)width / original.Width, (double)height / original.Height));
			return new Size(Math.Max(1, (int)Math.Round(original.Width * f)), Math.Max(1, (int)Math.Round(original.Height * f)));
		}

		private static void ReadExif(string path, Image image)
		{
			bool bigEndian = ExifReader.IsBigEndian(path);
			EXIFDateTimeOriginal = ExifReader.Ascii(image, 0x9003);
			EXIFGPSRefLatitude = ExifReader.Ascii(image, 0x0001);
			EXIFGPSLatitude = ExifReader.Degrees(image, 0x0002, bigEndian);
			EXIFGPSRefLongitude = ExifReader.Ascii(image, 0x0003);
			EXIFGPSLongitude = ExifReader.Degrees(image, 0x0004, bigEndian);
			EXIFUserComment = ExifReader.UserComment(image, 0x9286);
		}
	}

	/// <summary>Reads EXIF property items of an image decoded with Image.FromFile.</summary>
	internal class ExifReader
	{
		public static string DateTimeOriginal(string path)
		{
			try
			{
				using (Image image = Image.FromFile(path.Replace('\\', Path.DirectorySeparatorChar)))
				{
					return Ascii(image, 0x9003);
				}
			}
			catch
			{
				return null;
			}
		}

		public static string Ascii(Image image, int id)
		{
			byte[] value = Value(image, id);
			if (value == null)
			{
				return null;
			}
			string s = Encoding.ASCII.GetString(value).TrimEnd('\0', ' ');
			return s.Length == 0 ? null : s;
		}

		/// <summary>Three rationals (degrees, minutes, seconds) as decimal degrees text.</summary>
		public static string Degrees(Image image, int id, bool bigEndian)
		{
			byte[] v = Value(image, id);
			if (v == null || v.Length < 24)
			{
				return null;
			}
			double degrees = 0;
			for (int i = 0; i < 3; i++)
			{
				double denominator = UInt32(v, i * 8 + 4, bigEndian);
				if (denominator != 0)
				{
					degrees += UInt32(v, i * 8, bigEndian) / denominator / Math.Pow(60, i);
				}
			}
			return degrees.ToString("0.000000", CultureInfo.InvariantCulture);
		}

		public static string UserComment(Image image, int id)
		{
			byte[] v = Value(image, id);
			if (v == null || v.Length <= 8)
			{
				return null;
			}
			string charset = Encoding.ASCII.GetString(v, 0, 8).TrimEnd('\0', ' ');
			string s = charset == "UNICODE" ? Encoding.Unicode.GetString(v, 8, v.Length - 8) : Encoding.UTF8.GetString(v, 8, v.Length - 8);
			s = s.TrimEnd('\0', ' ');
			return s.Length == 0 ? null : s;
		}

		/// <summary>The byte order of the file's EXIF block ("MM" is big-endian).</summary>
		public static bool IsBigEndian(string path)
		{
			byte[] head = new byte[65536];
			int n;
			using (FileStream fs = File.OpenRead(path))
			{
				n = fs.Read(head, 0, head.Length);
			}
			if (n >= 2 && head[0] == 'M' && head[1] == 'M')
			{
				return true;
			}
			for (int i = 0; i + 8 < n; i++)
			{
				if (head[i] == 'E' && head[i + 1] == 'x' && head[i + 2] == 'i' && head[i + 3] == 'f' && head[i + 4] == 0 && head[i + 5] == 0)
				{
					return head[i + 6] == 'M' && head[i + 7] == 'M';
				}
			}
			return false;
		}

		private static uint UInt32(byte[] v, int offset, bool bigEndian)
		{
			return bigEndian
				? (uint)(v[offset] << 24 | v[offset + 1] << 16 | v[offset + 2] << 8 | v[offset + 3])
				: BitConverter.ToUInt32(v, offset);
		}

		private static byte[] Value(Image image, int id)
		{
			if (Array.IndexOf(image.PropertyIdList, id) < 0)
			{
				return null;
			}
			try
			{
				return image.GetPropertyItem(id).Value;
			}
			catch
			{
				return null;
			}
		}
	}
}
