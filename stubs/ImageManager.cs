// Stand-in for the host program's catalog (ImageManager): picture records, their dates, GPS,
// captions and keywords, held in memory for the life of the process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using IXVEVO.CUE.Gallery.Asset;
using IXVEVO.CUE.Gallery.Thumbnails;

namespace IXVEVO.CUE.Gallery.ImageManager
{
	public enum CatalogValidatorOperation { AddItem }

	internal class CatalogEntry
	{
		public string PathName;
		public DateTime DateTimeOriginal = ImageManager.NoDate;
		public bool PhotographicOriginal;
		public ulong Gps;
		public string Caption = string.Empty;
		public List<string> Keywords = new List<string>();
	}

	public class CatalogValidator
	{
		/// <summary>Catalogues the file once and returns its id; a camera's picture (one whose
		/// file carries EXIF DateTimeOriginal) is marked as a photographic original and gets its
		/// date from the tray's thumbnail pass, any other file is dated by its last write time.</summary>
		public int ValidateImage(CatalogValidatorOperation operation, string path)
		{
			return ImageManager.Catalogue(path);
		}
	}

	public class ImageManager
	{
		public enum ImageTagRead { EXIFDateTimeOriginal }
		public enum ImageTagModify { EXIFDateTimeOriginal, EXIFdtExifDTOrg, EXIFGps, EXIFUserComment }

		internal static readonly DateTime NoDate = new DateTime(1899, 12, 30);
		internal static readonly Dictionary<int, CatalogEntry> Catalog = new Dictionary<int, CatalogEntry>();
		private static int _NextID = 1;
		private static int[] _SelectionList = new int[0];

		public static int DisplayUpdatesMerged { get; private set; }
		public static int[] SelectionList { get { return _SelectionList; } }

		internal static int Catalogue(string path)
		{
			string full = Path.GetFullPath(path);
			foreach (KeyValuePair<int, CatalogEntry> pair in Catalog)
			{
				if (pair.Value.PathName == full)
				{
					return pair.Key;
				}
			}
			CatalogEntry entry = new CatalogEntry();
			entry.PathName = full;
			bool exists = File.Exists(full);
			entry.PhotographicOriginal = exists && AssetTypes.IsStillImage(full) &&
				ExifReader.DateTimeOriginal(full) != null;
			if (exists && !entry.PhotographicOriginal)
			{
				entry.DateTimeOriginal = File.GetLastWriteTime(full);
			}
			Catalog[_NextID] = entry;
			return _NextID++;
		}

		internal static CatalogEntry Entry(int id)
		{
			CatalogEntry entry;
			if (!Catalog.TryGetValue(id, out entry))
			{
				throw new ArgumentException("No catalog entry for id " + id);
			}
			return entry;
		}

		/// <summary>The picture's date; 1899-12-30 when it has none yet.</summary>
		public static object GetImageData(ImageTagRead tag, int id)
		{
			return Entry(id).DateTimeOriginal;
		}

		public static void SetImageData(ImageTagModify tag, int id, object value)
		{
			CatalogEntry entry = Entry(id);
			switch (tag)
			{
				case ImageTagModify.EXIFDateTimeOriginal:
				case ImageTagModify.EXIFdtExifDTOrg:
					entry.DateTimeOriginal = (DateTime)value;
					break;
				case ImageTagModify.EXIFGps:
					entry.Gps = (ulong)value;
					break;
				case ImageTagModify.EXIFUserComment:
					entry.Caption = (string)value;
					break;
			}
		}

		public static void SetImageData(ImageTagModify tag, int id, string value, bool writeToFile)
		{
			SetImageData(tag, id, (object)value);
		}

		public static void MergeDisplayUpdates()
		{
			DisplayUpdatesMerged++;
		}

		public static void UpdateDisplay()
		{
			if (DisplayUpdatesMerged > 0)
			{
				DisplayUpdatesMerged--;
			}
		}

		public static bool IsPhotographicOriginal(int id)
		{
			CatalogEntry entry;
			return Catalog.TryGetValue(id, out entry) && entry.PhotographicOriginal;
		}

		public static void DeleteImages(AssetList assets)
		{
			foreach (AssetBase asset in assets)
			{
				Catalog.Remove(asset.CatalogID);
			}
		}

		public static void RenameFileInCatalog(int id, string path)
		{
			Entry(id).PathName = Path.GetFullPath(path);
		}

		public static void SetSelectionList(int[] ids)
		{
			_SelectionList = (int[])ids.Clone();
		}

		public static void ClearSelectionList()
		{
			_SelectionList = new int[0];
		}

		/// <summary>Releases the catalog: every record and keyword is dropped.</summary>
		public static void TermRelease()
		{
			Catalog.Clear();
			Keywords.Titles.Clear();
			_SelectionList = new int[0];
			DisplayUpdatesMerged = 0;
		}
	}

