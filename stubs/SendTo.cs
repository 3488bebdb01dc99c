// Stand-in for the separate "Send To" program: the files sent are copied into an outbox folder,
// $HOME/SendTo-Outbox.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;

namespace IXVEVO.CUE.SendTo
{
	public class SendTo
	{
		private const string _OutboxFolderName = "SendTo-Outbox";

		/// <summary>
		/// Copies each existing file into the outbox folder (created as needed). A name already in
		/// the outbox gets a unique one, "name (2).ext" and so on. Missing files are skipped.
		/// </summary>
		public void Send(StringCollection files)
		{
			if (files == null)
			{
				return;
			}

			string outbox = OutboxFolder();
			Directory.CreateDirectory(outbox);
			foreach (string file in files)
			{
				if (string.IsNullOrEmpty(file) || !File.Exists(file))
				{
					continue;
				}
				try
				{
					CopyToOutbox(file, outbox);
				}
				catch (IOException)
				{
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
		}

		/// <summary>
		/// True when the outbox folder exists or can be created, and files can be written in it.
		/// </summary>
		public bool SendToInstalled()
		{
			try
			{
				string outbox = OutboxFolder();
				Directory.CreateDirectory(outbox);
				string probe = Path.Combine(outbox, ".sendto-probe-" + Guid.NewGuid().ToString("N"));
				using (FileStream fs = new FileStream(probe, FileMode.CreateNew, FileAccess.Write))
				{
				}
				File.Delete(probe);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private static string OutboxFolder()
		{
			return Path.Combine(IXVEVO.CUE.Utilities.Shell.UserHome.Folder, _OutboxFolderName);
		}

		private static void CopyToOutbox(string file, string outbox)
		{
			string name = Path.GetFileName(file);
			string baseName = Path.GetFileNameWithoutExtension(name);
			string extension = Path.GetExtension(name);
			for (int n = 1; ; n++)
			{
				string target = Path.Combine(outbox, (n == 1) ? name
					: baseName + " (" + n.ToString(CultureInfo.InvariantCulture) + ")" + extension);
				if (File.Exists(target) || Directory.Exists(target))
				{
					continue;
				}
				File.Copy(file, target, false);
				return;
			}
		}
	}
}
