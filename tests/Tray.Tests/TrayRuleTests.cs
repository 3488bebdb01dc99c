/*
 * Checks ItemTray's rules through a fresh, disposed TrayHarness per test. Each test adds pictures
 * and then covers one area: removal under the selection policies, a host veto, duplicate moves,
 * insertion at an index, held items, thumbnail checks or the count label.
 */
using System;
using System.IO;
using System.Windows.Forms;
using IXVEVO.CUE.Gallery.Asset;
using IXVEVO.CUE.Gallery.Framework.Tray;
using Xunit;

namespace Tray.Tests
{
	/// <summary>The rules that adding, selecting, removing and holding items, the count and the thumbnails rest on.</summary>
	public class TrayRuleTests
	{
		/// <summary>
		/// Adds p0 to p3 in order, so each array index matches its starting tray position.
		/// </summary>
		private static AssetBase[] AddFour(TrayHarness h)
		{
			AssetBase[] a = new AssetBase[4];
			for (int i = 0; i < 4; i++)
			{
				a[i] = h.Add(h.Picture("p" + i + ".jpg"));
			}
			return a;
		}

		[Fact]
		public void RemovingTheSelection_FollowsThePolicy()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase[] a = AddFour(h);
				h.Tray.SelectItem(1);
				h.Tray.RemoveItem(a[1]);
				// Under the policy the tray starts with, removing the selected item leaves no
				// selection (-1).
				Assert.Equal(-1, h.Tray.CurrentPosition);

				h.Tray.CurrentSelectionPolicy = ItemTray.SelectionPolicy.SelectNextAfterRemove;
				h.Tray.SelectItem(0);
				h.Tray.RemoveItem(a[0]);
				// The tray is a0, a2, a3, so removing the selected a0 selects the item after it,
				// a2.
				Assert.Same(a[2], h.Tray.CurrentItem());

				h.Tray.SelectItem(a[3]);
				h.Tray.RemoveItem(a[3]);
				// a3 is last and has no next item, yet a2 stays selected.
				Assert.Same(a[2], h.Tray.CurrentItem());

				// This starts non-null so that the later Assert.Null proves the event fired with
				// null when the tray emptied.
				AssetBase reported = a[0];
				h.Tray.NewItemSelected += (s, e) => reported = e.Asset;
				h.Tray.RemoveItem(a[2]);
				Assert.Equal(0, h.Tray.Count);
				Assert.Null(reported);

