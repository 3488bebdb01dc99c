/*
 * Tests the tray control hosted by the harness: its header and item count, adding items, selecting
 * and stepping, removing, holding, reordering, the tip button, keeping thumbnails current, and
 * shutdown. Many checks reach private members by reflection: h.Field reads ItemTray fields, and
 * PanelPart reads one field of a per-item panel object. Event handlers are attached before each
 * action so the events it raises can be observed.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Asset;
using IXVEVO.CUE.Gallery.Framework.Tray;
using IXVEVO.CUE.Gallery.ImageVault;
using Catalog = IXVEVO.CUE.Gallery.ImageManager.ImageManager;
using Xunit;

namespace Tray.Tests
{
	/// <summary>The tray as the example host joins it.</summary>
	public class TrayJobTests
	{
		/// <summary>
		/// _ItemTrayPanelList holds one panel object per item, in tray order. The public field
		/// named part (such as pb, pl, heldIcon or hoverIcon) is read from the entry at index
		/// panel.
		/// </summary>
		private static object PanelPart(TrayHarness h, int panel, string part)
		{
			object itp = ((ArrayList)h.Field("_ItemTrayPanelList"))[panel];
			return itp.GetType().GetField(part).GetValue(itp);
		}

		private static string CountText(TrayHarness h)
		{
			return ((Control)h.Field("_TrayTotalSelectedLabel")).Text;
		}

		[Fact]
		public void HostTheTray_ShowsHeaderCountAndCollapses()
		{
			using (TrayHarness h = new TrayHarness())
			{
				// The tray's main panel is placed inside the harness's TrayPanel.
				Assert.Same(h.TrayPanel, ((Control)h.Field("_MainPanel")).Parent);
				h.Add(h.Picture("a.jpg"));
				h.Add(h.Picture("b.jpg"));
				h.Add(h.Picture("c.png"));
				Assert.Equal("3 items", CountText(h));

				Button viewHide = (Button)h.Field("_ViewHideButton");
				// The first click collapses the tray to its header height and hides the items. The
				// second restores the 97-pixel height and shows them again.
				viewHide.PerformClick();
				Assert.Equal(((Control)h.Field("_TrayHeaderPanel")).Height, h.TrayPanel.Height);
				Assert.False(((Control)h.Field("_TrayItemPanel")).Visible);
				viewHide.PerformClick();
				Assert.Equal(97, h.TrayPanel.Height);
				Assert.True(((Control)h.Field("_TrayItemPanel")).Visible);
			}
		}

		[Fact]
		public void AddPictures_MakesThumbnailsReadsExifAndMarksVideos()
		{
			using (TrayHarness h = new TrayHarness())
			{
				string video = Path.Combine(h.Dir, "clip.avi");
				File.WriteAllBytes(video, new byte[16]);
				AssetList list = new AssetList();
				list.Add(AssetBase.CreateAsset(h.CameraPicture("camera.jpg")));
				list.Add(AssetBase.CreateAsset(h.Picture("b.png")));
				list.Add(AssetBase.CreateAsset(video));
				// All three assets are added in one call. Thumbnails are checked only after
				// h.Pump.
				h.Tray.AddItem(list);
				h.Pump();

				Assert.Equal(3, h.Tray.Count);
				AssetList all = h.Tray.AllItems();
				Assert.EndsWith("camera.jpg", all[0].PathName);
				Assert.All(all, a => Assert.NotNull(a.ThumbnailImage));
				// The catalog holds the EXIF original date written into the camera picture.
				Assert.Equal(new DateTime(2021, 6, 15, 14, 5, 9),
					Catalog.GetImageData(Catalog.ImageTagRead.EXIFDateTimeOriginal, all[0].CatalogID));
				// Only the video's panel, at index 2, gets a hover icon.
				Assert.Null(PanelPart(h, 0, "hoverIcon"));
				Assert.NotNull(PanelPart(h, 2, "hoverIcon"));
			}
		}

		[Fact]
		public void AddPictures_DroppedUnsupportedFileIsRefused()
		{
			using (TrayHarness h = new TrayHarness())
			{
				string text = Path.Combine(h.Dir, "notes.xyz");
				File.WriteAllText(text, "x");
				string jpg = h.Picture("a.jpg");
				// The unsupported file is refused with a message naming it, while the JPEG beside
				// it is still added and held.
				ArrayList messages = DialogAnswerer.Messages(() => h.Drop(DataFormats.FileDrop, new string[] { text, jpg }, DragDropEffects.Copy));
				Assert.Equal(new object[] { "This file type is not supported: " + text }, messages.ToArray());
				Assert.Equal(1, h.Tray.Count);
				Assert.True(h.Tray.IsHeld(jpg));
			}
		}

		[Fact]
		public void SelectAndStep_BordersTheSelectionAndHonoursAVeto()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				AssetBase b = h.Add(h.Picture("b.jpg"));
				AssetBase c = h.Add(h.Picture("c.jpg"));
				h.Pump();
				AssetBase selected = null;
				h.Tray.NewItemSelected += (s, e) => selected = e.Asset;

				// A click on the second item: press and release on its picture.
				Control pb = (Control)PanelPart(h, 1, "pb");
				// The mouse handlers are private; a press followed by a release on item 1's
				// picture selects it, raises NewItemSelected and colours its pl panel with the
				// skin's Color9.
				MethodInfo down = typeof(ItemTray).GetMethod("TrayMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
				MethodInfo up = typeof(ItemTray).GetMethod("TrayMouseUp", BindingFlags.Instance | BindingFlags.NonPublic);
				MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
				down.Invoke(h.Tray, new object[] { pb, click });
				up.Invoke(h.Tray, new object[] { pb, click });
				Assert.Same(b, selected);
				Assert.Equal(1, h.Tray.CurrentPosition);
				Assert.Equal(IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("Color9"), ((Control)PanelPart(h, 1, "pl")).BackColor);

				Assert.Same(c, h.Tray.NextItem());
				// Stepping past the end returns null and leaves c current, which is why
				// PreviousItem then gives b.
				Assert.Null(h.Tray.NextItem());
				Assert.Same(b, h.Tray.PreviousItem());
				Assert.Same(a, h.Tray.FirstItem());
				Assert.Same(c, h.Tray.LastItem());

				// A cancelled NewItemSelecting vetoes the change, so c, made current by LastItem,
				// stays.
				h.Tray.NewItemSelecting += (s, e) => e.Cancel = true;
				h.Tray.SelectItem(a);
				Assert.Same(c, h.Tray.CurrentItem());
			}
		}

		[Fact]
		public void Remove_ClearAndClearAllFollowTheSelection()
		{
			using (TrayHarness h = new TrayHarness())
			{
				h.Add(h.Picture("a.jpg"));
				AssetBase b = h.Add(h.Picture("b.jpg"));
				h.Add(h.Picture("c.jpg"));
				// Clear with nothing selected only shows a message.
				Assert.Equal(new object[] { "Select an item to remove first." },
					DialogAnswerer.Messages(() => ((Button)h.Field("_ClearButton")).PerformClick()).ToArray());
				Assert.Equal(3, h.Tray.Count);

				h.Tray.SelectItem(b);
				((Button)h.Field("_ClearButton")).PerformClick();
				Assert.Equal(2, h.Tray.Count);
				Assert.Null(h.Tray.IsInTray(b.PathName));
				Assert.Equal("2 items", CountText(h));

				bool allRemoved = false;
				h.Tray.AllItemsRemoved += (s, e) => allRemoved = true;
				((Button)h.Field("_ClearAllButton")).PerformClick();
				Assert.True(allRemoved);
				Assert.Equal(0, h.Tray.Count);
				// With the tray empty, the Clear button is disabled.
				Assert.False(((Button)h.Field("_ClearButton")).Enabled);
			}
		}

		[Fact]
		public void Hold_MarksItemsThatSurviveRemoveUnheld()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				// The held icon is shown only while DisplayHeldIcon is true. Hold acts on a, the
				// only item in the tray at that point.
				h.Tray.DisplayHeldIcon = true;
				((Button)h.Field("_HoldButton")).PerformClick();
				AssetBase b = h.Add(h.Picture("b.jpg"));
				h.Pump();
				Assert.True(h.Tray.IsHeld(a.PathName));
				Assert.True(((Control)PanelPart(h, 0, "heldIcon")).Visible);
				Assert.False(((Control)PanelPart(h, 1, "heldIcon")).Visible);

				h.Tray.RemoveUnheldItems();
				Assert.Equal(1, h.Tray.Count);
				Assert.NotNull(h.Tray.IsInTray(a.PathName));
			}
		}

		[Fact]
		public void Reorder_SwapAndDropAtTheMarker()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				AssetBase b = h.Add(h.Picture("b.jpg"));
				AssetBase c = h.Add(h.Picture("c.jpg"));
				int reordered = 0;
				h.Tray.ItemsReordered += (s, e) => reordered++;
				h.Tray.SelectItem(a);
				// After the swap the current item is still a, now at position 2.
				h.Tray.SwapItems(a, c);
				Assert.Same(c, h.Tray.AllItems()[0]);
				Assert.Same(a, h.Tray.AllItems()[2]);
				Assert.Same(a, h.Tray.CurrentItem());

				// Dragging the first item (c) to the marker after the last one.
				Type t = typeof(ItemTray);
				BindingFlags nonPublic = BindingFlags.Instance | BindingFlags.NonPublic;
				// These fields make the drop count as a move from item 0 inside the tray. Tag 3 on
				// the sort panel is the marker after the last of the three items.
				t.GetField("_DragDropInitiated", nonPublic).SetValue(h.Tray, true);
				t.GetField("_TrayMouseDownFileIndex", nonPublic).SetValue(h.Tray, 0);
				((Control)h.Field("_TraySortPanel")).Tag = 3;
				h.Drop(DataFormats.FileDrop, new string[] { c.PathName }, DragDropEffects.Move);
				// Dropping c at the end turns c, b, a into b, a, c. The swap and the drop each
				// raise ItemsReordered.
				Assert.Equal(new AssetBase[] { b, a, c }, h.Tray.AllItems().ToArray());
				Assert.Equal(2, reordered);
			}
		}

		[Fact]
		public void QuickTip_OpensTheTipDialogOrTheHostsForm()
		{
			using (TrayHarness h = new TrayHarness())
			{
				((Button)h.Field("_TipButton")).PerformClick();
				// With no host dialog set, the built-in TipDialog opens without blocking and
				// appears in OpenForms.
				Form tip = FindOpen(typeof(TipDialog));
				Assert.NotNull(tip);
				tip.Close();

				Form hostTip = new Form();
				// A host delegate replaces the built-in dialog, which then stays closed.
				h.Tray.TipDialog = () => hostTip;
				((Button)h.Field("_TipButton")).PerformClick();
				Assert.True(hostTip.Visible);
				Assert.Null(FindOpen(typeof(TipDialog)));
				hostTip.Close();
			}
		}

		/// <summary>
		/// Returns the first open form whose type matches exactly, or null if there is none.
		/// </summary>
		private static Form FindOpen(Type type)
		{
			foreach (Form f in Application.OpenForms)
			{
				if (f.GetType() == type)
				{
					return f;
				}
			}
			return null;
		}

		[Fact]
		public void KeepThumbnailsCurrent_RenewsChangedAndDropsVanishedFiles()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				AssetBase b = h.Add(h.Picture("b.jpg"));
				h.Pump();
				LEAD.Drawing.Image old = a.ThumbnailImage;
				// A new thumbnail is made at once, without a pump.
				h.Tray.MakeNewThumbnail(a);
				Assert.NotNull(a.ThumbnailImage);
				Assert.NotSame(old, a.ThumbnailImage);

				// A later write time makes a look changed, and b's file vanishes. The check clears
				// a's thumbnail for remaking and removes b.
				File.SetLastWriteTimeUtc(a.PathName, DateTime.UtcNow.AddMinutes(5));
				File.Delete(b.PathName);
				h.Tray.VerifyAllThumbnailsUpToDate();
				Assert.Null(a.ThumbnailImage);
				Assert.Equal(1, h.Tray.Count);
				h.Pump();
				Assert.NotNull(a.ThumbnailImage);

				string renamed = Path.Combine(h.Dir, "renamed&a.jpg");
				File.Move(a.PathName, renamed);
				a.PathName = renamed;
				// RenamedItem is called after the file was moved and PathName set. The tooltip
				// then carries the new path in the escaped form asserted.
				h.Tray.RenamedItem(a);
				ToolTip tip = (ToolTip)h.Field("_ToolTip");
				Assert.Equal(Path.Combine(h.Dir, "renamed&&&a.jpg"), tip.GetToolTip((Control)PanelPart(h, 0, "pb")));

				DigitalNegative.Create(renamed, DigitalNegative.UserActionTypes.Orientation);
				File.SetLastWriteTimeUtc(renamed, DateTime.UtcNow.AddMinutes(10));
				// Recovering with a newer write time again clears the thumbnail.
				DigitalNegative.Recover(renamed);
				Assert.Null(a.ThumbnailImage);
			}
		}

		[Fact]
		public void ShutDown_ReleasesTheCatalog()
		{
			// No using block here, so that Dispose can be called before the final check. After it,
			// a lookup of the released catalog entry throws.
			TrayHarness h = new TrayHarness();
			AssetBase a = h.Add(h.Picture("a.jpg"));
			Assert.True(a.CatalogID > 0);
			h.Dispose();
			Assert.ThrowsAny<Exception>(() => Catalog.GetImageData(Catalog.ImageTagRead.EXIFDateTimeOriginal, a.CatalogID));
		}
	}
}
