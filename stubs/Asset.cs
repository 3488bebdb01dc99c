// Stand-in for the host program's asset classes: a picture or video file with its catalog id
// and a reference-counted thumbnail; still images rotate on disk.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace IXVEVO.CUE.Gallery.Asset
{
	/// <summary>
	/// Sorts paths into still image, video and audio by their lower-cased extension, with a null
	/// path counting as none. CreateAsset makes an asset only for a still image or a video and
	/// gives null for anything else. DisposeThumbnail frees the thumbnail once its reference count
	/// reaches zero. RotateFlip reads the whole file, refuses read-only or multi-frame pictures,
	/// re-encodes the turned picture in its own format (JPEG at quality 90) and writes the bytes
	/// back over the file.
	/// </summary>
	public enum RotateError { None, SourceNotFound, Multipage, SaveAs, AccessDenied, AlreadyOpen, FileCreate, Save }

	public interface IRotateFlippable
	{
		RotateError RotateFlip(RotateFlipType rotateFlipType);
	}

	public class AssetTypes
	{
		private static readonly string[] _StillImage = { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".tiff" };
		private static readonly string[] _Video = { ".avi", ".mpg", ".mpeg", ".mp4", ".mov", ".wmv", ".mkv" };
		private static readonly string[] _Audio = { ".wav", ".mp3", ".wma", ".ogg" };

		public static bool IsStillImage(string path) { return HasExtension(path, _StillImage); }
		public static bool IsVideo(string path) { return HasExtension(path, _Video); }
		public static bool IsAudio(string path) { return HasExtension(path, _Audio); }

		private static bool HasExtension(string path, string[] extensions)
		{
			string ext = Path.GetExtension(path ?? string.Empty).ToLowerInvariant();
			return Array.IndexOf(extensions, ext) >= 0;
		}
	}

	public class AssetList : List<AssetBase> { }

	public abstract class AssetBase
	{
		private LEAD.Drawing.Image _ThumbnailImage;
		private int _ThumbnailReferenceCount;

		protected AssetBase(string pathName)
		{
			PathName = pathName;
		}

		public int CatalogID { get; set; }
		public string PathName { get; set; }

		public LEAD.Drawing.Image ThumbnailImage
		{
			get { return _ThumbnailImage; }
			set { _ThumbnailImage = value; }
		}

		public void IncrementThumbnailReferenceCount()
		{
			_ThumbnailReferenceCount++;
		}

		/// <summary>
		/// Releases one reference; the thumbnail is disposed when none is left, or at once when
		/// forced (the references then stay, for a new thumbnail).
		/// </summary>
		public void DisposeThumbnail(bool force)
		{
			if (!force && _ThumbnailReferenceCount > 0)
			{
				_ThumbnailReferenceCount--;
			}
			if ((force || _ThumbnailReferenceCount == 0) && _ThumbnailImage != null)
			{
				_ThumbnailImage.Dispose();
				_ThumbnailImage = null;
			}
		}

		public static AssetBase CreateAsset(string path)
		{
			if (AssetTypes.IsStillImage(path))
			{
				return new StillImageAsset(path);
			}
			if (AssetTypes.IsVideo(path))
			{
				return new VideoAsset(path);
			}
			return null;
		}
	}

	public class VideoAsset : AssetBase
	{
		public VideoAsset(string pathName) : base(pathName) { }

		public bool IsSupported { get; set; }
	}

	public class StillImageAsset : AssetBase, IRotateFlippable
	{
		public StillImageAsset(string pathName) : base(pathName) { }

		public bool HasAudio { get; set; }

		/// <summary>Turns the picture on disk and saves it again in its own format.</summary>
		public RotateError RotateFlip(RotateFlipType rotateFlipType)
		{
			if (!File.Exists(PathName))
			{
				return RotateError.SourceNotFound;
			}
			if ((File.GetAttributes(PathName) & FileAttributes.ReadOnly) != 0)
			{
				return RotateError.SaveAs;
			}
			byte[] data;
			try
			{
				data = File.ReadAllBytes(PathName);
			}
			catch (UnauthorizedAccessException)
			{
				return RotateError.AccessDenied;
			}
			catch (IOException)
			{
				return RotateError.AlreadyOpen;
			}

			try
			{
				using (MemoryStream ms = new MemoryStream(data))
				using (Image image = Image.FromStream(ms))
				{
					foreach (Guid dimension in image.FrameDimensionsList)
					{
						if (image.GetFrameCount(new FrameDimension(dimension)) > 1)
						{
							return RotateError.Multipage;
						}
					}
					ImageFormat format = image.RawFormat;
					using (Bitmap turned = new Bitmap(image))
					{
						turned.RotateFlip(rotateFlipType);
						using (MemoryStream output = new MemoryStream())
						{
							if (format.Equals(ImageFormat.Jpeg))
							{
								ImageCodecInfo codec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
								EncoderParameters parameters = new EncoderParameters(1);
								parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 90L);
								turned.Save(output, codec, parameters);
							}
							else
							{
								turned.Save(output, format);
							}
							try
							{
								File.WriteAllBytes(PathName, output.ToArray());
							}
							catch (UnauthorizedAccessException)
							{
								return RotateError.AccessDenied;
							}
						}
					}
				}
			}
			catch
			{
				return RotateError.Save;
			}
			return RotateError.None;
		}
	}
}
