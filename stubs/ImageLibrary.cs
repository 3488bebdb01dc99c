// Replacement for the maker's image library (ImageLibrary.Drawing.Bitmap): a picture loaded from a
// file, scaled with high-quality resampling and saved in the format its new name's extension names.
using System;
using System.IO;

namespace IXVEVO.CUE.ImageLibrary.Drawing
{
	public class Bitmap : IDisposable
	{
		private const long _JpegQuality = 90;

		// A fresh copy of the decoded picture: the file is not held open, and saving never
		// touches the decoded image itself (libgdiplus crashes saving a decoded TIFF as TIFF).
		private System.Drawing.Bitmap _Image;

		/// <summary>
		/// Loads the picture in the file. The file is read and closed at once.
		/// </summary>
		public Bitmap(string path)
		{
			using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				using (System.Drawing.Image decoded = System.Drawing.Image.FromStream(fs))
				{
					_Image = new System.Drawing.Bitmap(decoded);
					CopyResolution(decoded, _Image);
				}
			}
		}

		/// <summary>
		/// The picture's size in pixels.
		/// </summary>
		public System.Drawing.Size Size
		{
			get
			{
				CheckNotDisposed();
				return _Image.Size;
			}
		}

		/// <summary>
		/// Resamples the picture to exactly newSize, high-quality bicubic.
		/// </summary>
		public void Scale(System.Drawing.Size newSize)
		{
			CheckNotDisposed();
			if (newSize.Width <= 0 || newSize.Height <= 0)
			{
				throw new ArgumentOutOfRangeException("newSize", "Both sides must be at least 1.");
			}
			if (newSize == _Image.Size)
			{
				return;
			}

			System.Drawing.Bitmap scaled = new System.Drawing.Bitmap(newSize.Width, newSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			try
			{
				CopyResolution(_Image, scaled);
				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(scaled))
				{
					g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
					g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
					g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
					g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					using (System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes())
					{
						// Mirrored edges keep the border pixels from blending with transparency.
						attributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
						g.DrawImage(_Image, new System.Drawing.Rectangle(0, 0, newSize.Width, newSize.Height),
							0, 0, _Image.Width, _Image.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
					}
				}
			}
			catch
			{
				scaled.Dispose();
				throw;
			}

			_Image.Dispose();
			_Image = scaled;
		}

		/// <summary>
		/// Saves the picture in the format the extension names: .jpg/.jpeg JPEG (quality 90), .png,
		/// .bmp, .gif, .tif/.tiff; any other extension JPEG. An existing file is replaced.
		/// </summary>
		public void Save(string path)
		{
			CheckNotDisposed();
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			// Encoded in memory first, so that a failed encode leaves any existing file as it was.
			byte[] data;
			using (MemoryStream ms = new MemoryStream())
			{
				string extension = Path.GetExtension(path).ToLowerInvariant();
				switch (extension)
				{
					case ".png":
						SaveCopy(ms, System.Drawing.Imaging.ImageFormat.Png);
						break;
					case ".bmp":
						SaveCopy(ms, System.Drawing.Imaging.ImageFormat.Bmp);
						break;
					case ".gif":
						SaveCopy(ms, System.Drawing.Imaging.ImageFormat.Gif);
						break;
					case ".tif":
					case ".tiff":
						SaveCopy(ms, System.Drawing.Imaging.ImageFormat.Tiff);
						break;
					default:
						SaveJpeg(ms);
						break;
				}
				data = ms.ToArray();
			}

			using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
			{
				fs.Write(data, 0, data.Length);
			}
		}

		public void Dispose()
		{
			if (_Image != null)
			{
				_Image.Dispose();
				_Image = null;
			}
		}

		private void SaveCopy(Stream stream, System.Drawing.Imaging.ImageFormat format)
		{
			using (System.Drawing.Bitmap copy = new System.Drawing.Bitmap(_Image))
			{
				copy.Save(stream, format);
			}
		}

		private void SaveJpeg(Stream stream)
		{
			// JPEG has no alpha: transparent parts are put on white.
			using (System.Drawing.Bitmap copy = new System.Drawing.Bitmap(_Image.Width, _Image.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
			{
				CopyResolution(_Image, copy);
				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(copy))
				{
					g.Clear(System.Drawing.Color.White);
					g.DrawImage(_Image, new System.Drawing.Rectangle(0, 0, _Image.Width, _Image.Height),
						0, 0, _Image.Width, _Image.Height, System.Drawing.GraphicsUnit.Pixel);
				}

				System.Drawing.Imaging.ImageCodecInfo codec = FindEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);
				if (codec == null)
				{
					copy.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
					return;
				}
				using (System.Drawing.Imaging.EncoderParameters parameters = new System.Drawing.Imaging.EncoderParameters(1))
				{
					parameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, _JpegQuality);
					copy.Save(stream, codec, parameters);
				}
			}
		}

		/// <summary>
		/// Gives the target the source's resolution, when the source has one (a TIFF read by
		/// libgdiplus may report none).
		/// </summary>
		private static void CopyResolution(System.Drawing.Image source, System.Drawing.Bitmap target)
		{
			if (source.HorizontalResolution > 0 && source.VerticalResolution > 0)
			{
				target.SetResolution(source.HorizontalResolution, source.VerticalResolution);
			}
		}

		private static System.Drawing.Imaging.ImageCodecInfo FindEncoder(System.Drawing.Imaging.ImageFormat format)
		{
			System.Drawing.Imaging.ImageCodecInfo[] encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
			for (int x = 0; x < encoders.Length; x++)
			{
				if (encoders[x].FormatID == format.Guid)
				{
					return encoders[x];
				}
			}
			return null;
		}

		private void CheckNotDisposed()
		{
			if (_Image == null)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}
		}
	}
}
