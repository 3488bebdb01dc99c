// Replacement for the maker's utility library (Utilities.Win32, Utilities.Shell, Utilities.Drawing):
// the drive type of a root, deleting files to the user's trash and the reduced-size calculation.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace IXVEVO.CUE.Utilities.Win32
{
	/// <summary>
	/// The drive types of Win32 GetDriveType, with their Win32 numbers.
	/// </summary>
	public enum DriveTypes
	{
		DRIVE_UNKNOWN = 0,
		DRIVE_NO_ROOT_DIR = 1,
		DRIVE_REMOVABLE = 2,
		DRIVE_FIXED = 3,
		DRIVE_REMOTE = 4,
		DRIVE_CDROM = 5,
		DRIVE_RAMDISK = 6
	}

	public class NativeKernel32
	{
		/// <summary>
		/// The Win32 drive type number (DriveTypes) of a root such as "C:\" or "/", read from
		/// System.IO.DriveInfo. A root that does not exist gives DRIVE_NO_ROOT_DIR; null means the
		/// root of the current directory, as in Win32. Never throws.
		/// </summary>
		public static int GetDriveType(string root)
		{
			try
			{
				if (root == null)
				{
					root = Path.GetPathRoot(Directory.GetCurrentDirectory());
				}
				if (root.Length == 0 || !Directory.Exists(root))
				{
					return (int) DriveTypes.DRIVE_NO_ROOT_DIR;
				}

				DriveInfo drive = new DriveInfo(root);
				switch (drive.DriveType)
				{
					case DriveType.Removable:
						return (int) DriveTypes.DRIVE_REMOVABLE;
					case DriveType.Fixed:
						return (int) DriveTypes.DRIVE_FIXED;
					case DriveType.Network:
						return (int) DriveTypes.DRIVE_REMOTE;
					case DriveType.CDRom:
						return (int) DriveTypes.DRIVE_CDROM;
					case DriveType.Ram:
						return (int) DriveTypes.DRIVE_RAMDISK;
					case DriveType.NoRootDirectory:
						return (int) DriveTypes.DRIVE_NO_ROOT_DIR;
					default:
						return (int) DriveTypes.DRIVE_UNKNOWN;
				}
			}
			catch (ArgumentException)
			{
				// Not a drive name DriveInfo knows.
				return (int) DriveTypes.DRIVE_NO_ROOT_DIR;
			}
			catch (Exception)
			{
				return (int) DriveTypes.DRIVE_UNKNOWN;
			}
		}
	}
}

namespace IXVEVO.CUE.Utilities.Shell
{
	/// <summary>
	/// Deletes files to the user's trash, in the freedesktop.org layout: the trash folder is
	/// $XDG_DATA_HOME/Trash or else $HOME/.local/share/Trash, each file goes to files/NAME and its
	/// record to info/NAME.trashinfo.
	/// </summary>
	public class ShellFileOperations
	{
		private static int _ActiveCount = 0;

		/// <summary>
		/// True only while a delete runs.
		/// </summary>
		public static bool Active
		{
			get { return _ActiveCount > 0; }
		}

		/// <summary>
		/// Moves one file to the trash. A file that can't be moved is left where it is. There is
		/// no confirmation, so confirm is ignored.
		/// </summary>
		public static void DeleteFileToRecycleBin(string path, bool confirm)
		{
			DeleteFilesToRecycleBin(new string[] { path }, confirm);
		}

		/// <summary>
		/// Moves the files to the trash. A file that can't be moved (missing, no permission) is
		/// skipped and the rest go on. There is no confirmation, so confirm is ignored.
		/// </summary>
		public static void DeleteFilesToRecycleBin(string[] paths, bool confirm)
		{
			if (paths == null)
			{
				return;
			}

			System.Threading.Interlocked.Increment(ref _ActiveCount);
			try
			{
				string trash = TrashFolder();
				string filesFolder = Path.Combine(trash, "files");
				string infoFolder = Path.Combine(trash, "info");
				Directory.CreateDirectory(filesFolder);
				Directory.CreateDirectory(infoFolder);

				for (int x = 0; x < paths.Length; x++)
				{
					try
					{
						MoveToTrash(paths[x], filesFolder, infoFolder);
					}
					catch (Exception)
					{
						// Skipped; the caller sees the file is still there.
					}
				}
			}
			finally
			{
				System.Threading.Interlocked.Decrement(ref _ActiveCount);
			}
		}

		private static string TrashFolder()
		{
			string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			if (!string.IsNullOrEmpty(dataHome) && Path.IsPathRooted(dataHome))
			{
				return Path.Combine(dataHome, "Trash");
			}

			return Path.Combine(Path.Combine(Path.Combine(UserHome.Folder, ".local"), "share"), "Trash");
		}

