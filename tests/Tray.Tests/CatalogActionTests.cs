/*
 * Drives the tray's Actions menu through TrayHarness and checks the results in the catalog
 * (ImageManager, aliased as Catalog) and in Keywords. Every dialog a menu command opens is
 * answered from inside a DialogAnswerer callback. The answerer is created in a using block around
 * the click, so it is already in place when the dialog appears. Dialog controls are reached by
 * their private field names through TrayHarness.Get, so renaming a field in a dialog breaks these
 * tests. Each test builds its own harness in a using block. Tests call Popup again after every
 * catalog change and before reading a menu entry's Enabled or Checked state.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Asset;
using IXVEVO.CUE.Gallery.Framework.Tray;
using IXVEVO.CUE.Gallery.ImageManager;
using Catalog = IXVEVO.CUE.Gallery.ImageManager.ImageManager;
using Xunit;

namespace Tray.Tests
{
	/// <summary>The actions on the catalog, through the Actions menu.</summary>
	public class CatalogActionTests
	{
		private static DateTime DateOf(AssetBase a)
		{
			// The cast assumes the catalog returns a boxed DateTime for the EXIFDateTimeOriginal
			// tag.
			return (DateTime)Catalog.GetImageData(Catalog.ImageTagRead.EXIFDateTimeOriginal, a.CatalogID);
		}

		private static void SetDate(AssetBase a, DateTime date)
		{
			Catalog.SetImageData(Catalog.ImageTagModify.EXIFDateTimeOriginal, a.CatalogID, date);
		}

		/// <summary>Opens the set-date dialog from the menu, records the date it opens on, and
		/// sets the given date and time.</summary>
		private static DateTime SetDateFromMenu(TrayHarness h, DateTime date, bool leaveTime)
		{
			// Stays MinValue if the menu click never opens the dialog, so a missing dialog shows
			// up as a failed date assertion.
			DateTime shown = DateTime.MinValue;
			using (new DialogAnswerer(f =>
			{
				SetImageDate dlg = (SetImageDate)f;
				// NewDate is read before the calendar is changed, so it records the date the
				// dialog opened on, not the one being set.
				shown = dlg.NewDate;
				dlg.MonthCalendar.Value = date;
				// The date part comes from the calendar and the time part from the picker, so both
				// are given the same value.
				TrayHarness.Get<DateTimePicker>(f, "_TimePicker").Value = date;
				TrayHarness.Get<CheckBox>(f, "_LeaveTimeCheckBox").Checked = leaveTime;
				TrayHarness.Get<Button>(f, "_SetButton").PerformClick();
			}))
			{
				h.Click("_SetImageDateAndTimeMenuItem");
			}
			return shown;
		}

		[Fact]
		public void SetDate_GivesEveryItemTheChosenDateAndTime()
		{
			using (TrayHarness h = new TrayHarness())
			{
				// The assertion below expects camera.jpg's date, 2021-06-15 14:05:09. That is also
				// the earlier of the two item dates, since b is later set to 2022.
				AssetBase a = h.Add(h.CameraPicture("camera.jpg"));
				AssetBase b = h.Add(h.Picture("b.jpg"));
				h.Pump();
				SetDate(b, new DateTime(2022, 1, 1, 8, 0, 0));
				bool changed = false;
				h.Tray.ItemsChangedDates += (s, e) => changed = true;
				// leaveTime is false, so every item takes the full chosen date and time,
				// 2020-05-06 07:08:09, whatever time of day it had before.
				DateTime shown = SetDateFromMenu(h, new DateTime(2020, 5, 6, 7, 8, 9), false);
				Assert.Equal(new DateTime(2021, 6, 15, 14, 5, 9), shown);
				Assert.True(changed);
				Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 9), DateOf(a));
				Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 9), DateOf(b));
			}
		}

		/// <summary>A picture without EXIF whose file was last written at the given time.</summary>
		private static string PictureWrittenAt(TrayHarness h, string name, DateTime written)
		{
			string path = h.Picture(name);
			File.SetLastWriteTime(path, written);
			return path;
		}

		[Fact]
		public void SetDate_LeaveTimeKeepsEachItemsTimeOfDay()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				AssetBase b = h.Add(h.Picture("b.jpg"));
				// c gets no catalog date, so its current time of day comes from the file's last
				// write time, 08:15:00.
				AssetBase c = h.Add(PictureWrittenAt(h, "c.jpg", new DateTime(2020, 3, 1, 8, 15, 0)));
				SetDate(a, new DateTime(2021, 6, 15, 14, 5, 9));
				SetDate(b, new DateTime(2022, 1, 1, 8, 0, 0));
				// With leaveTime set, each item takes the chosen day 2020-05-06 and keeps its own
				// time: a keeps 14:05:09, b keeps 08:00:00 and c keeps 08:15:00 from its file.
				SetDateFromMenu(h, new DateTime(2020, 5, 6, 7, 8, 9), true);
				Assert.Equal(new DateTime(2020, 5, 6, 14, 5, 9), DateOf(a));
				Assert.Equal(new DateTime(2020, 5, 6, 8, 0, 0), DateOf(b));
				Assert.Equal(new DateTime(2020, 5, 6, 8, 15, 0), DateOf(c));
			}
		}

		[Fact]
		public void Dates_WithoutACatalogDateComeFromExifThenTheFile()
		{
			using (TrayHarness h = new TrayHarness())
			{
				h.Add(h.CameraPicture("camera.jpg"));
				// DateTime.Now only completes the dialog; the value checked is the date the dialog
				// opened on, read from the camera picture's EXIF.
				Assert.Equal(new DateTime(2021, 6, 15, 14, 5, 9), SetDateFromMenu(h, DateTime.Now, false));
			}
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase plain = h.Add(PictureWrittenAt(h, "plain.jpg", new DateTime(2018, 3, 4, 5, 6, 7)));
				// Setting 1899-12-30 makes the item count as having no catalog date, so the dialog
				// falls back to the file's write time, 2018-03-04 05:06:07.
				SetDate(plain, new DateTime(1899, 12, 30));
				Assert.Equal(new DateTime(2018, 3, 4, 5, 6, 7), SetDateFromMenu(h, DateTime.Now, false));
			}
		}

		/// <summary>Shifts the earliest item to the given date from the menu; returns the
		/// existing earliest and latest texts the dialog showed and the latest shifted-to text.</summary>
		private static string[] ShiftFromMenu(TrayHarness h, DateTime to)
		{
			string[] shown = null;
			using (new DialogAnswerer(f =>
			{
				// The two existing labels are read before the target is changed; the third slot is
				// filled after the new date and time are set.
				shown = new string[] { TrayHarness.Get<Label>(f, "_EarliestExistingLabel").Text, TrayHarness.Get<Label>(f, "_LatestExistingLabel").Text, null };
				((ShiftImageDate)f).MonthCalendar.Value = to;
				TrayHarness.Get<DateTimePicker>(f, "_TimePicker").Value = to;
				// Read after the calendar and picker change, so it shows the latest item moved by
				// the same span as the earliest.
				shown[2] = TrayHarness.Get<Label>(f, "_ShiftedToLatest").Text;
				TrayHarness.Get<Button>(f, "_ShiftButton").PerformClick();
			}))
			{
				h.Click("_ShiftImageDateAndTimeMenuItem");
			}
			return shown;
		}

		private static string Text(DateTime d)
		{
			// Uses the current culture's short date and time patterns, like the labels under test,
			// so the comparison does not depend on a fixed culture. In cultures whose short time
			// omits seconds, seconds do not affect the match.
			return d.ToShortDateString() + " " + d.ToShortTimeString();
		}

		[Fact]
		public void ShiftDate_MovesEveryItemByTheSameSpan()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				AssetBase b = h.Add(h.Picture("b.jpg"));
				// c's date comes from its file time (06-17 08:15), which makes it the latest item.
				// b (06-15 14:05:09) is the earliest.
				AssetBase c = h.Add(PictureWrittenAt(h, "c.jpg", new DateTime(2021, 6, 17, 8, 15, 0)));
				SetDate(a, new DateTime(2021, 6, 16, 10, 0, 0));
				SetDate(b, new DateTime(2021, 6, 15, 14, 5, 9));
				bool changed = false;
				h.Tray.ItemsChangedDates += (s, e) => changed = true;
				// The target puts the earliest item, b, at 06-20 14:05:09, a span of exactly 5
				// days. a moves from 06-16 10:00 to 06-21 10:00, and c from 06-17 08:15 to 06-22
				// 08:15.
				string[] shown = ShiftFromMenu(h, new DateTime(2021, 6, 20, 14, 5, 9));
				Assert.Equal(Text(new DateTime(2021, 6, 15, 14, 5, 9)), shown[0]);
				Assert.Equal(Text(new DateTime(2021, 6, 17, 8, 15, 0)), shown[1]);
				Assert.Equal(Text(new DateTime(2021, 6, 22, 8, 15, 0)), shown[2]);
				Assert.True(changed);
				Assert.Equal(new DateTime(2021, 6, 21, 10, 0, 0), DateOf(a));
				Assert.Equal(new DateTime(2021, 6, 20, 14, 5, 9), DateOf(b));
				Assert.Equal(new DateTime(2021, 6, 22, 8, 15, 0), DateOf(c));
				// The second shift targets the current earliest date, a zero span. Its latest
				// existing label shows c's new 06-22 08:15, so the shifted date was stored in the
				// catalog and is now read instead of the file time.
				Assert.Equal(Text(new DateTime(2021, 6, 22, 8, 15, 0)), ShiftFromMenu(h, new DateTime(2021, 6, 20, 14, 5, 9))[1]);
			}
		}

		[Fact]
		public void ShiftDate_AnEarlierTargetMovesItemsBack()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				SetDate(a, new DateTime(2021, 6, 15, 14, 0, 0));
				// A target two hours before the earliest item gives a negative span, and the item
				// moves back by the same two hours.
				ShiftFromMenu(h, new DateTime(2021, 6, 15, 12, 0, 0));
				Assert.Equal(new DateTime(2021, 6, 15, 12, 0, 0), DateOf(a));
			}
		}

		/// <summary>Runs a menu command and answers every dialog it opens: a new-keyword dialog
		/// with the given text, a keyword list by ticking the given keywords, message boxes with OK.</summary>
		private static ArrayList Run(TrayHarness h, Action command, string newKeyword = null, params string[] tick)
		{
			// Collects the text of every dialog that is neither keyword dialog, in the order they
			// appear. Tests compare this list to check which messages were shown.
			ArrayList messages = new ArrayList();
			using (new DialogAnswerer(f =>
			{
				if (f is NewKeywordDialog)
				{
					TrayHarness.Get<TextBox>(f, "_KeywordTextbox").Text = newKeyword;
				}
				else if (f is MultipleKeywordDialog)
				{
					foreach (Control c in TrayHarness.Get<Panel>(f, "_KeywordPanel").Controls)
					{
						// Array.IndexOf compares with Equals, so a check box is ticked only when
						// its Tag is a string equal to one of the given keywords.
						if (c is CheckBox && Array.IndexOf(tick, c.Tag) >= 0)
						{
							((CheckBox)c).Checked = true;
						}
					}
				}
				else
				{
					messages.Add(DialogAnswerer.MessageText(f));
				}
				// Set on every form, so each modal dialog closes with OK, keyword dialogs
				// included.
				f.DialogResult = DialogResult.OK;
			}))
			{
				command();
			}
			return messages;
		}

		private static MenuItem Sub(MenuItem menu, string text)
		{
			// Matches the exact Text and returns the first match. A missing entry returns null,
			// and the caller's PerformClick then fails with NullReferenceException.
			foreach (MenuItem m in menu.MenuItems)
			{
				if (m.Text == text)
				{
					return m;
				}
			}
			return null;
		}

		[Fact]
		public void Keywords_AreCreatedAssignedAndRemovedForEveryItem()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				AssetBase b = h.Add(h.Picture("b.jpg"));
				Assert.Equal(new object[] { "The keyword was assigned to the items in the tray." },
					Run(h, () => h.Click("_NewKeywordMenuItem"), " Beach ").ToArray());
				Assert.Equal(new string[] { "Beach" }, Keywords.GetKeywordStringsForImage(b.CatalogID));

				Keywords.CreateNewKeyword("Sea");
				Keywords.CreateNewKeyword("Sun");
				// Popup runs after Sea and Sun are created, so the keyword submenus list them
				// before Sub searches.
				h.Popup();
				Run(h, () => Sub(h.Menu("_AssignKeywordMenuItem"), "Sea").PerformClick());
				Assert.Equal(new string[] { "Beach", "Sea" }, Keywords.GetKeywordStringsForImage(a.CatalogID));

				Run(h, () => Sub(h.Menu("_RemoveKeywordMenuItem"), "Beach").PerformClick());
				Assert.Equal(new string[] { "Sea" }, Keywords.GetKeywordStringsForImage(b.CatalogID));

				Assert.Equal(new object[] { "The keywords were assigned to the items in the tray." },
					Run(h, () => h.Click("_AssignMultipleMenuItem"), null, "Beach", "Sun").ToArray());
				// Keywords the item already had keep their place, and the newly ticked ones follow
				// after them.
				Assert.Equal(new string[] { "Sea", "Beach", "Sun" }, Keywords.GetKeywordStringsForImage(a.CatalogID));

				Assert.Equal(new object[] { "The keywords were removed from the items in the tray." },
					Run(h, () => h.Click("_RemoveMultipleMenuItem"), null, "Sea", "Sun").ToArray());
				Assert.Equal(new string[] { "Beach" }, Keywords.GetKeywordStringsForImage(b.CatalogID));

				// A text drop with the Link effect assigns the text as a keyword to every item.
				// The doubled ampersand in the dropped text becomes a single one in the stored
				// keyword.
				Run(h, () => h.Drop(DataFormats.StringFormat, "Rock && Roll", DragDropEffects.Link));
				Assert.Equal(new string[] { "Beach", "Rock & Roll" }, Keywords.GetKeywordStringsForImage(a.CatalogID));
			}
		}

		[Fact]
		public void NewKeyword_RefusesAnEmptyOrExistingKeyword()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				Assert.Equal(new object[] { "The keyword is not valid. Enter at least one character." },
					Run(h, () => h.Click("_NewKeywordMenuItem"), "   ").ToArray());
				Keywords.CreateNewKeyword("R&B");
				// The message shows the keyword with its ampersand doubled, while the keyword
				// itself is R&B.
				Assert.Equal(new object[] { "The keyword \"R&&B\" already exists." },
					Run(h, () => h.Click("_NewKeywordMenuItem"), "R&B").ToArray());
				// Refused keywords assign nothing. GetKeywordStringsForImage returns null, not an
				// empty array, for an item with no keywords.
				Assert.Null(Keywords.GetKeywordStringsForImage(a.CatalogID));
			}
		}

		[Fact]
		public void KeywordMenus_ShowWhatASingleItemHas()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				Keywords.CreateNewKeyword("Sea");
				// Beach is assigned without CreateNewKeyword, yet it still appears as an entry in
				// both submenus below.
				Keywords.AssignKeyword(a.CatalogID, "Beach");
				h.Popup();
				// With one item, an assign entry is disabled for a keyword the item has, and a
				// remove entry is disabled for one it lacks.
				Assert.False(Sub(h.Menu("_AssignKeywordMenuItem"), "Beach").Enabled);
				Assert.True(Sub(h.Menu("_AssignKeywordMenuItem"), "Sea").Enabled);
				Assert.True(Sub(h.Menu("_RemoveKeywordMenuItem"), "Beach").Enabled);
				Assert.False(Sub(h.Menu("_RemoveKeywordMenuItem"), "Sea").Enabled);

				Keywords.RemoveKeyword(a.CatalogID, "Beach");
				h.Popup();
				// An item with no keywords left disables both remove menus entirely.
				Assert.False(h.Menu("_RemoveKeywordMenuItem").Enabled);
				Assert.False(h.Menu("_RemoveMultipleMenuItem").Enabled);

				h.Add(h.Picture("b.jpg"));
				h.Popup();
				// With two items, these per-keyword checks no longer apply and every entry is
				// enabled.
				Assert.True(Sub(h.Menu("_RemoveKeywordMenuItem"), "Sea").Enabled);
				Assert.True(Sub(h.Menu("_AssignKeywordMenuItem"), "Beach").Enabled);
			}
		}

		[Fact]
		public void Favorites_TogglesTheKeywordOnEveryItem()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				AssetBase b = h.Add(h.Picture("b.jpg"));
				h.Popup();
				Assert.False(h.Menu("_FavoritesMenuItem").Checked);
				// The toggle adds the keyword "Favorites" to every item while the entry is
				// unchecked, and removes it from every item once it is checked.
				Run(h, () => h.Click("_FavoritesMenuItem"));
				Assert.Equal(new string[] { "Favorites" }, Keywords.GetKeywordStringsForImage(b.CatalogID));
				h.Popup();
				Assert.True(h.Menu("_FavoritesMenuItem").Checked);
				Run(h, () => h.Click("_FavoritesMenuItem"));
				Assert.Null(Keywords.GetKeywordStringsForImage(a.CatalogID));
			}
		}

		[Fact]
		public void Favorites_IsCheckedOnlyWhenEveryItemHasIt()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				AssetBase b = h.Add(h.Picture("b.jpg"));
				AssetBase c = h.Add(h.Picture("c.jpg"));
				Keywords.AssignKeyword(a.CatalogID, "Favorites");
				Keywords.AssignKeyword(b.CatalogID, "Sea");
				Keywords.AssignKeyword(b.CatalogID, "Favorites");
				h.Popup();
				// a and b have Favorites but c does not, so the entry stays unchecked until every
				// item has it.
				Assert.False(h.Menu("_FavoritesMenuItem").Checked);
				Keywords.AssignKeyword(c.CatalogID, "Favorites");
				h.Popup();
				Assert.True(h.Menu("_FavoritesMenuItem").Checked);
				h.Tray.RemoveItem(a);
				h.Tray.RemoveItem(b);
				h.Tray.RemoveItem(c);
				h.Popup();
				// An empty tray leaves Favorites unchecked, even though no item lacks the keyword.
				Assert.False(h.Menu("_FavoritesMenuItem").Checked);
			}
		}

		[Fact]
		public void SendTo_PutsTheFilesInTheOutbox()
		{
			using (TrayHarness h = new TrayHarness())
			{
				h.Add(h.Picture("a.jpg"));
				h.Add(h.Picture("b.png"));
				h.Popup();
				Assert.True(h.Menu("_SendToMenuItem").Visible);
				h.Click("_SendToMenuItem");
				// Send To copies each file by name into the SendTo-Outbox folder under the harness
				// directory.
				Assert.True(File.Exists(Path.Combine(h.Dir, "SendTo-Outbox", "a.jpg")));
				Assert.True(File.Exists(Path.Combine(h.Dir, "SendTo-Outbox", "b.png")));
			}
		}

		/// <summary>
		/// Entries that change files or catalog data; AnyFileModify switches them all together.
		/// </summary>
		private static readonly string[] Modifying = { "_RotateAllLeftMenuItem", "_RotateAllRightMenuItem", "_DeleteAllMenuItem",
			"_RenameAllMenuItem", "_ResizeAllMenuItem", "_SetImageDateAndTimeMenuItem", "_ShiftImageDateAndTimeMenuItem",
			"_FavoritesMenuItem", "_KeywordsMenuItem" };
		/// <summary>
		/// Entries that leave files and catalog data alone; they are disabled only while the tray
		/// is empty.
		/// </summary>
		private static readonly string[] Keeping = { "_ClearMenuItem", "_ClearAllMenuItem", "_CopyAllMenuItem", "_SendToMenuItem" };

		[Fact]
		public void MenuControl_EnablesEachEntryByItsFlag()
		{
			using (TrayHarness h = new TrayHarness())
			{
				h.Popup();
				foreach (string m in Modifying)
				{
					Assert.False(h.Menu(m).Enabled, m + " with an empty tray");
				}
				foreach (string m in Keeping)
				{
					Assert.False(h.Menu(m).Enabled, m + " with an empty tray");
				}

				h.Add(h.Picture("a.jpg"));
				h.Popup();
				foreach (string m in Modifying)
				{
					Assert.True(h.Menu(m).Enabled, m);
				}

				// AnyFileModify false disables every modifying entry, even with an item in the
				// tray, while the keeping entries stay enabled.
				h.Tray.MenuItemControl(ItemTray.TrayMenuItems.AnyFileModify, false);
				h.Popup();
				foreach (string m in Modifying)
				{
					Assert.False(h.Menu(m).Enabled, m + " without AnyFileModify");
				}
				foreach (string m in Keeping)
				{
					Assert.True(h.Menu(m).Enabled, m + " without AnyFileModify");
				}

				h.Tray.MenuItemControl(ItemTray.TrayMenuItems.CopyAll, false);
				// Resize comes back on although AnyFileModify was last set false, so a flag set
				// later for a single entry decides that entry's state.
				h.Tray.MenuItemControl(ItemTray.TrayMenuItems.ResizeAll, true);
				h.Popup();
				Assert.False(h.Menu("_CopyAllMenuItem").Enabled);
				Assert.True(h.Menu("_ResizeAllMenuItem").Enabled);

				// All true turns every flag back on, which re-enables Copy All after it was
				// switched off.
				h.Tray.MenuItemControl(ItemTray.TrayMenuItems.All, true);
				h.Popup();
				Assert.True(h.Menu("_CopyAllMenuItem").Enabled);
			}
		}
	}
}
