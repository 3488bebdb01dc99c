using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Asset;
using IXVEVO.CUE.Gallery.Framework.Tray;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tray.Tests
{
	/// <summary>
	/// A host window with the tray docked at its bottom, joined as the example host joins it,
	/// and a temporary folder (also HOME) for the pictures, the trash, the vault and the outbox.
	/// </summary>
	public class TrayHarness : IDisposable
	{
		public readonly string Dir;
		public readonly Form Host;
		public readonly Panel TrayPanel;
		public readonly ItemTray Tray;

		public TrayHarness()
		{
			Dir = Path.Combine(Path.GetTempPath(), "traytest-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			Environment.SetEnvironmentVariable("HOME", Dir);
			Host = new Form();
			Host.ClientSize = new Size(800, 300);
			TrayPanel = new Panel();
			TrayPanel.Dock = DockStyle.Bottom;
			TrayPanel.Height = 97;
			Host.Controls.Add(TrayPanel);
			Tray = new ItemTray();
			Tray.TraySizeChanged += (s, e) => TrayPanel.Height = e.NewSize;
			Tray.Activate(TrayPanel);
			Tray.SetTrayState(false);
			Host.Show();
			Application.DoEvents();
		}

		public string Picture(string name, int width = 64, int height = 48, ImageFormat format = null)
		{
			string path = Path.Combine(Dir, name);
			using (Bitmap b = new Bitmap(width, height))
			{
				using (Graphics g = Graphics.FromImage(b))
				{
					g.Clear(Color.SteelBlue);
					g.FillRectangle(Brushes.Yellow, 0, 0, width / 2, height / 3);
				}
				b.Save(path, format ?? (name.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg));
			}
			return path;
		}

		/// <summary>A JPEG that carries EXIF DateTimeOriginal 2021:06:15 14:05:09, as a camera writes it.</summary>
		public string CameraPicture(string name)
		{
			return Data("camera.jpg", name);
		}

		/// <summary>A copy of a file of the tests' data folder.</summary>
		public string Data(string file, string name)
		{
			string path = Path.Combine(Dir, name);
			File.Copy(Path.Combine(Path.GetDirectoryName(new Uri(typeof(TrayHarness).Assembly.CodeBase).LocalPath), "data", file), path);
			return path;
		}

		public static Size SizeOf(string path)
		{
			using (FileStream fs = File.OpenRead(path))
			using (Image image = Image.FromStream(fs))
			{
				return image.Size;
			}
		}

		/// <summary>A private field of any object.</summary>
		public static T Get<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		public AssetBase Add(string path)
		{
			AssetBase asset = AssetBase.CreateAsset(path);
			AssetList list = new AssetList();
			list.Add(asset);
			Tray.AddItem(list);
			return asset;
		}

		/// <summary>Lets the tray's 500 ms timer make the thumbnails.</summary>
		public void Pump(int milliseconds = 1200)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		public void Click(string menuItem)
		{
			Menu(menuItem).PerformClick();
		}

		/// <summary>Drops the data on the tray's item panel, as a drag and drop ends there.</summary>
		public void Drop(string format, object data, DragDropEffects effect)
		{
			DragEventArgs e = new DragEventArgs(new DataObject(format, data), 0, 0, 0, effect, effect);
			typeof(ItemTray).GetMethod("TrayDragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(Tray, new object[] { Field("_TrayItemPanel"), e });
		}

		public object Field(string name)
		{
			return Get<object>(Tray, name);
		}

		public MenuItem Menu(string name)
		{
			return (MenuItem)Field(name);
		}

		/// <summary>Runs the context menu's Popup, as opening the Actions menu does.</summary>
		public void Popup()
		{
			typeof(ItemTray).GetMethod("_ContextMenu_Popup", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(Tray, new object[] { null, EventArgs.Empty });
		}

		public void Dispose()
		{
			Tray.ClearTray();
			Host.Close();
			Host.Dispose();
			ItemTray.ImageManagerCleanUp();
			try { Directory.Delete(Dir, true); } catch { }
		}
	}

	/// <summary>
	/// Answers modal dialogs from a WinForms timer: each tick hands the first new open modal
	/// form to the handler.
	/// </summary>
	public class DialogAnswerer : IDisposable
	{
		private readonly Timer _Timer = new Timer();
		private readonly Action<Form> _Handler;
		public readonly ArrayList Seen = new ArrayList();

		public DialogAnswerer(Action<Form> handler)
		{
			_Handler = handler;
			_Timer.Interval = 100;
			_Timer.Tick += Tick;
			_Timer.Start();
		}

		private void Tick(object sender, EventArgs e)
		{
			foreach (Form f in Application.OpenForms)
			{
				if (f.Modal && f.Visible && !Seen.Contains(f))
				{
					Seen.Add(f);
					// Answered from the message queue, not inside the tick, so that a dialog the
					// answer opens in turn can be answered by a later tick.
					Form form = f;
					form.BeginInvoke((MethodInvoker)delegate { _Handler(form); });
					return;
				}
			}
		}

		/// <summary>Runs the command, answering each message box it shows; returns their texts.</summary>
		public static ArrayList Messages(Action command, DialogResult answer = DialogResult.OK)
		{
			ArrayList messages = new ArrayList();
			using (new DialogAnswerer(f => { messages.Add(MessageText(f)); f.DialogResult = answer; }))
			{
				command();
			}
			return messages;
		}

		/// <summary>The text a message box shows.</summary>
		public static string MessageText(Form box)
		{
			foreach (FieldInfo fi in box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
			{
				if (fi.FieldType == typeof(string) && fi.Name.IndexOf("text", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					return (string)fi.GetValue(box);
				}
			}
			return box.Text;
		}

		public void Dispose()
		{
			_Timer.Stop();
			_Timer.Dispose();
		}
	}
}
