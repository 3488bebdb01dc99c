// Stand-in for the LEAD imaging toolkit: a decoded picture and a picture box that paints it
// stretched. Only the members the tray uses.
using System;
using System.Drawing;

namespace LEAD.Drawing
{
	public class Image : IDisposable
	{
		private System.Drawing.Bitmap _Bitmap;

		public Image(System.Drawing.Bitmap bitmap)
		{
			_Bitmap = bitmap;
		}

		public int Width { get { return _Bitmap.Width; } }
		public int Height { get { return _Bitmap.Height; } }
		public System.Drawing.Bitmap Bitmap { get { return _Bitmap; } }

		public void Dispose()
		{
			if (_Bitmap != null)
			{
				_Bitmap.Dispose();
				_Bitmap = null;
			}
		}
	}
}

namespace LEAD.Windows.Forms
{
	public class PictureBox : System.Windows.Forms.Control
	{
		public enum InteractiveMode { None }
		public enum PictureBoxSizeMode { StretchImage }

		private LEAD.Drawing.Image _Image;
		private System.Windows.Forms.BorderStyle _BorderStyle;

		public PictureBox()
		{
			SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
		}

		public InteractiveMode LeftButtonInteractiveMode { get; set; }
		public InteractiveMode RightButtonInteractiveMode { get; set; }
		public PictureBoxSizeMode SizeMode { get; set; }

		public System.Windows.Forms.BorderStyle BorderStyle
		{
			get { return _BorderStyle; }
			set { _BorderStyle = value; Invalidate(); }
		}

		public LEAD.Drawing.Image LEADImage
		{
			get { return _Image; }
			set { _Image = value; Invalidate(); }
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_Image != null && _Image.Bitmap != null)
			{
				e.Graphics.DrawImage(_Image.Bitmap, new Rectangle(0, 0, Width, Height));
			}
		}
	}
}