	public class ImageVacuum
	{
		/// <summary>The catalog clean-up thread; this stand-in runs none, so there is nothing to stop.</summary>
		public static void CleanUpRefreshVacuumThread()
		{
		}
	}

	public class Keywords
	{
		internal static readonly List<string> Titles = new List<string>();

		public static string KeywordFavorites { get; set; }

		public static bool TestKeyword(string keyword)
		{
			return keyword != null && keyword.Trim().Length > 0;
		}

		public static bool KeywordExists(string keyword)
		{
			return Find(keyword) >= 0;
		}

		public static void CreateKeywordFavorites(string keyword)
		{
			CreateNewKeyword(keyword);
		}

		/// <summary>Creates the keyword if it is new and returns its id.</summary>
		public static short CreateNewKeyword(string keyword)
		{
			if (!TestKeyword(keyword))
			{
				throw new ArgumentException("Invalid keyword");
			}
			int i = Find(keyword);
			if (i < 0)
			{
				Titles.Add(keyword);
				i = Titles.Count - 1;
			}
			return (short)(i + 1);
		}

		public static string[] GetKeywordTitles()
		{
			List<string> titles = new List<string>(Titles);
			titles.Sort(StringComparer.CurrentCultureIgnoreCase);
			return titles.ToArray();
		}

		/// <summary>Assigns the keyword to the picture, creating the keyword when it is new.</summary>
		public static void AssignKeyword(int id, string keyword)
		{
			if (!TestKeyword(keyword))
			{
				return;
			}
			string title = Titles[CreateNewKeyword(keyword) - 1];
			CatalogEntry entry = ImageManager.Entry(id);
			if (!entry.Keywords.Contains(title))
			{
				entry.Keywords.Add(title);
			}
		}

		public static void AssignKeyword(int id, short keywordID, bool writeToFile)
		{
			AssignKeyword(id, Titles[keywordID - 1]);
		}

		public static void RemoveKeyword(int id, string keyword)
		{
			CatalogEntry entry = ImageManager.Entry(id);
			entry.Keywords.RemoveAll(k => string.Compare(k, keyword, StringComparison.CurrentCultureIgnoreCase) == 0);
		}

		/// <summary>The picture's keywords, or null when it has none.</summary>
		public static string[] GetKeywordStringsForImage(int id)
		{
			CatalogEntry entry;
			if (!ImageManager.Catalog.TryGetValue(id, out entry) || entry.Keywords.Count == 0)
			{
				return null;
			}
			return entry.Keywords.ToArray();
		}

		public static string Keyword2LabelText(string keyword)
		{
			return keyword.Replace("&", "&&");
		}

		public static string LabelText2Keyword(string label)
		{
			return label.Replace("&&", "&");
		}

		public static string Keyword2Tooltip(string keyword)
		{
			return keyword;
		}

		private static int Find(string keyword)
		{
			return Titles.FindIndex(t => string.Compare(t, keyword, StringComparison.CurrentCultureIgnoreCase) == 0);
		}
	}

	public class EXIF
	{
		/// <summary>Whether captions and keywords are read from and written to the EXIF comment; off unless set.</summary>
		public static bool ReadWriteKeywordsInEXIF { get; set; }

		/// <summary>Splits an EXIF user comment of the form "caption Keywords: a, b" into its caption and keywords.</summary>
		public static void ReadIZCaptionKeywords(string comment, out string caption, out string[] keywords)
		{
			const string marker = "Keywords:";
			int i = comment.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
			caption = (i < 0 ? comment : comment.Substring(0, i)).Trim();
			List<string> list = new List<string>();
			if (i >= 0)
			{
				foreach (string k in comment.Substring(i + marker.Length).Split(',', ';'))
				{
					if (k.Trim().Length > 0)
					{
						list.Add(k.Trim());
					}
				}
			}
			keywords = list.ToArray();
		}
	}

	public class Util
	{
		/// <summary>An EXIF date ("yyyy:MM:dd HH:mm:ss") as a DateTime.</summary>
		public static DateTime CommentDate(string exifDate)
		{
			return DateTime.ParseExact(exifDate.Trim('\0', ' '), "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		/// <summary>Longitude and latitude (decimal degrees with their N/S/E/W references) in
		/// millionths of a degree, south and west negative.</summary>
		public static void CommentGPS(string longitude, string refLongitude, string latitude, string refLatitude, out long numerator, out long denominator)
		{
			numerator = (long)Math.Round(double.Parse(longitude, CultureInfo.InvariantCulture) * 1000000) * (refLongitude.StartsWith("W") ? -1 : 1);
			denominator = (long)Math.Round(double.Parse(latitude, CultureInfo.InvariantCulture) * 1000000) * (refLatitude.StartsWith("S") ? -1 : 1);
		}

		/// <summary>Packs the two values into one: the first in the high 32 bits, the second in the low.</summary>
		public static ulong CombineGPSValues(long numerator, long denominator)
		{
			return ((ulong)(uint)(int)numerator << 32) | (uint)(int)denominator;
		}
	}
}
