// Stand-in for the host program's vault of originals (Gallery.ImageVault.DigitalNegative): a copy of
// each file is kept in $HOME/.imagevault before the first change, and can be recovered from there.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace IXVEVO.CUE.Gallery.ImageVault
{
	public static class DigitalNegative
	{
		private const string _VaultFolderName = ".imagevault";

		/// <summary>
		/// The change about to be made to a file that made the vault keep its original.
		/// </summary>
		public enum UserActionTypes
		{
			Orientation,
			Delete
		}

		public enum RecoveringEventTypes
		{
			Started,
			Completed
		}

		public class RecoveringEventArgs : EventArgs
		{
			private RecoveringEventTypes _EventType;

			public RecoveringEventArgs(RecoveringEventTypes eventType)
			{
				_EventType = eventType;
			}

			public RecoveringEventTypes EventType
			{
				get { return _EventType; }
			}
		}

		public delegate void RecoveringHandler(object sender, RecoveringEventArgs e);

		/// <summary>
		/// Raised by Recover: Started before the original is copied back, Completed after.
		/// </summary>
		public static event RecoveringHandler Recovering;

		/// <summary>
		/// Keeps a copy of the file in the vault before it is changed. The vault keeps one copy per
		/// original path, the first one taken: an existing copy is the original and is kept. A
		/// missing file is ignored.
		/// </summary>
		public static void Create(string path, UserActionTypes action)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return;
			}

			string vaultCopy = VaultCopyPath(path);
			if (File.Exists(vaultCopy))
			{
				return;
			}

			Directory.CreateDirectory(Path.GetDirectoryName(vaultCopy));
			// Copied under a temporary name first, so that a broken copy never stands as the original.
			string temporary = vaultCopy + ".partial";
			File.Copy(path, temporary, true);
			try
			{
				File.Move(temporary, vaultCopy);
			}
			catch
			{
				File.Delete(temporary);
				throw;
			}
		}

		/// <summary>
		/// Writes what the vault knows of the file (its path, size and last write time, and when it
		/// was explained) to NAME.explain.txt beside its vault copy, in the vault folder.
		/// </summary>
		public static void Explain(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			string vaultCopy = VaultCopyPath(path);
			Directory.CreateDirectory(Path.GetDirectoryName(vaultCopy));

			StringBuilder sb = new StringBuilder();
			sb.AppendLine("Path: " + Path.GetFullPath(path));
			FileInfo fi = new FileInfo(path);
			if (fi.Exists)
			{
				sb.AppendLine("Size: " + fi.Length.ToString(CultureInfo.InvariantCulture) + " bytes");
				sb.AppendLine("LastWriteTime: " + fi.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
			}
			else
			{
				sb.AppendLine("Size: (file not found)");
				sb.AppendLine("LastWriteTime: (file not found)");
			}
			sb.AppendLine("VaultCopy: " + (File.Exists(vaultCopy) ? vaultCopy : "(none)"));
			sb.AppendLine("Explained: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));

			File.WriteAllText(vaultCopy + ".explain.txt", sb.ToString(), new UTF8Encoding(false));
		}

		/// <summary>
		/// Copies the vault's original back over the file, raising Recovering with Started before
		/// and Completed after. Nothing happens when the vault holds no copy of the file.
		/// </summary>
		public static void Recover(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			string vaultCopy = VaultCopyPath(path);
			if (!File.Exists(vaultCopy))
			{
				return;
			}

			OnRecovering(RecoveringEventTypes.Started);
			try
			{
				if (File.Exists(path))
				{
					FileAttributes attributes = File.GetAttributes(path);
					if ((attributes & FileAttributes.ReadOnly) != 0)
					{
						File.SetAttributes(path, attributes & ~FileAttributes.ReadOnly);
					}
				}
				File.Copy(vaultCopy, path, true);
			}
			finally
			{
				OnRecovering(RecoveringEventTypes.Completed);
			}
		}

		private static void OnRecovering(RecoveringEventTypes eventType)
		{
			RecoveringHandler handler = Recovering;
			if (handler != null)
			{
				handler(null, new RecoveringEventArgs(eventType));
			}
		}

		/// <summary>
		/// The vault copy's path: a hash of the file's full path, then its name, in the vault folder.
		/// </summary>
		private static string VaultCopyPath(string path)
		{
			string fullPath = Path.GetFullPath(path);
			StringBuilder hash = new StringBuilder();
			using (SHA1 sha = SHA1.Create())
			{
				byte[] digest = sha.ComputeHash(Encoding.UTF8.GetBytes(fullPath));
				for (int x = 0; x < 8; x++)
				{
					hash.Append(digest[x].ToString("x2", CultureInfo.InvariantCulture));
				}
			}
			return Path.Combine(VaultFolder(), hash.ToString() + "_" + Path.GetFileName(fullPath));
		}

		private static string VaultFolder()
		{
			return Path.Combine(IXVEVO.CUE.Utilities.Shell.UserHome.Folder, _VaultFolderName);
		}
	}
}
