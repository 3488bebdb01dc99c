// The one short example host: a window with the selection tray docked at its bottom, holding
// the pictures named on the command line.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Asset;
using IXVEVO.CUE.Gallery.Framework.Tray;

namespace TrayHost
{
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();

			Form host = new Form();
			host.Text = "Tray Host";
			host.ClientSize = new Size(800, 500);

			Panel trayPanel = new Panel();
			trayPanel.Dock = DockStyle.Bottom;
			trayPanel.Height = 97;
			host.Controls.Add(trayPanel);

			ItemTray tray = new ItemTray();
			tray.TraySizeChanged += delegate(object sender, ItemTray.TraySizeChangedEventArgs e)
			{
				trayPanel.Height = e.NewSize;
			};
			tray.DisplayHeldIcon = true;
			tray.Activate(trayPanel);
			tray.SetTrayState(false);

			AssetList assets = new AssetList();
			foreach (string path in args)
			{
				assets.Add(AssetBase.CreateAsset(Path.GetFullPath(path)));
			}
			tray.AddItem(assets);

			Application.Run(host);
			ItemTray.ImageManagerCleanUp();
		}
	}
}
