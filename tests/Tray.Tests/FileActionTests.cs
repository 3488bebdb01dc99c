/*
 * Drives each Actions menu command of the tray against real files in the harness directory:
 * rotate, copy to the clipboard, move to the trash, rename and resize. Each test fills a
 * TrayHarness with pictures, clicks a menu item by its field name, and answers any dialogs through
 * DialogAnswerer. It then checks the files on disk, the tray's contents, the events raised and the
 * catalog entries. The resize tests open ResizeAllDialog through the Resize helper, with Pixels
 * building custom pixel settings, and ImageResize is also called on its own.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Asset;
using IXVEVO.CUE.Gallery.Framework.Tray;
using Catalog = IXVEVO.CUE.Gallery.ImageManager.ImageManager;
using Xunit;

namespace Tray.Tests
{
	/// <summary>The actions that change files, through the Actions menu.</summary>
	public class FileActionTests
	{
		/// <summary>
		/// Gives the folder under the harness directory where the delete test expects trashed files
		/// to land, under their original names.
		/// </summary>
		private static string Trash(TrayHarness h)
		{
			return Path.Combine(h.Dir, ".local", "share", "Trash", "files");
		}

		[Fact]
		public void RotateAll_TurnsEveryPictureOnDisk()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg", 60, 40));
				AssetBase b = h.Add(h.Picture("b.png", 30, 50));
				h.Pump();
				// Keeps the thumbnail from before rotating, so the test can show that rotation put
				// a new image object in its place.
				LEAD.Drawing.Image thumbnail = a.ThumbnailImage;
				int rotated = 0;
				// Each Rotate All click should raise ItemsRotated once, so the right and left
				// clicks together give 2.
				h.Tray.ItemsRotated += (s, e) => rotated++;
				h.Click("_RotateAllRightMenuItem");
				// Turning right swaps width and height: a goes from 60x40 to 40x60, and b from
				// 30x50 to 50x30.
				Assert.Equal(new Size(40, 60), TrayHarness.SizeOf(a.PathName));
				Assert.Equal(new Size(50, 30), TrayHarness.SizeOf(b.PathName));
				Assert.NotSame(thumbnail, a.ThumbnailImage);
				// The new thumbnail follows the turned picture, so its width is 40, like the
				// file's.
				Assert.Equal(40, a.ThumbnailImage.Width);
				h.Click("_RotateAllLeftMenuItem");
				// Turning left undoes the right turn, so a is back to 60x40.
				Assert.Equal(new Size(60, 40), TrayHarness.SizeOf(a.PathName));
				Assert.Equal(2, rotated);
			}
		}

		[Fact]
		public void RotateAll_ErrorsGiveTheirMessages()
		{
			using (TrayHarness h = new TrayHarness())
			{
				string readOnly = h.Picture("ro.jpg");
				// A read-only file cannot be saved over, which gives the first of the three
				// messages.
				File.SetAttributes(readOnly, FileAttributes.ReadOnly);
				h.Add(readOnly);
				// The multi.tif data file is expected to give the several-pages message.
				h.Add(h.Data("multi.tif", "multi.tif"));
				AssetBase gone = h.Add(h.Picture("gone.jpg"));
				// Deleting the file after it was added leaves a tray item with nothing behind it,
				// which gives the general failure message.
				File.Delete(gone.PathName);
				// Messages runs the click and returns the text of every message box shown during
				// it, in the order they appeared.
				ArrayList messages = DialogAnswerer.Messages(() => h.Click("_RotateAllRightMenuItem"));
				Assert.Equal(3, messages.Count);
				// Each message is the full path, a colon, then the reason, in tray order. Only the
				// first is compared whole, because only its full path is known here.
				Assert.Equal(readOnly + ":The file is read-only, so the rotated picture cannot be saved.", messages[0]);
				Assert.EndsWith("multi.tif:The picture has several pages or frames and cannot be rotated.", (string)messages[1]);
				Assert.EndsWith("gone.jpg:The picture could not be rotated or saved.", (string)messages[2]);
				// The read-only picture keeps its unrotated 64x48, so the failed save did not
				// change it.
				Assert.Equal(new Size(64, 48), TrayHarness.SizeOf(readOnly));
			}
		}

		[Fact]
		public void CopyAll_PutsTheFilesOnTheClipboard()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				AssetBase b = h.Add(h.Picture("b.png"));
				h.Click("_CopyAllMenuItem");
				// The clipboard holds the paths as a FileDrop string array, in tray order.
				string[] files = (string[])Clipboard.GetDataObject().GetData(DataFormats.FileDrop);
				Assert.Equal(new string[] { a.PathName, b.PathName }, files);
			}
		}

		[Fact]
		public void DeleteAll_MovesFilesToTheTrashAfterTheWarning()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				AssetBase b = h.Add(h.Picture("b.png"));
				// The catalog ID is read before deleting, so the lookup at the end can show that
				// the entry was removed.
				int id = a.CatalogID;
				bool deleted = false;
				h.Tray.ItemsDeleted += (s, e) => deleted = true;
				// Exactly one confirmation is expected, with the item count 2 in its text.
				// Answering Yes lets the move to the trash go ahead.
				Assert.Equal(new object[] { "Are you sure you want to move these 2 items to the trash?" },
					DialogAnswerer.Messages(() => h.Click("_DeleteAllMenuItem"), DialogResult.Yes).ToArray());
				Assert.True(deleted);
				Assert.Equal(0, h.Tray.Count);
				Assert.False(File.Exists(a.PathName));
				Assert.True(File.Exists(Path.Combine(Trash(h), "a.jpg")));
				Assert.True(File.Exists(Path.Combine(Trash(h), "b.png")));
				// Reading data for the removed ID throws once its catalog entry is gone.
				Assert.ThrowsAny<Exception>(() => Catalog.GetImageData(Catalog.ImageTagRead.EXIFDateTimeOriginal, id));
			}
		}

		/// <summary>Deletes a tray of picture, original, picture, original, original with the
		/// given answers to the original-delete questions; returns the files left.</summary>
		private static string[] DeleteWithAnswers(params DialogResult[] answers)
		{
			using (TrayHarness h = new TrayHarness())
			{
				// The tray order is p1, o1, p2, o2, o3. Only the CameraPicture files raise
				// ConfirmOriginalDelete questions.
				h.Add(h.Picture("p1.jpg"));
				h.Add(h.CameraPicture("o1.jpg"));
				h.Add(h.Picture("p2.jpg"));
				h.Add(h.CameraPicture("o2.jpg"));
				h.Add(h.CameraPicture("o3.jpg"));
				int asked = 0;
				// Each ConfirmOriginalDelete takes the next answer in turn, and any other dialog,
				// such as the general confirmation, gets Yes. If more questions come than answers
				// were given, the index runs past the array and throws.
				using (new DialogAnswerer(f =>
				{
					if (f is ConfirmOriginalDelete)
					{
						f.DialogResult = answers[asked++];
					}
					else
					{
						f.DialogResult = DialogResult.Yes;
					}
				}))
				{
					h.Click("_DeleteAllMenuItem");
				}
				ArrayList left = new ArrayList();
				// Each file must be either still on disk and still in the tray, or gone from both.
				foreach (string f in new string[] { "p1.jpg", "o1.jpg", "p2.jpg", "o2.jpg", "o3.jpg" })
				{
					if (File.Exists(Path.Combine(h.Dir, f)))
					{
						Assert.NotNull(h.Tray.IsInTray(Path.Combine(h.Dir, f)));
						left.Add(f);
					}
					else
					{
						Assert.Null(h.Tray.IsInTray(Path.Combine(h.Dir, f)));
					}
				}
				// The number of questions must equal the number of answers, so an answer that ends
				// the questioning is shown to stop further asking.
				Assert.Equal(answers.Length, asked);
				return (string[])left.ToArray(typeof(string));
			}
		}

		[Fact]
		public void DeleteAll_CameraOriginalsFollowTheFiveAnswers()
		{
			// All Yes deletes everything after three questions. No, Yes, No keeps o1 and o3. No
			// then Ignore keeps o1 and deletes o2 and o3 without asking. Retry keeps all three
			// originals after one question. Cancel stops at o1, so everything from there on
			// survives and only p1 is gone.
			Assert.Equal(new string[0], DeleteWithAnswers(DialogResult.Yes, DialogResult.Yes, DialogResult.Yes));
			Assert.Equal(new string[] { "o1.jpg", "o3.jpg" }, DeleteWithAnswers(DialogResult.No, DialogResult.Yes, DialogResult.No));
			Assert.Equal(new string[] { "o1.jpg" }, DeleteWithAnswers(DialogResult.No, DialogResult.Ignore));
			Assert.Equal(new string[] { "o1.jpg", "o2.jpg", "o3.jpg" }, DeleteWithAnswers(DialogResult.Retry));
			Assert.Equal(new string[] { "o1.jpg", "p2.jpg", "o2.jpg", "o3.jpg" }, DeleteWithAnswers(DialogResult.Cancel));
		}

		[Fact]
		public void RenameAll_RenamesFilesAndCatalog()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				AssetBase b = h.Add(h.Picture("b.png"));
				bool renamed = false;
				h.Tray.ItemsRenamed += (s, e) => renamed = true;
				using (new DialogAnswerer(f =>
				{
					// The spaces around the typed base name are trimmed. Items are numbered in
					// tray order with three digits and keep their extensions, giving Trip_001.jpg
					// and Trip_002.png.
					TrayHarness.Get<TextBox>(f, "_BaseFileNameTextBox").Text = " Trip ";
					f.DialogResult = DialogResult.OK;
				}))
				{
					h.Click("_RenameAllMenuItem");
				}
				Assert.True(renamed);
				Assert.Equal(Path.Combine(h.Dir, "Trip_001.jpg"), a.PathName);
				Assert.Equal(Path.Combine(h.Dir, "Trip_002.png"), b.PathName);
				Assert.True(File.Exists(b.PathName));
				// The old file is gone, so the file was renamed rather than copied.
				Assert.False(File.Exists(Path.Combine(h.Dir, "b.png")));
				// Validating the new path returns a's existing catalog ID, so the catalog entry
				// follows the new name.
				Assert.Equal(a.CatalogID, new IXVEVO.CUE.Gallery.ImageManager.CatalogValidator().ValidateImage(
					IXVEVO.CUE.Gallery.ImageManager.CatalogValidatorOperation.AddItem, a.PathName));
			}
		}

		[Fact]
		public void RenameDialog_RefusesFileNameCharactersAndNumbersThePreview()
		{
			using (TrayHarness h = new TrayHarness())
			{
				h.Add(h.Picture("a.jpg"));
				h.Add(h.Picture("b.png"));
				// The dialog is built on the tray's items but never shown, so its controls can be
				// set and read without a modal loop.
				RenameDialog dlg = new RenameDialog(h.Tray.AllItems());
				TextBox box = TrayHarness.Get<TextBox>(dlg, "_BaseFileNameTextBox");
				ListBox preview = TrayHarness.Get<ListBox>(dlg, "_NewNameListBox");
				// The base name starts as the first item's name without its extension, and the
				// preview already numbers every item.
				Assert.Equal("a", box.Text);
				Assert.Equal(new object[] { "a_001.jpg", "a_002.png" }, new ArrayList(preview.Items).ToArray());
				box.Text = "Trip";
				Assert.Equal("Trip_002.png", preview.Items[1]);
				// A base name of spaces only leaves the preview entries empty.
				box.Text = "  ";
				Assert.Equal("", preview.Items[0]);

				// LabelKeyPress is private, so reflection calls it with each character. Handled
				// set to true means the character was refused.
				System.Reflection.MethodInfo keyPress = typeof(RenameDialog).GetMethod("LabelKeyPress",
					System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
				// These nine characters are the ones Windows forbids in file names. Each must be
				// refused, while letters, semicolon, equals and underscore pass.
				foreach (char c in "\"*/:<>?\\|")
				{
					KeyPressEventArgs e = new KeyPressEventArgs(c);
					keyPress.Invoke(dlg, new object[] { box, e });
					Assert.True(e.Handled, "refused " + c);
				}
				foreach (char c in "a;=_")
				{
					KeyPressEventArgs e = new KeyPressEventArgs(c);
					keyPress.Invoke(dlg, new object[] { box, e });
					Assert.False(e.Handled, "allowed " + c);
				}
				dlg.Dispose();
			}
		}

		[Fact]
		public void ResizeAll_PresetIntoAFolderAddsTheResults()
		{
			using (TrayHarness h = new TrayHarness())
			{
				h.Add(h.Picture("land.jpg", 800, 600));
				h.Add(h.Picture("port.jpg", 300, 400));
				// The video's three bytes are checked by length after the run, showing it was
				// copied unchanged rather than resized.
				string video = Path.Combine(h.Dir, "clip.avi");
				File.WriteAllBytes(video, new byte[] { 1, 2, 3 });
				h.Add(video);
				string outDir = Path.Combine(h.Dir, "out");
				Directory.CreateDirectory(outDir);
				string prompt = null;
				using (new DialogAnswerer(f =>
				{
					if (f is ResizeAllDialog)
					{
						TrayHarness.Get<RadioButton>(f, "_WebRadioButton").Checked = true;
						TrayHarness.Get<TextBox>(f, "_BrowseTextBox").Text = outDir;
						// Clicking Resize does the work while the dialog is open. The other branch
						// records and answers the question about items that are not photos.
						TrayHarness.Get<Button>(f, "_ResizeCommandButton").PerformClick();
					}
					else
					{
						prompt = DialogAnswerer.MessageText(f);
						f.DialogResult = DialogResult.Yes;
					}
				}))
				{
					h.Click("_ResizeAllMenuItem");
				}
				// The Web preset turns 800x600 into 320x240 and keeps the orientation, so the
				// 300x400 portrait becomes 240x320.
				Assert.Equal(new Size(320, 240), TrayHarness.SizeOf(Path.Combine(outDir, "land.jpg")));
				Assert.Equal(new Size(240, 320), TrayHarness.SizeOf(Path.Combine(outDir, "port.jpg")));
				Assert.Equal(3, new FileInfo(Path.Combine(outDir, "clip.avi")).Length);
				Assert.StartsWith("Some items are not photos", prompt);
				// The tray count rises from 3 to 5 once the results are added.
				Assert.Equal(5, h.Tray.Count);
			}
		}

		/// <summary>Runs the resize dialog on the tray's items with the given settings; returns
		/// the messages it showed.</summary>
		private static ArrayList Resize(TrayHarness h, Action<Form> settings, DialogResult answer = DialogResult.Yes)
		{
			// Shows ResizeAllDialog modally on the tray's items. The answerer applies the settings
			// and clicks Resize. If the dialog is still open afterwards, as after a refused value,
			// it is cancelled so that ShowDialog returns. Every other form is a message box: its
			// text is collected and it gets the given answer.
			ArrayList messages = new ArrayList();
			ResizeAllDialog dlg = new ResizeAllDialog(h.Tray.AllItems(), h.Tray);
			using (new DialogAnswerer(f =>
			{
				if (f is ResizeAllDialog)
				{
					settings(f);
					TrayHarness.Get<Button>(f, "_ResizeCommandButton").PerformClick();
					if (f.Visible)
					{
						f.DialogResult = DialogResult.Cancel;
					}
				}
				else
				{
					messages.Add(DialogAnswerer.MessageText(f));
					f.DialogResult = answer;
				}
			}))
			{
				dlg.ShowDialog();
			}
			dlg.Dispose();
			return messages;
		}

		private static Action<Form> Pixels(string width, string height, bool keep)
		{
			// Chooses custom pixel sizes with the given text and proportion flag. The results are
			// saved renamed beside their sources and are not added to the selections.
			return f =>
			{
				TrayHarness.Get<RadioButton>(f, "_CustomRadioButton").Checked = true;
				TrayHarness.Get<RadioButton>(f, "_PixelsRadioButton").Checked = true;
				TrayHarness.Get<CheckBox>(f, "_MaintainProportionsCheckBox").Checked = keep;
				TrayHarness.Get<TextBox>(f, "_WidthPixelTextBox").Text = width;
				TrayHarness.Get<TextBox>(f, "_HeightPixelTextBox").Text = height;
				TrayHarness.Get<RadioButton>(f, "_RenameAndSaveRadioButton").Checked = true;
				TrayHarness.Get<CheckBox>(f, "_AddToMySelectionsCheckBox").Checked = false;
			};
		}

		[Fact]
		public void ResizeAllDialog_RefusesEmptyNonDigitAndZeroSizes()
		{
			using (TrayHarness h = new TrayHarness())
			{
				string a = h.Add(h.Picture("a.jpg", 200, 100)).PathName;
				// Each bad value gives its own single message and leaves the dialog open. A minus
				// sign counts as a non-digit, just as a letter does.
				Assert.Equal(new object[] { "Enter a width." }, Resize(h, Pixels("", "50", false)).ToArray());
				Assert.Equal(new object[] { "The width may contain digits only." }, Resize(h, Pixels("1x", "50", false)).ToArray());
				Assert.Equal(new object[] { "The width must be greater than zero." }, Resize(h, Pixels("0", "50", false)).ToArray());
				Assert.Equal(new object[] { "Enter a height." }, Resize(h, Pixels("50", "", false)).ToArray());
				Assert.Equal(new object[] { "The height may contain digits only." }, Resize(h, Pixels("50", "-5", false)).ToArray());
				Assert.Equal(new object[] { "The height must be greater than zero." }, Resize(h, Pixels("50", "0", false)).ToArray());
				// Only the source a.jpg is left, so none of the refused settings wrote a file.
				Assert.Single(Directory.GetFiles(h.Dir, "*.jpg"));
			}
		}

		[Fact]
		public void ResizeAllDialog_KeptProportionsFollowTheFieldBeingTyped()
		{
			using (TrayHarness h = new TrayHarness())
			{
				h.Add(h.Picture("a.jpg", 200, 100));
				ResizeAllDialog dlg = new ResizeAllDialog(h.Tray.AllItems(), h.Tray);
				Pixels("640", "480", true)(dlg);
				TextBox width = TrayHarness.Get<TextBox>(dlg, "_WidthPixelTextBox");
				TextBox height = TrayHarness.Get<TextBox>(dlg, "_HeightPixelTextBox");
				// OnEnter is protected, so reflection calls it to make width the field being
				// typed. The ratio then comes from the 640x480 pair, not from the 200x100 picture.
				typeof(Control).GetMethod("OnEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(width, new object[] { EventArgs.Empty });
				width.Text = "1";
				Assert.Equal("1", width.Text);
				// 1 times 480/640 is 0.75, and the result is cut to 0. For 641 the same sum gives
				// 480.75, which becomes 480.
				Assert.Equal("0", height.Text);
				width.Text = "641";
				Assert.Equal("641", width.Text);
				Assert.Equal("480", height.Text);
				// A value with a letter in it leaves the height unchanged.
				width.Text = "64a";
				Assert.Equal("480", height.Text);
				dlg.Dispose();
			}
		}

		[Fact]
		public void ResizeAllDialog_PresetsAndPercentKeepEachOrientation()
		{
			using (TrayHarness h = new TrayHarness())
			{
				h.Add(h.Picture("land.jpg", 2000, 1500));
				h.Add(h.Picture("port.jpg", 1500, 2000));
				Resize(h, f =>
				{
					TrayHarness.Get<RadioButton>(f, "_EmailRadioButton").Checked = true;
					TrayHarness.Get<RadioButton>(f, "_RenameAndSaveRadioButton").Checked = true;
				});
				// The Email preset gives 640x480 and turns the size for the portrait. Both file
				// names carry the preset's 640x480.
				Assert.Equal(new Size(640, 480), TrayHarness.SizeOf(Path.Combine(h.Dir, "land_640x480.jpg")));
				Assert.Equal(new Size(480, 640), TrayHarness.SizeOf(Path.Combine(h.Dir, "port_640x480.jpg")));

				Resize(h, f =>
				{
					TrayHarness.Get<RadioButton>(f, "_FullPagePrintRadioButton").Checked = true;
					TrayHarness.Get<RadioButton>(f, "_RenameAndSaveRadioButton").Checked = true;
				});
				// The full-page target is larger than the 2000x1500 picture, so the output keeps
				// the source size, while its name carries the preset's 1536x2048.
				Assert.Equal(new Size(2000, 1500), TrayHarness.SizeOf(Path.Combine(h.Dir, "land_1536x2048.jpg")));

				Resize(h, f =>
				{
					TrayHarness.Get<RadioButton>(f, "_CustomRadioButton").Checked = true;
					TrayHarness.Get<RadioButton>(f, "_PercentageRadioButton").Checked = true;
					TrayHarness.Get<NumericUpDown>(f, "_WidthPerNumericUpDown").Value = 25;
					TrayHarness.Get<RadioButton>(f, "_RenameAndSaveRadioButton").Checked = true;
				});
				// 25 percent of 2000x1500 is 500x375, and here the name carries the size actually
				// produced.
				Assert.Equal(new Size(500, 375), TrayHarness.SizeOf(Path.Combine(h.Dir, "land_500x375.jpg")));
				Assert.Equal(new Size(375, 500), TrayHarness.SizeOf(Path.Combine(h.Dir, "port_375x500.jpg")));
			}
		}

		[Fact]
		public void ResizeAllDialog_NumbersTargetsThatExist()
		{
			using (TrayHarness h = new TrayHarness())
			{
				h.Add(h.Picture("a.jpg", 300, 200));
				h.Add(h.Picture("b.png", 300, 200));
				Action<Form> pixels = Pixels("100", "50", false);
				// Three identical runs: the first takes the plain target name and later ones add
				// _1 and _2. Without kept proportions, 300x200 becomes exactly 100x50.
				Resize(h, pixels);
				Resize(h, pixels);
				Resize(h, pixels);
				Assert.Equal(new Size(100, 50), TrayHarness.SizeOf(Path.Combine(h.Dir, "a_100x50.jpg")));
				Assert.True(File.Exists(Path.Combine(h.Dir, "a_100x50_1.jpg")));
				Assert.True(File.Exists(Path.Combine(h.Dir, "a_100x50_2.jpg")));
				Assert.True(File.Exists(Path.Combine(h.Dir, "b_100x50_1.jpg")));
				Assert.True(File.Exists(Path.Combine(h.Dir, "b_100x50_2.jpg")));

				// Into a folder that already holds a file named only by its extension.
				string outDir = Path.Combine(h.Dir, "out");
				Directory.CreateDirectory(outDir);
				File.WriteAllText(Path.Combine(outDir, ".jpg"), "kept");
				// Only the extension-only picture stays in the tray, so it alone is resized into
				// the folder.
				h.Tray.ClearTray();
				h.Add(h.Picture(".jpg", 300, 200));
				Resize(h, f =>
				{
					pixels(f);
					TrayHarness.Get<RadioButton>(f, "_SaveAllFilesRadioButton").Checked = true;
					TrayHarness.Get<TextBox>(f, "_BrowseTextBox").Text = outDir;
				});
				// The existing .jpg is left untouched, and the new copy is numbered as _1.jpg.
				Assert.Equal("kept", File.ReadAllText(Path.Combine(outDir, ".jpg")));
				Assert.Equal(new Size(100, 50), TrayHarness.SizeOf(Path.Combine(outDir, "_1.jpg")));
			}
		}

		[Fact]
		public void ResizeAllDialog_AsksOnceForNonJpegs()
		{
			using (TrayHarness h = new TrayHarness())
			{
				h.Add(h.Picture("a.png", 300, 200));
				h.Add(h.Picture("b.png", 300, 200));
				ArrayList asked = Resize(h, Pixels("150", "100", false));
				// Two PNGs bring up a single question. Answering Yes saves both copies as JPEG.
				Assert.Equal(new object[] { "Some pictures are not JPEG files. Save the resized copies as JPEG?" }, asked.ToArray());
				Assert.True(File.Exists(Path.Combine(h.Dir, "a_150x100.jpg")));
				Assert.True(File.Exists(Path.Combine(h.Dir, "b_150x100.jpg")));

				// Answering No keeps the PNG format for the copy.
				Resize(h, Pixels("120", "80", false), DialogResult.No);
				Assert.Equal(new Size(120, 80), TrayHarness.SizeOf(Path.Combine(h.Dir, "a_120x80.png")));
			}
		}

		[Fact]
		public void ImageResize_ReducesToTheSizeAskedForInBothOrientations()
		{
			using (TrayHarness h = new TrayHarness())
			{
				string land = h.Picture("land.jpg", 400, 300);
				string port = h.Picture("port.jpg", 300, 400);
				ImageResize resize = new ImageResize();
				// The requested size is turned to match each picture's orientation: 150x200 for
				// the 400x300 landscape gives 200x150, and 200x150 for the portrait gives 150x200.
				resize.ResizeAndSaveImageAs(land, Path.Combine(h.Dir, "l.jpg"), new Size(150, 200), true, false, false);
				resize.ResizeAndSaveImageAs(port, Path.Combine(h.Dir, "p.jpg"), new Size(200, 150), true, false, false);
				resize.ResizeAndSaveImageAs(port, Path.Combine(h.Dir, "p50.png"), new Size(50, 50), true, true, true);
				Assert.Equal(new Size(200, 150), TrayHarness.SizeOf(Path.Combine(h.Dir, "l.jpg")));
				Assert.Equal(new Size(150, 200), TrayHarness.SizeOf(Path.Combine(h.Dir, "p.jpg")));
				Assert.Equal(new Size(150, 200), TrayHarness.SizeOf(Path.Combine(h.Dir, "p50.jpg")));
			}
		}

		[Fact]
		public void ImageResize_RefusesEmptyNamesAndSize()
		{
			ImageResize resize = new ImageResize();
			// Empty names or an empty size throw ArgumentException. A source that does not exist,
			// under a random name in the temp folder, throws as well.
			Assert.Throws<ArgumentException>(() => resize.ResizeAndSaveImageAs("", "b.jpg", new Size(10, 10), true, false, false));
			Assert.Throws<ArgumentException>(() => resize.ResizeAndSaveImageAs("a.jpg", "", new Size(10, 10), true, false, false));
			Assert.Throws<ArgumentException>(() => resize.ResizeAndSaveImageAs("a.jpg", "b.jpg", Size.Empty, true, false, false));
			string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".jpg");
			Assert.ThrowsAny<Exception>(() => resize.ResizeAndSaveImageAs(missing, "b.jpg", new Size(10, 10), true, false, false));
		}
	}
}