		private static void MoveToTrash(string path, string filesFolder, string infoFolder)
		{
			if (string.IsNullOrEmpty(path))
			{
				return;
			}
			string fullPath = Path.GetFullPath(path);
			if (!File.Exists(fullPath))
			{
				return;
			}

			string name = Path.GetFileName(fullPath);
			string baseName = Path.GetFileNameWithoutExtension(name);
			string extension = Path.GetExtension(name);
			string info = "[Trash Info]\n"
				+ "Path=" + EscapePath(fullPath) + "\n"
				+ "DeletionDate=" + DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "\n";

			// The info file is created first, exclusively, so that it reserves the name.
			for (int n = 1; ; n++)
			{
				string trashName = (n == 1) ? name : baseName + "." + n.ToString(CultureInfo.InvariantCulture) + extension;
				string target = Path.Combine(filesFolder, trashName);
				string infoPath = Path.Combine(infoFolder, trashName + ".trashinfo");
				if (File.Exists(target) || Directory.Exists(target) || File.Exists(infoPath))
				{
					continue;
				}

				FileStream fs;
				try
				{
					fs = new FileStream(infoPath, FileMode.CreateNew, FileAccess.Write);
				}
				catch (IOException)
				{
					if (File.Exists(infoPath))
					{
						// Taken meanwhile: try the next name.
						continue;
					}
					throw;
				}

				try
				{
					using (fs)
					{
						byte[] bytes = new UTF8Encoding(false).GetBytes(info);
						fs.Write(bytes, 0, bytes.Length);
					}
					MoveFile(fullPath, target);
				}
				catch
				{
					File.Delete(infoPath);
					throw;
				}
				return;
			}
		}

		/// <summary>
		/// File.Move, or copy and delete when the move fails (e.g. it crosses file systems).
		/// </summary>
		private static void MoveFile(string source, string target)
		{
			try
			{
				File.Move(source, target);
				return;
			}
			catch (FileNotFoundException)
			{
				throw;
			}
			catch (DirectoryNotFoundException)
			{
				throw;
			}
			catch (IOException)
			{
				if (!File.Exists(source) || File.Exists(target))
				{
					throw;
				}
			}

			File.Copy(source, target, false);
			try
			{
				File.SetLastWriteTimeUtc(target, File.GetLastWriteTimeUtc(source));
				File.Delete(source);
				if (File.Exists(source))
				{
					throw new IOException("The file could not be deleted: " + source);
				}
			}
			catch
			{
				File.Delete(target);
				throw;
			}
		}

		/// <summary>
		/// The path as the trash spec wants it: its UTF-8 bytes URI-escaped, except the unreserved
		/// characters and "/".
		/// </summary>
		private static string EscapePath(string path)
		{
			StringBuilder sb = new StringBuilder();
			byte[] bytes = Encoding.UTF8.GetBytes(path);
			for (int x = 0; x < bytes.Length; x++)
			{
				char c = (char) bytes[x];
				if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9')
					|| c == '-' || c == '_' || c == '.' || c == '~' || c == '/')
				{
					sb.Append(c);
				}
				else
				{
					sb.Append('%');
					sb.Append(bytes[x].ToString("X2", CultureInfo.InvariantCulture));
				}
			}
			return sb.ToString();
		}
	}
}

namespace IXVEVO.CUE.Utilities.Shell
{
	/// <summary>
	/// The user's home folder, from HOME (so a test can point it elsewhere), else the profile folder.
	/// The trash, the Send To outbox and the vault live under it.
	/// </summary>
	internal class UserHome
	{
		public static string Folder
		{
			get
			{
				string home = Environment.GetEnvironmentVariable("HOME");
				return string.IsNullOrEmpty(home) ? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) : home;
			}
		}
	}
}

namespace IXVEVO.CUE.Utilities.Drawing
{
	public class DrawingUtil
	{
		/// <summary>
		/// The largest size with the original's aspect ratio whose longer side is at most
		/// longerBound and shorter side at most shorterBound, whatever the picture's orientation.
		/// An original that already fits is returned unchanged, so the result is never larger
		/// than the original. Sides are rounded to the nearest pixel and are at least 1.
		/// </summary>
		public static System.Drawing.Size CalculateReducedSize(System.Drawing.Size original, int longerBound, int shorterBound)
		{
			if (original.Width <= 0 || original.Height <= 0)
			{
				return original;
			}

			int longer = Math.Max(original.Width, original.Height);
			int shorter = Math.Min(original.Width, original.Height);
			if (longer <= longerBound && shorter <= shorterBound)
			{
				return original;
			}

			double scale = Math.Min((double) longerBound / longer, (double) shorterBound / shorter);
			int width = (int) Math.Round(original.Width * scale, MidpointRounding.AwayFromZero);
			int height = (int) Math.Round(original.Height * scale, MidpointRounding.AwayFromZero);
			return new System.Drawing.Size(Math.Max(1, width), Math.Max(1, height));
		}
	}
}