				AssetBase next = AssetBase.CreateAsset(h.Picture("n.jpg"));
				h.Tray.AddItem(next, true);
				Assert.Same(next, reported);
			}
		}

		[Fact]
		public void RemovingTheSelection_IsKeptWhenTheHostVetoes()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase[] a = AddFour(h);
				h.Tray.CurrentSelectionPolicy = ItemTray.SelectionPolicy.SelectNextAfterRemove;
				h.Tray.SelectItem(a[3]);
				// Cancelling every NewItemSelecting blocks the removal of the selected a3, so only
				// a0 goes and the count is 3.
				h.Tray.NewItemSelecting += (s, e) => e.Cancel = true;
				h.Tray.RemoveItem(a[3]);
				h.Tray.RemoveItem(a[0]);
				Assert.Equal(3, h.Tray.Count);
				// a3 keeps the selection while its position drops from 3 to 2.
				Assert.Equal(2, h.Tray.CurrentPosition);
				Assert.Same(a[3], h.Tray.CurrentItem());
			}
		}

		[Fact]
		public void AddingADuplicate_MovesIt()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase[] a = AddFour(h);
				// A new asset with a1's path counts as a duplicate, so the count stays 4 and a1
				// moves. From a0, a1, a2, a3 it lands just before a3.
				h.Tray.AddItem(AssetBase.CreateAsset(a[1].PathName), false, 3);
				Assert.Equal(4, h.Tray.Count);
				Assert.Equal(new AssetBase[] { a[0], a[2], a[1], a[3] }, h.Tray.AllItems().ToArray());

				h.Tray.AddItem(a[3], true, 0);
				Assert.Equal(new AssetBase[] { a[3], a[0], a[2], a[1] }, h.Tray.AllItems().ToArray());
				// Passing true moves a3 to the front and selects it there.
				Assert.Equal(0, h.Tray.CurrentPosition);
			}
		}

		[Fact]
		public void AddingAtAnIndex_KeepsTheSelectionOnItsItem()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase[] a = AddFour(h);
				h.Tray.SelectItem(a[2]);
				((Control)h.Field("_TraySortPanel")).Tag = 1;
				h.Drop(DataFormats.FileDrop, new string[] { h.Picture("d.jpg") }, DragDropEffects.Copy);
				Assert.Equal(5, h.Tray.Count);
				Assert.Same(a[2], h.Tray.CurrentItem());

				h.Tray.AddItem(a[0], false, 4);
				Assert.Same(a[2], h.Tray.CurrentItem());

				AssetBase e = AssetBase.CreateAsset(h.Picture("e.jpg"));
				// Inserting at 1 with true both places e there and selects it.
				h.Tray.AddItem(e, true, 1);
				Assert.Same(e, h.Tray.AllItems()[1]);
				Assert.Same(e, h.Tray.CurrentItem());
			}
		}

		[Fact]
		public void RemoveUnheld_KeepsHeldItemsAndRaisesItemsRemoved()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase[] a = AddFour(h);
				AssetList held = new AssetList();
				held.Add(a[1]);
				held.Add(a[3]);
				h.Tray.HoldItem(held);
				int removedEvents = 0;
				h.Tray.ItemsRemoved += (s, e) => removedEvents++;
				h.Tray.RemoveUnheldItems();
				Assert.Equal(new AssetBase[] { a[1], a[3] }, h.Tray.AllItems().ToArray());
				// Removing two unheld items raises ItemsRemoved once, and a second call that
				// removes nothing raises none.
				Assert.Equal(1, removedEvents);
				h.Tray.RemoveUnheldItems();
				Assert.Equal(1, removedEvents);
			}
		}

		[Fact]
		public void VerifyThumbnails_LeavesUnchangedFilesAlone()
		{
			using (TrayHarness h = new TrayHarness())
			{
				AssetBase a = h.Add(h.Picture("a.jpg"));
				h.Pump();
				LEAD.Drawing.Image thumbnail = a.ThumbnailImage;
				int updated = 0;
				h.Tray.ThumbnailUpdated += (s, e) => updated++;
				h.Tray.VerifyAllThumbnailsUpToDate();
				Assert.Same(thumbnail, a.ThumbnailImage);
				Assert.Equal(0, updated);

				// Rewriting the same bytes and moving the write time ahead changes only the
				// timestamp. That alone must bring one ThumbnailUpdated and keep the item.
				File.WriteAllBytes(a.PathName, File.ReadAllBytes(a.PathName));
				File.SetLastWriteTimeUtc(a.PathName, DateTime.UtcNow.AddHours(1));
				h.Tray.VerifyAllThumbnailsUpToDate();
				Assert.Equal(1, updated);
				Assert.Equal(1, h.Tray.Count);
			}
		}

		[Fact]
		public void CountLabel_ReadsForNoneOneAndMany()
		{
			using (TrayHarness h = new TrayHarness())
			{
				Control label = (Control)h.Field("_TrayTotalSelectedLabel");
				Assert.Equal("0 items", label.Text);
				h.Add(h.Picture("a.jpg"));
				// Only a count of one takes the singular form.
				Assert.Equal("1 item", label.Text);
				for (int i = 0; i < 11; i++)
				{
					h.Add(h.Picture("m" + i + ".jpg"));
				}
				Assert.Equal("12 items", label.Text);
			}
		}
	}
}
