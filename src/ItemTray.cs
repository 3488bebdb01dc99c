/*
 * Keeps an ordered list of media assets (ItemTrayFile entries in _ItemTrayFileList) and shows them
 * through a small pool of reusable thumbnail panels (ItemTrayPanel entries in _ItemTrayPanelList),
 * sized to the visible width plus two. DisplayThumbnails maps the pool onto the files from the
 * first scrolled-in file, links panel and file to each other, and records the range of files still
 * lacking thumbnails; a 500 ms timer later fills that range and autoscrolls during drags.
 * _CurrentSelection indexes the file list and is adjusted on every insert, move, swap and removal,
 * and a selection change first goes through NewItemSelecting, whose handlers can cancel it.
 * Context-menu and button actions (rotate, rename, delete, copy, dates, keywords, favorites, send
 * to, hold, clear) apply to the files in the tray and report back through the events declared at
 * the end. Activate must be called to place _MainPanel in a host and load the skin colors and
 * bitmaps.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

using IXVEVO.CUE.Gallery;
using IXVEVO.CUE.Gallery.ImageManager;
using IXVEVO.CUE.Gallery.ImageVault;
using IXVEVO.CUE.Gallery.Asset;
using IXVEVO.CUE.Gallery.Thumbnails;
using IXVEVO.CUE.Gallery.FrameworkResources;
using IXVEVO.CUE.Utilities.Win32;
using IXVEVO.CUE.Utilities.Shell;
using IXVEVO.CUE.Windows.Controls.OneVoice;
using IXVEVO.CUE.SendTo;
using IXVEVO.CUE.Utilities;

namespace IXVEVO.CUE.Gallery.Framework.Tray
{
	public partial class ItemTray : System.Windows.Forms.Form
	{
		/// <summary>
		/// Carries the height SetTrayState asks the host to give the tray: the header height when
		/// collapsing, _TrayHeightMax when opening.
		/// </summary>
		public class TraySizeChangedEventArgs : EventArgs
		{
			public int NewSize;
		}
		public delegate void TraySizeChangedHandler(object sender, TraySizeChangedEventArgs e);
		public event TraySizeChangedHandler TraySizeChanged;
		/// <summary>
		/// Height of the open tray. The constructor derives the thumbnail size from it, and
		/// _ViewHideButton_Click compares _MainPanel.Height against it to decide whether the tray
		/// is open.
		/// </summary>
		private const int _TrayHeightMax = 97;

		/// <summary>
		/// Pool of on-screen panels. TrayItemPanel_Paint rotates it by one on a single-step scroll,
		/// and DisplayThumbnails then puts panel x on file (first visible file + x).
		/// </summary>
		private ArrayList _ItemTrayPanelList;
		/// <summary>
		/// Every file in the tray, in display order; _CurrentSelection, ItemTrayPanel.itfIndex and
		/// the sort bar's Tag are all indices into this list.
		/// </summary>
		private ArrayList _ItemTrayFileList;

		private const int _UnselectedBorderSize = 1;
		private const int _SelectedBorderSize = 2;
		/// <summary>
		/// A selected panel grows its border from 1 to 2 pixels, so each slot reserves the larger
		/// border on both sides to keep a selected panel inside its slot.
		/// </summary>
		private const int _MaxHighLightSize = _SelectedBorderSize;

		private Color _ColorUnselectedIdle;
		private Color _ColorShadow;
		private Color _ColorSelectedIdle;
		private Color _ColorSelectedBorder;

		/// <summary>
		/// Side of the square a thumbnail is scaled into; set once in the constructor.
		/// </summary>
		private int _PictureBoxWidthHeight;
		/// <summary>
		/// Width and height of one slot: the picture box side plus the highlight reserve on both
		/// sides.
		/// </summary>
		private int _PanelWidthHeight;

		/// <summary>
		/// Item k's slot starts at _LeftSpacing + k * (_PanelWidthHeight + _BetweenSpacing), plus
		/// the scroll offset. DisplayThumbnails, RelayoutPanels, MakeCurrentVisible,
		/// AddBottomPanel, TrayDragOver and TrayNextItemPositionX all use this same layout formula.
		/// </summary>
		private const int _LeftSpacing = 10;
		private const int _TopSpacing = 1;
		private const int _BetweenSpacing = 5;
		/// <summary>
		/// Estimated total milliseconds above which the keyword loops open a progress dialog.
		/// </summary>
		private const int _MinProgressBarDuration = 5000;

		/// <summary>
		/// Index into _ItemTrayFileList of the selected file; -1 means nothing is selected.
		/// </summary>
		private int _CurrentSelection = -1;
		/// <summary>
		/// Index of the last hit in IsInTray, so a caller that walks the tray in order finds the
		/// next file at index + 1 without a scan. IsHeld checks this index itself.
		/// </summary>
		private int _LastIsInTrayIndex = -1;
		private int _LastPanelDoubleClicked = -1;
		/// <summary>
		/// Index of the first file shown on a panel, as last computed by TrayItemPanel_Paint;
		/// ClearTray resets it to 0.
		/// </summary>
		private int _FirstFileShowing;

		/// <summary>
		/// 1x1 marker that AddBottomPanel places just past the last item's slot, so the AutoScroll
		/// panel's scroll range covers every file even though only a few panels exist.
		/// </summary>
		private Panel _ScrollPanel;
		/// <summary>
		/// 3-pixel insertion bar shown while dragging over the tray. Its Tag holds the file index a
		/// drop will insert at, or -1 when there is no insert point.
		/// </summary>
		private Panel _TraySortPanel;
		private ToolTip _ToolTip;

		private FrameworkResources.Resources _FrameworkResources;

		/// <summary>
		/// Handler delegates are built once and kept, so the same instances can be attached to
		/// every panel AdjustPanelCount creates.
		/// </summary>
		private DragEventHandler             _TrayDragOverHandler;
		private DragEventHandler             _TrayDragDropHandler;
		private MouseEventHandler            _TrayMouseDownHandler;
		private MouseEventHandler            _TrayMouseUpHandler;
		private MouseEventHandler            _TrayMouseMoveHandler;
		private EventHandler                 _TrayImageDoubleClickedHandler;

		private ItemTrayPanel _HoverItemTrayPanel = null;

		/// <summary>
		/// Press state set by TrayMouseDown: the panel index, the file index on that panel, and the
		/// press point. TrayMouseUp turns it into a selection, TrayMouseMove turns it into a drag,
		/// and both clear it.
		/// </summary>
		private int _TrayMouseDownPanelIndex  =-1;
		private int _TrayMouseDownFileIndex   =-1;
		private Point _TrayMouseDownPoint;
		/// <summary>
		/// True only while TrayMouseMove's DoDragDrop is running. TrayDragOver and TrayDragDrop use
		/// it to treat the drop as a reorder of the tray.
		/// </summary>
		private bool _DragDropInitiated;

		/// <summary>
		/// Range of file indices DisplayThumbnails found without thumbnails, and the
		/// _FirstFileShowing value at that time. The timer fills the range only if the scroll
		/// position has not changed since then; -1 means nothing is pending.
		/// </summary>
		private int _GenerateThumbnailFirstIndex = -1;
		private int _GenerateThumbnailLastIndex  = -1;
		private int _GenerateThumbnailFirstFileShowing = 0;
		private Timer _GenerateThumbnailTimer;

		/// <summary>
		/// Label text for exactly one item, and the format string (count as {0}) used for any other
		/// count.
		/// </summary>
		private string _MySelectionsSingleString;
		private string _MySelectionsMultipleString;

		/// <summary>
		/// Created on first need, for assets that arrive without a positive catalog ID.
		/// </summary>
		private ImageManager.CatalogValidator _CatalogValidator = null;

		private TipDialogForm _TipDialog;

		/// <summary>
		/// One enable flag per TrayMenuItems value, indexed by the enum's integer value.
		/// _ContextMenu_Popup reads the flags, so a change takes effect at the next popup.
		/// </summary>
		private bool[] _TrayMenuItemControl;
		/// <summary>
		/// The order of these values matters: each value's integer indexes _TrayMenuItemControl.
		/// All and AnyFileModify are group values that MenuItemControl expands.
		/// </summary>
		public enum TrayMenuItems
		{ 
			All = 0, AnyFileModify, 
			Clear, ClearAll, RotateAllLeft, RotateAllRight, CopyAll, DeleteAll, RenameAll, ResizeAll,
			SetImageDateAndTime, ShiftImageDateAndTime, Keywords, RevertToOriginal, SendTo, Favorites,
		}

		/// <summary>
		/// Set on the first popup, so the SendTo availability check runs once per tray.
		/// </summary>
		private bool _TestedForSendTo = false;

		/// <summary>
		/// SelectNextAfterRemove makes removing the selected item move the selection to a
		/// neighbour; None just clears it.
		/// </summary>
		public enum SelectionPolicy { None, SelectNextAfterRemove };
		private SelectionPolicy _SelectionPolicy = SelectionPolicy.None;

		private System.ComponentModel.Container components = null;

		private Image _VideoImage;
		private Image _HeldImage;
		private Image _TrayOpen;
		private Image _TrayClose;

		/// <summary>
		/// True while the item row is shown; decides which image GetBitmaps puts on
		/// _ViewHideButton.
		/// </summary>
		private bool _TrayStateOpen;
		/// <summary>
		/// When false, held icons stay hidden and the Hold button is disabled.
		/// </summary>
		private bool _DisplayHeldIcon;

		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _MainPanel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _TrayHeaderPanel;
		private IXVEVO.CUE.Windows.Controls.OneVoice.OVContextMenu _ContextMenu;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _ClearMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _ClearAllMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _RotateAllLeftMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _RotateAllRightMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _CopyAllMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _DeleteAllMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _TrayItemPanel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _KeywordsMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _AssignKeywordMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _RemoveKeywordMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _NewKeywordMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _RenameAllMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _Separator1;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _Separator2;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _Separator3;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _SendToMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _SetImageDateAndTimeMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _ShiftImageDateAndTimeMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _Separator4;
		private IXVEVO.CUE.Windows.Controls.OneVoice.DarkGrayToolbarButton _TipButton;
		private IXVEVO.CUE.Windows.Controls.OneVoice.DarkGrayMenuLabel _ActionsMenuLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _MySelectionsLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _TrayTotalSelectedLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _ResizeAllMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _RevertToOriginalMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _AssignMultipleMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _RemoveMultipleMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem _FavoritesMenuItem;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _IconsPanel;
		private IXVEVO.CUE.Windows.Controls.OneVoice.ToolbarButton _ClearAllButton;
		private IXVEVO.CUE.Windows.Controls.OneVoice.ToolbarButton _ClearButton;
		private IXVEVO.CUE.Windows.Controls.OneVoice.ToolbarButton _HoldButton;
		private IXVEVO.CUE.Windows.Controls.OneVoice.DarkGrayToolbarButton _ViewHideButton;

		public ItemTray()
		{
			InitializeComponent();
			// InitializeComponent leaves these button images null, so the skin images are loaded
			// here.
			_HoldButton.Image   = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID("fw\\fw-holdAll.png");
			_ClearButton.Image  = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID("fw\\fw-trayClear.png");
			_ClearAllButton.Image = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID("fw\\fw-trayClearAll.png");

			_FrameworkResources  = FrameworkResourcesFactory.Resources;
			_MySelectionsSingleString     = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.MySelectionsSingleImage);
			// The designer text of the count label is the plural format. It has to be read before
			// the first UpdateSelectedCount call below, which overwrites the label text.
			_MySelectionsMultipleString   = _TrayTotalSelectedLabel.Text;

			_DragDropInitiated = false;

			_TrayDragOverHandler = new DragEventHandler(this.TrayDragOver);
			_TrayDragDropHandler = new DragEventHandler(this.TrayDragDrop);
			_TrayMouseDownHandler = new MouseEventHandler(this.TrayMouseDown);
			_TrayMouseUpHandler = new MouseEventHandler(this.TrayMouseUp);
			_TrayMouseMoveHandler = new MouseEventHandler(this.TrayMouseMove);
			_TrayImageDoubleClickedHandler = new EventHandler(this.TrayImageDoubleClicked);
			_TrayItemPanel.DragOver += _TrayDragOverHandler;
			_TrayItemPanel.DragDrop += _TrayDragDropHandler;
			// The item panel and the header take drops; AdjustPanelCount wires the same two
			// handlers onto each thumbnail control.
			_TrayItemPanel.AllowDrop = true;
			_TrayHeaderPanel.DragOver += _TrayDragOverHandler;
			_TrayHeaderPanel.DragDrop += _TrayDragDropHandler;
			_TrayHeaderPanel.AllowDrop = true;

			_ItemTrayPanelList   = new ArrayList();
			
			// Fits the thumbnail, the header, a horizontal scroll bar, the highlight on both sides
			// and one more border into the open tray height. For instance, with a 20-pixel header
			// and a 17-pixel scroll bar: 97 - 20 - 17 - 4 - 2 = 54, and the slot is 54 + 4 = 58.
			_PictureBoxWidthHeight = _TrayHeightMax - _TrayHeaderPanel.Height -
				SystemInformation.HorizontalScrollBarHeight - 2 * _MaxHighLightSize - _SelectedBorderSize;
			_PanelWidthHeight      = _PictureBoxWidthHeight + 2 * _MaxHighLightSize;
			// Needs the handler fields and both sizes set above, because it wires and sizes the
			// panels it creates.
			AdjustPanelCount();
			
			_ScrollPanel   = new Panel();
			_ItemTrayFileList = new ArrayList();

			_GenerateThumbnailTimer = new Timer();
			_GenerateThumbnailTimer.Tick += new EventHandler(this.GenerateThumbnailTimerCallback);
			// The same tick does deferred thumbnail generation and drag autoscroll (see
			// GenerateThumbnailTimerCallback). It runs from construction until Dispose.
			_GenerateThumbnailTimer.Interval = 500;
			_GenerateThumbnailTimer.Start();

			_TraySortPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			_TraySortPanel.Width   = 3;
			_TraySortPanel.Height  = _PanelWidthHeight;
			_TraySortPanel.Top     = 0;
			_TraySortPanel.Visible = false;
			// -1 means no insert point. TrayDragOver, TrayDragDrop and the timer cast this Tag to
			// int, so it must keep holding an int.
			_TraySortPanel.Tag     = -1;
			_TrayItemPanel.Controls.Add(_TraySortPanel);

			_TrayItemPanel.Paint  += new PaintEventHandler(this.TrayItemPanel_Paint);
			_TrayItemPanel.Resize += new EventHandler(this.TrayItemPanel_Resize);
			_TrayItemPanel.MouseMove += _TrayMouseMoveHandler;
			_FirstFileShowing = 0;

			_ToolTip = new ToolTip();
			_ToolTip.SetToolTip(_TipButton,       _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.ViewQuickTip));
			_ToolTip.SetToolTip(_ViewHideButton,  _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.HideSelectionTray));
			_ToolTip.SetToolTip(_HoldButton,  _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.TrayHoldButtonToolTipText));
			_ToolTip.SetToolTip(_ClearButton,  _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.TrayClearButtonToolTipText));
			_ToolTip.SetToolTip(_ClearAllButton,  _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.TrayClearAllButtonToolTipText));

			// The array length follows the enum, so a new TrayMenuItems value gets a slot
			// automatically. All flags start enabled.
			_TrayMenuItemControl = new bool[Enum.GetValues(typeof(ItemTray.TrayMenuItems)).Length];
			MenuItemControl(ItemTray.TrayMenuItems.All, true);
			// Sets the label to the zero-count text before any item is added.
			UpdateSelectedCount(0);

			_TipButton.Click += new EventHandler(this._TipButton_Click);

			_ToolTip.SetToolTip(_MySelectionsLabel,  _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.MySelectionsLabelTooltip));
			_ToolTip.SetToolTip(_ActionsMenuLabel,  _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.MySelectionsActionsButtonTooltip));

			EnableDisableButtons();

			// A static event holds a reference to this tray until Dispose unsubscribes. The new
			// delegate there compares equal because it has the same target and method.
			DigitalNegative.Recovering += new DigitalNegative.RecoveringHandler( DigitalNegative_Recovering );

			// Registers the favorites keyword name and creates it in the keyword store if it is
			// missing. Failures are swallowed so the tray still builds.
			try
			{
				// Create the keyword.
				string kwt = _FrameworkResources.StringResourceManager.GetString( FrameworkResources.Resources.KeywordFavorites );
				Keywords.KeywordFavorites = kwt;
				bool bExists = Keywords.KeywordExists(kwt);
				if ( ! bExists )
				{
					Keywords.CreateKeywordFavorites( kwt );
				}
			}
			catch
			{
			}


		}	// public ItemTray()

		/// <summary>
		/// Sets the enable flag of one context-menu action, or of a group. All sets every flag.
		/// AnyFileModify sets the file-changing actions (rotate, delete, rename, resize, both date
		/// actions, favorites, keywords) and leaves Clear, ClearAll, CopyAll, SendTo and
		/// RevertToOriginal alone. Any other value sets its own flag after a range check.
		/// </summary>
		public void MenuItemControl(TrayMenuItems menuItem, bool enable)
		{
			switch (menuItem)
			{ 
				case ItemTray.TrayMenuItems.All:
					for (int x = 0; x < _TrayMenuItemControl.Length; x++)
					{
						_TrayMenuItemControl[x] = enable;
					}
					break;

				case ItemTray.TrayMenuItems.AnyFileModify:
					_TrayMenuItemControl[(int)ItemTray.TrayMenuItems.RotateAllLeft] = enable;
					_TrayMenuItemControl[(int)ItemTray.TrayMenuItems.RotateAllRight] = enable;
					_TrayMenuItemControl[(int)ItemTray.TrayMenuItems.DeleteAll] = enable;
					_TrayMenuItemControl[(int)ItemTray.TrayMenuItems.RenameAll] = enable;
					_TrayMenuItemControl[(int)ItemTray.TrayMenuItems.ResizeAll] = enable;
					_TrayMenuItemControl[(int)ItemTray.TrayMenuItems.SetImageDateAndTime] = enable;
					_TrayMenuItemControl[(int)ItemTray.TrayMenuItems.ShiftImageDateAndTime] = enable;
					_TrayMenuItemControl[(int)ItemTray.TrayMenuItems.Favorites] = enable;
					_TrayMenuItemControl[(int)ItemTray.TrayMenuItems.Keywords] = enable;
					break;

				default:
					int subMenu = (int)menuItem;
					if ((subMenu >= 0) && (subMenu < _TrayMenuItemControl.Length))
					{
						_TrayMenuItemControl[subMenu] = enable;
					}
					break;
			}

		}	// public void MenuItemControl(TrayMenuItems menuItem, bool enable)


		/// <summary>
		/// Rebuilds a path for use as a tooltip by splitting on '&amp;' (at most 10 pieces). A
		/// non-empty piece after the first gets "&amp;&amp;&amp;" in front of it, an empty piece
		/// becomes "&amp;&amp;", and an empty first piece becomes "&amp;". For example "a&amp;b"
		/// becomes "a&amp;&amp;&amp;b" and "&amp;x" becomes "&amp;&amp;&amp;&amp;x". A string with
		/// no '&amp;' is returned unchanged, and a string with more than nine keeps its later
		/// ampersands inside the tenth piece.
		/// </summary>
		private string String2Tooltip(string str)
		{
			string strRetVal = str;

			string[] arrayStr = str.Split(new char[] { '&' }, 10);
			if (arrayStr.Length > 1)
			{
				StringBuilder sb = new StringBuilder();
				if (arrayStr[0] == string.Empty)
				{
					sb.Append("&");
				}
				else
				{
					sb.Append(arrayStr[0]);
				}
				for (int x = 1; x < arrayStr.Length; x++)
				{
					string s = arrayStr[x];
					if (s == string.Empty)
					{
						sb.Append("&&");
					}
					else
					{
						sb.Append("&&&");
						sb.Append(s);
					}
				}
				strRetVal = sb.ToString();
			}

			return strRetVal;
		}	// private string String2Tooltip(string str)


		/// <summary>
		/// Static teardown for the image manager: stops the vacuum's refresh thread first, then
		/// releases the manager.
		/// </summary>
		public static void ImageManagerCleanUp()
		{
			ImageManager.ImageVacuum.CleanUpRefreshVacuumThread();
			ImageManager.ImageManager.TermRelease();
		}	// public static void ImageManagerCleanUp()


		/// <summary>
		/// Moves _MainPanel, and with it every tray control, into the host's panel. Skin colors and
		/// bitmaps are loaded only here, and GetColors also recolors the shadow of panels created
		/// earlier by the constructor.
		/// </summary>
		public void Activate(Panel trayParent)
		{
			trayParent.Controls.Add(_MainPanel);
			GetColors();
			GetBitmaps();
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The thumbnail timer was created outside the components container, so it is
				// disposed here.
				if (_GenerateThumbnailTimer != null)
				{
					_GenerateThumbnailTimer.Dispose();
				}
				// Without this, the static Recovering event would keep calling into a disposed
				// tray.
				DigitalNegative.Recovering -= new DigitalNegative.RecoveringHandler( DigitalNegative_Recovering );
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ItemTray));
			this._MainPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._IconsPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._ClearAllButton = new IXVEVO.CUE.Windows.Controls.OneVoice.ToolbarButton();
			this._ClearButton = new IXVEVO.CUE.Windows.Controls.OneVoice.ToolbarButton();
			this._HoldButton = new IXVEVO.CUE.Windows.Controls.OneVoice.ToolbarButton();
			this._TrayItemPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._ContextMenu = new IXVEVO.CUE.Windows.Controls.OneVoice.OVContextMenu();
			this._ClearMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._ClearAllMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._Separator1 = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._RotateAllLeftMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._RotateAllRightMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._Separator2 = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._CopyAllMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._DeleteAllMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._RenameAllMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._ResizeAllMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._Separator3 = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._SetImageDateAndTimeMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._ShiftImageDateAndTimeMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._Separator4 = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._RevertToOriginalMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._FavoritesMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._KeywordsMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._AssignKeywordMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._NewKeywordMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._AssignMultipleMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._RemoveKeywordMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._RemoveMultipleMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._SendToMenuItem = new IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem();
			this._TrayHeaderPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._TrayTotalSelectedLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._ActionsMenuLabel = new IXVEVO.CUE.Windows.Controls.OneVoice.DarkGrayMenuLabel();
			this._TipButton = new IXVEVO.CUE.Windows.Controls.OneVoice.DarkGrayToolbarButton();
			this._ViewHideButton = new IXVEVO.CUE.Windows.Controls.OneVoice.DarkGrayToolbarButton();
			this._MySelectionsLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._MainPanel.SuspendLayout();
			this._IconsPanel.SuspendLayout();
			this._TrayHeaderPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _MainPanel
			// 
			this._MainPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._MainPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._MainPanel.Controls.Add(this._IconsPanel);
			this._MainPanel.Controls.Add(this._TrayItemPanel);
			this._MainPanel.Controls.Add(this._TrayHeaderPanel);
			this._MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._MainPanel.Font = ((System.Drawing.Font)(resources.GetObject("_MainPanel.Font")));
			this._MainPanel.Location = ((System.Drawing.Point)(resources.GetObject("_MainPanel.Location")));
			this._MainPanel.Name = "_MainPanel";
			this._MainPanel.Size = ((System.Drawing.Size)(resources.GetObject("_MainPanel.Size")));
			this._MainPanel.TabIndex = 2;
			// 
			// _IconsPanel
			// 
			this._IconsPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._IconsPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._IconsPanel.BackColor = System.Drawing.Color.Silver;
			this._IconsPanel.Controls.Add(this._ClearAllButton);
			this._IconsPanel.Controls.Add(this._ClearButton);
			this._IconsPanel.Controls.Add(this._HoldButton);
			this._IconsPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this._IconsPanel.Font = ((System.Drawing.Font)(resources.GetObject("_IconsPanel.Font")));
			this._IconsPanel.Location = ((System.Drawing.Point)(resources.GetObject("_IconsPanel.Location")));
			this._IconsPanel.Name = "_IconsPanel";
			this._IconsPanel.Size = ((System.Drawing.Size)(resources.GetObject("_IconsPanel.Size")));
			this._IconsPanel.TabIndex = 7;
			// 
			// _ClearAllButton
			// 
			this._ClearAllButton.Font = ((System.Drawing.Font)(resources.GetObject("_ClearAllButton.Font")));
			this._ClearAllButton.Image = null;
			this._ClearAllButton.Location = ((System.Drawing.Point)(resources.GetObject("_ClearAllButton.Location")));
			this._ClearAllButton.Name = "_ClearAllButton";
			this._ClearAllButton.Size = ((System.Drawing.Size)(resources.GetObject("_ClearAllButton.Size")));
			this._ClearAllButton.TabIndex = 9;
			this._ClearAllButton.Text = resources.GetString("_ClearAllButton.Text");
			this._ClearAllButton.Click += new System.EventHandler(this._ClearAllButton_Click);
			// 
			// _ClearButton
			// 
			this._ClearButton.Font = ((System.Drawing.Font)(resources.GetObject("_ClearButton.Font")));
			this._ClearButton.Image = null;
			this._ClearButton.Location = ((System.Drawing.Point)(resources.GetObject("_ClearButton.Location")));
			this._ClearButton.Name = "_ClearButton";
			this._ClearButton.Size = ((System.Drawing.Size)(resources.GetObject("_ClearButton.Size")));
			this._ClearButton.TabIndex = 8;
			this._ClearButton.Text = resources.GetString("_ClearButton.Text");
			this._ClearButton.Click += new System.EventHandler(this._ClearButton_Click);
			// 
			// _HoldButton
			// 
			this._HoldButton.Font = ((System.Drawing.Font)(resources.GetObject("_HoldButton.Font")));
			this._HoldButton.Image = null;
			this._HoldButton.Location = ((System.Drawing.Point)(resources.GetObject("_HoldButton.Location")));
			this._HoldButton.Name = "_HoldButton";
			this._HoldButton.Size = ((System.Drawing.Size)(resources.GetObject("_HoldButton.Size")));
			this._HoldButton.TabIndex = 7;
			this._HoldButton.Text = resources.GetString("_HoldButton.Text");
			this._HoldButton.Click += new System.EventHandler(this._HoldButton_Click);
			// 
			// _TrayItemPanel
			// 
			this._TrayItemPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._TrayItemPanel.AutoScroll = true;
			this._TrayItemPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._TrayItemPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._TrayItemPanel.BackColor = System.Drawing.Color.Silver;
			this._TrayItemPanel.ContextMenu = this._ContextMenu;
			this._TrayItemPanel.Font = ((System.Drawing.Font)(resources.GetObject("_TrayItemPanel.Font")));
			this._TrayItemPanel.Location = ((System.Drawing.Point)(resources.GetObject("_TrayItemPanel.Location")));
			this._TrayItemPanel.Name = "_TrayItemPanel";
			this._TrayItemPanel.Size = ((System.Drawing.Size)(resources.GetObject("_TrayItemPanel.Size")));
			this._TrayItemPanel.TabIndex = 3;
			// 
			// _ContextMenu
			// 
			this._ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this._ClearMenuItem,
																						 this._ClearAllMenuItem,
																						 this._Separator1,
																						 this._RotateAllLeftMenuItem,
																						 this._RotateAllRightMenuItem,
																						 this._Separator2,
																						 this._CopyAllMenuItem,
																						 this._DeleteAllMenuItem,
																						 this._RenameAllMenuItem,
																						 this._ResizeAllMenuItem,
																						 this._Separator3,
																						 this._SetImageDateAndTimeMenuItem,
																						 this._ShiftImageDateAndTimeMenuItem,
																						 this._Separator4,
																						 this._RevertToOriginalMenuItem,
																						 this._FavoritesMenuItem,
																						 this._KeywordsMenuItem,
																						 this._SendToMenuItem});
			this._ContextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_ContextMenu.RightToLeft")));
			this._ContextMenu.Popup += new System.EventHandler(this._ContextMenu_Popup);
			// 
			// _ClearMenuItem
			// 
			this._ClearMenuItem.Index = 0;
			this._ClearMenuItem.Text = resources.GetString("_ClearMenuItem.Text");
			this._ClearMenuItem.Click += new System.EventHandler(this.ClearSingleItem_Click);
			// 
			// _ClearAllMenuItem
			// 
			this._ClearAllMenuItem.Index = 1;
			this._ClearAllMenuItem.Text = resources.GetString("_ClearAllMenuItem.Text");
			this._ClearAllMenuItem.Click += new System.EventHandler(this.ClearTray_Click);
			// 
			// _Separator1
			// 
			this._Separator1.Index = 2;
			this._Separator1.Text = resources.GetString("_Separator1.Text");
			// 
			// _RotateAllLeftMenuItem
			// 
			this._RotateAllLeftMenuItem.Index = 3;
			this._RotateAllLeftMenuItem.Text = resources.GetString("_RotateAllLeftMenuItem.Text");
			this._RotateAllLeftMenuItem.Click += new System.EventHandler(this.RotateAllLeft_Click);
			// 
			// _RotateAllRightMenuItem
			// 
			this._RotateAllRightMenuItem.Index = 4;
			this._RotateAllRightMenuItem.Text = resources.GetString("_RotateAllRightMenuItem.Text");
			this._RotateAllRightMenuItem.Click += new System.EventHandler(this.RotateAllRight_Click);
			// 
			// _Separator2
			// 
			this._Separator2.Index = 5;
			this._Separator2.Text = resources.GetString("_Separator2.Text");
			// 
			// _CopyAllMenuItem
			// 
			this._CopyAllMenuItem.Index = 6;
			this._CopyAllMenuItem.Text = resources.GetString("_CopyAllMenuItem.Text");
			this._CopyAllMenuItem.Click += new System.EventHandler(this._CopyAllMenuItem_Click);
			// 
			// _DeleteAllMenuItem
			// 
			this._DeleteAllMenuItem.Index = 7;
			this._DeleteAllMenuItem.Text = resources.GetString("_DeleteAllMenuItem.Text");
			this._DeleteAllMenuItem.Click += new System.EventHandler(this._DeleteAllMenuItem_Click);
			// 
			// _RenameAllMenuItem
			// 
			this._RenameAllMenuItem.Index = 8;
			this._RenameAllMenuItem.Text = resources.GetString("_RenameAllMenuItem.Text");
			this._RenameAllMenuItem.Click += new System.EventHandler(this._RenameAllMenuItem_Click);
			// 
			// _ResizeAllMenuItem
			// 
			this._ResizeAllMenuItem.Index = 9;
			this._ResizeAllMenuItem.Text = resources.GetString("_ResizeAllMenuItem.Text");
			this._ResizeAllMenuItem.Click += new System.EventHandler(this._ResizeAllMenuItem_Click);
			// 
			// _Separator3
			// 
			this._Separator3.Index = 10;
			this._Separator3.Text = resources.GetString("_Separator3.Text");
			// 
			// _SetImageDateAndTimeMenuItem
			// 
			this._SetImageDateAndTimeMenuItem.Index = 11;
			this._SetImageDateAndTimeMenuItem.Text = resources.GetString("_SetImageDateAndTimeMenuItem.Text");
			this._SetImageDateAndTimeMenuItem.Click += new System.EventHandler(this._SetImageDateAndTimeMenuItem_Click);
			// 
			// _ShiftImageDateAndTimeMenuItem
			// 
			this._ShiftImageDateAndTimeMenuItem.Index = 12;
			this._ShiftImageDateAndTimeMenuItem.Text = resources.GetString("_ShiftImageDateAndTimeMenuItem.Text");
			this._ShiftImageDateAndTimeMenuItem.Click += new System.EventHandler(this._ShiftImageDateAndTimeMenuItem_Click);
			// 
			// _Separator4
			// 
			this._Separator4.Index = 13;
			this._Separator4.Text = resources.GetString("_Separator4.Text");
			// 
			// _RevertToOriginalMenuItem
			// 
			this._RevertToOriginalMenuItem.Index = 14;
			this._RevertToOriginalMenuItem.Text = resources.GetString("_RevertToOriginalMenuItem.Text");
			// 
			// _FavoritesMenuItem
			// 
			this._FavoritesMenuItem.Checked = true;
			this._FavoritesMenuItem.Index = 15;
			this._FavoritesMenuItem.Text = resources.GetString("_FavoritesMenuItem.Text");
			this._FavoritesMenuItem.Click += new System.EventHandler(this._FavoritesMenu_Click);
			// 
			// _KeywordsMenuItem
			// 
			this._KeywordsMenuItem.Index = 16;
			this._KeywordsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this._AssignKeywordMenuItem,
																							  this._AssignMultipleMenuItem,
																							  this._RemoveKeywordMenuItem,
																							  this._RemoveMultipleMenuItem});
			this._KeywordsMenuItem.Text = resources.GetString("_KeywordsMenuItem.Text");
			// 
			// _AssignKeywordMenuItem
			// 
			this._AssignKeywordMenuItem.Index = 0;
			this._AssignKeywordMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this._NewKeywordMenuItem});
			this._AssignKeywordMenuItem.Text = resources.GetString("_AssignKeywordMenuItem.Text");
			// 
			// _NewKeywordMenuItem
			// 
			this._NewKeywordMenuItem.Index = 0;
			this._NewKeywordMenuItem.Text = resources.GetString("_NewKeywordMenuItem.Text");
			this._NewKeywordMenuItem.Click += new System.EventHandler(this._NewKeywordMenuItem_Click);
			// 
			// _AssignMultipleMenuItem
			// 
			this._AssignMultipleMenuItem.Index = 1;
			this._AssignMultipleMenuItem.Text = resources.GetString("_AssignMultipleMenuItem.Text");
			this._AssignMultipleMenuItem.Click += new System.EventHandler(this._AssignMultipleMenuItem_Click);
			// 
			// _RemoveKeywordMenuItem
			// 
			this._RemoveKeywordMenuItem.Index = 2;
			this._RemoveKeywordMenuItem.Text = resources.GetString("_RemoveKeywordMenuItem.Text");
			// 
			// _RemoveMultipleMenuItem
			// 
			this._RemoveMultipleMenuItem.Index = 3;
			this._RemoveMultipleMenuItem.Text = resources.GetString("_RemoveMultipleMenuItem.Text");
			this._RemoveMultipleMenuItem.Click += new System.EventHandler(this._RemoveMultipleMenuItem_Click);
			// 
			// _SendToMenuItem
			// 
			this._SendToMenuItem.Index = 17;
			this._SendToMenuItem.Text = resources.GetString("_SendToMenuItem.Text");
			this._SendToMenuItem.Click += new System.EventHandler(this._SendToMenuItem_Click);
			// 
			// _TrayHeaderPanel
			// 
			this._TrayHeaderPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._TrayHeaderPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._TrayHeaderPanel.BackColor = System.Drawing.Color.Transparent;
			this._TrayHeaderPanel.ContextMenu = this._ContextMenu;
			this._TrayHeaderPanel.Controls.Add(this._TrayTotalSelectedLabel);
			this._TrayHeaderPanel.Controls.Add(this._ActionsMenuLabel);
			this._TrayHeaderPanel.Controls.Add(this._TipButton);
			this._TrayHeaderPanel.Controls.Add(this._ViewHideButton);
			this._TrayHeaderPanel.Controls.Add(this._MySelectionsLabel);
			this._TrayHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._TrayHeaderPanel.Font = ((System.Drawing.Font)(resources.GetObject("_TrayHeaderPanel.Font")));
			this._TrayHeaderPanel.Location = ((System.Drawing.Point)(resources.GetObject("_TrayHeaderPanel.Location")));
			this._TrayHeaderPanel.Name = "_TrayHeaderPanel";
			this._TrayHeaderPanel.Size = ((System.Drawing.Size)(resources.GetObject("_TrayHeaderPanel.Size")));
			this._TrayHeaderPanel.TabIndex = 2;
			// 
			// _TrayTotalSelectedLabel
			// 
			this._TrayTotalSelectedLabel.Font = ((System.Drawing.Font)(resources.GetObject("_TrayTotalSelectedLabel.Font")));
			this._TrayTotalSelectedLabel.Image = null;
			this._TrayTotalSelectedLabel.Location = ((System.Drawing.Point)(resources.GetObject("_TrayTotalSelectedLabel.Location")));
			this._TrayTotalSelectedLabel.Name = "_TrayTotalSelectedLabel";
			this._TrayTotalSelectedLabel.Size = ((System.Drawing.Size)(resources.GetObject("_TrayTotalSelectedLabel.Size")));
			this._TrayTotalSelectedLabel.TabIndex = 7;
			this._TrayTotalSelectedLabel.Text = resources.GetString("_TrayTotalSelectedLabel.Text");
			this._TrayTotalSelectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _ActionsMenuLabel
			// 
			this._ActionsMenuLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._ActionsMenuLabel.ContextMenu = this._ContextMenu;
			this._ActionsMenuLabel.Font = ((System.Drawing.Font)(resources.GetObject("_ActionsMenuLabel.Font")));
			this._ActionsMenuLabel.Image = null;
			this._ActionsMenuLabel.Location = ((System.Drawing.Point)(resources.GetObject("_ActionsMenuLabel.Location")));
			this._ActionsMenuLabel.Name = "_ActionsMenuLabel";
			this._ActionsMenuLabel.Size = ((System.Drawing.Size)(resources.GetObject("_ActionsMenuLabel.Size")));
			this._ActionsMenuLabel.TabIndex = 4;
			this._ActionsMenuLabel.Text = resources.GetString("_ActionsMenuLabel.Text");
			// 
			// _TipButton
			// 
			this._TipButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._TipButton.Font = ((System.Drawing.Font)(resources.GetObject("_TipButton.Font")));
			this._TipButton.Image = null;
			this._TipButton.Location = ((System.Drawing.Point)(resources.GetObject("_TipButton.Location")));
			this._TipButton.Name = "_TipButton";
			this._TipButton.Size = ((System.Drawing.Size)(resources.GetObject("_TipButton.Size")));
			this._TipButton.TabIndex = 5;
			this._TipButton.Text = resources.GetString("_TipButton.Text");
			// 
			// _ViewHideButton
			// 
			this._ViewHideButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._ViewHideButton.Font = ((System.Drawing.Font)(resources.GetObject("_ViewHideButton.Font")));
			this._ViewHideButton.Image = null;
			this._ViewHideButton.Location = ((System.Drawing.Point)(resources.GetObject("_ViewHideButton.Location")));
			this._ViewHideButton.Name = "_ViewHideButton";
			this._ViewHideButton.Size = ((System.Drawing.Size)(resources.GetObject("_ViewHideButton.Size")));
			this._ViewHideButton.TabIndex = 6;
			this._ViewHideButton.Text = resources.GetString("_ViewHideButton.Text");
			this._ViewHideButton.Click += new System.EventHandler(this._ViewHideButton_Click);
			// 
			// _MySelectionsLabel
			// 
			this._MySelectionsLabel.Font = ((System.Drawing.Font)(resources.GetObject("_MySelectionsLabel.Font")));
			this._MySelectionsLabel.Image = null;
			this._MySelectionsLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._MySelectionsLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._MySelectionsLabel.Location = ((System.Drawing.Point)(resources.GetObject("_MySelectionsLabel.Location")));
			this._MySelectionsLabel.Name = "_MySelectionsLabel";
			this._MySelectionsLabel.Size = ((System.Drawing.Size)(resources.GetObject("_MySelectionsLabel.Size")));
			this._MySelectionsLabel.TabIndex = 0;
			this._MySelectionsLabel.Text = resources.GetString("_MySelectionsLabel.Text");
			this._MySelectionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// $this
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this._MainPanel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "ItemTray";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this._MainPanel.ResumeLayout(false);
			this._IconsPanel.ResumeLayout(false);
			this._TrayHeaderPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Finds the earliest and latest capture dates among the tray's files, to seed the date
		/// dialogs. Each file's catalog EXIF date is used. A date equal to minValue counts as no
		/// date, and then the code tries a fresh foreground thumbnail pass to re-read EXIF, then
		/// the file's last write time. If no file yields a date, both outputs stay at the current
		/// time. For example, dates on days 3, 1 and 9 give start = day 1 and end = day 9.
		/// </summary>
		private void FindFirstAndLastDates(out DateTime start, out DateTime end)
		{
			DateTime dateTime;
			DateTime minValue = new DateTime(1899, 12, 30);
			DateTime now = DateTime.Now;

			dateTime = now;
			bool first = false;
			start = end = now;
			for (int x = 0; x < _ItemTrayFileList.Count; ++x)
			{
				try
				{
					dateTime = (DateTime) ImageManager.ImageManager.GetImageData
						(ImageManager.ImageManager.ImageTagRead.EXIFDateTimeOriginal,
						((ItemTrayFile)_ItemTrayFileList[x]).Asset.CatalogID);
					// The fallback steps below run only when the catalog date equals the minValue
					// placeholder.
					if (DateTime.Compare(dateTime, minValue) == 0)
					{
						// The foreground re-read is skipped while background generation is active.
						// The old thumbnail is deleted first so the generator reads the file again
						// and sets EXIFDateTimeOriginal.
						if (!GenerateThumbnail.Active)
						{
							GenerateThumbnail.DeleteThumbnail(((ItemTrayFile)_ItemTrayFileList[x]).Asset.PathName);
							LEAD.Drawing.Image image = GenerateThumbnail.GenerateThumbnailInForeground
									   (((ItemTrayFile)_ItemTrayFileList[x]).Asset.PathName, 160, 160);
							if (image != null)
							{
								image.Dispose();
								if (GenerateThumbnail.EXIFDateTimeOriginal != null)
								{
									try
									{
										dateTime = ImageManager.Util.CommentDate
											(GenerateThumbnail.EXIFDateTimeOriginal);
									}
									catch
									{
									}
								}
							}
						}
						// Still the placeholder after the re-read, so the file system's last write
						// time is used.
						if (DateTime.Compare(dateTime, minValue) == 0)
						{
							try
							{
								dateTime = File.GetLastWriteTime(((ItemTrayFile)_ItemTrayFileList[x]).Asset.PathName);
							}
							catch
							{
							}
						}
					}
				}
				catch
				{
					// A file whose catalog date cannot be read at all is left out of the range.
					continue;
				}
				// The first usable date seeds both ends, so the initial "now" values never widen
				// the range once a real date exists.
				if (!first)
				{
					start = end = dateTime;
					first = true;
				}
				else
				{
					if (DateTime.Compare(start, dateTime) > 0)
					{
						start = dateTime;
					}
					if (DateTime.Compare(end, dateTime) < 0)
					{
						end = dateTime;
					}
				}
			}
		}



		/// <summary>
		/// Sets the EXIF original date of every tray file to the date picked in SetImageDate, whose
		/// initial value is the earliest date found. Files on CD-ROM drives are skipped and
		/// reported once after the loop. Per-file write failures are ignored, and ItemsChangedDates
		/// fires only if at least one write succeeded.
		/// </summary>
		private void _SetImageDateAndTimeMenuItem_Click(object sender, EventArgs e)
		{
			bool updated = false;

			if (_ItemTrayFileList == null ||
                _ItemTrayFileList.Count == 0)
			{
				return;
			}

			DateTime Start, End;
			FindFirstAndLastDates(out Start, out End);

			SetImageDate dlg = new SetImageDate(Start);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				Application.DoEvents();
				Cursor.Current = Cursors.WaitCursor;

				bool remote = false;
				// Paired with UpdateDisplay after the loop; the display calls bracket the whole
				// batch of writes.
				ImageManager.ImageManager.MergeDisplayUpdates();
				for (int x = 0; x < _ItemTrayFileList.Count; x++)
				{
					ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[x];

					String root = System.IO.Path.GetPathRoot(itf.Asset.PathName);
					int drivetype = NativeKernel32.GetDriveType( root );
					// Only a CD-ROM root is skipped. Removable and remote drives fall through to
					// the write.
					switch ( drivetype )
					{
					    case ((int) DriveTypes.DRIVE_CDROM):
						    remote = true;
						    continue;
						
					    case ((int) DriveTypes.DRIVE_REMOVABLE):
					    case ((int) DriveTypes.DRIVE_REMOTE):
					    default:
						    break;
					}                    

					try
					{
						// PreserveTime keeps each file's own time of day and takes only the year,
						// month and day from the dialog; for example, an image taken at 14:05:30
						// keeps 14:05:30 on the new day. If the existing date cannot be read, the
						// exception skips that file.
						if (dlg.PreserveTime)
						{
							DateTime dateIn = (DateTime) ImageManager.ImageManager.GetImageData
								(ImageManager.ImageManager.ImageTagRead.EXIFDateTimeOriginal, 
								itf.Asset.CatalogID);
							DateTime dateOut = new DateTime(dlg.NewDate.Year, dlg.NewDate.Month, dlg.NewDate.Day, dateIn.Hour, dateIn.Minute, dateIn.Second);
							DigitalNegative.Explain( itf.Asset.PathName );
							ImageManager.ImageManager.SetImageData
								(ImageManager.ImageManager.ImageTagModify.EXIFDateTimeOriginal, 
								itf.Asset.CatalogID, dateOut);
						}
						else
						{
							DigitalNegative.Explain( itf.Asset.PathName );
							ImageManager.ImageManager.SetImageData
								(ImageManager.ImageManager.ImageTagModify.EXIFDateTimeOriginal, 
								itf.Asset.CatalogID, dlg.NewDate);
						}
						// Reached only if the write did not throw, so a failed file does not count
						// toward the event below.
						updated = true;

					}
					catch
					{
					}
				}
				if (updated)
				{
					if (ItemsChangedDates != null)
					{
						ItemsChangedDates(this, new EventArgs());
					}
				}
				ImageManager.ImageManager.UpdateDisplay();


				if ( remote )
				{
					String title = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.ErrorTitle);
					String message = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.NonLocalMediaError);
					// The error dialog is shown only when the resource string is non-empty.
					if ( message != string.Empty )
					{
						MessageDialog.Show
							(message,
							 title,
							 MessageBoxButtons.OK, 
							 MessageBoxIcon.Stop);
					}
				}
				
				Cursor.Current = Cursors.Default;
			}
		}	// _SetImageDateAndTimeMenuItem_Click


		/// <summary>
		/// Moves every tray file's EXIF original date by the span from the ShiftImageDate dialog,
		/// which is seeded with the earliest and latest dates. CD-ROM files are skipped and
		/// reported, and files whose date cannot be read are skipped silently.
		/// </summary>
		private void _ShiftImageDateAndTimeMenuItem_Click(object sender, EventArgs e)
		{
			if (_ItemTrayFileList == null ||
                _ItemTrayFileList.Count == 0)
			{
				return;
			}

			bool updated = false;

			DateTime Start, End;
			FindFirstAndLastDates(out Start, out End);

			ShiftImageDate dlg = new ShiftImageDate(Start, End);

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				Application.DoEvents();
				Cursor.Current = Cursors.WaitCursor;

				DateTime dateIn;
				TimeSpan ts = dlg.ShiftTimeSpan;

				bool remote = false;

				ImageManager.ImageManager.MergeDisplayUpdates();
				for (int x = 0; x < _ItemTrayFileList.Count; x++)
				{
					ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[x];

					String root = System.IO.Path.GetPathRoot(itf.Asset.PathName);
					int drivetype = NativeKernel32.GetDriveType( root );
					switch ( drivetype )
					{
						case ((int) DriveTypes.DRIVE_CDROM):
							remote = true;
							continue;
						
						case ((int) DriveTypes.DRIVE_REMOVABLE):
						case ((int) DriveTypes.DRIVE_REMOTE):
						default:
							break;
					}
					
					try
					{
						dateIn = (DateTime) ImageManager.ImageManager.GetImageData
							(ImageManager.ImageManager.ImageTagRead.EXIFDateTimeOriginal, itf.Asset.CatalogID);
					}
					catch
					{
						continue;
					}
					// The span is subtracted, so a positive ShiftTimeSpan moves dates earlier:
					// 10:00 with a two-hour span becomes 08:00.
					dateIn = dateIn.Subtract(ts);
					try
					{
						DigitalNegative.Explain( itf.Asset.PathName );
						ImageManager.ImageManager.SetImageData
							(ImageManager.ImageManager.ImageTagModify.EXIFDateTimeOriginal, itf.Asset.CatalogID, dateIn);
						updated = true;
					}
					catch
					{
					}
				}
				if (updated)
				{
					if (ItemsChangedDates != null)
					{
						ItemsChangedDates(this, new EventArgs());
					}
				}
				ImageManager.ImageManager.UpdateDisplay();

				if ( remote )
				{
					String title = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.ErrorTitle);
					String message = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.NonLocalMediaError);
					if ( message != string.Empty )
					{
						MessageDialog.Show
							(message,
							 title,
							 MessageBoxButtons.OK, 
							 MessageBoxIcon.Stop);
					}
				}
				
				Cursor.Current = Cursors.Default;
			}


		}	// _ShiftImageDateAndTimeMenuItem_Click


		/// <summary>
		/// Creates a keyword from the trimmed dialog text and assigns it to every tray file. An
		/// invalid keyword, or one that already exists, shows an error instead. Nothing is assigned
		/// in the error case.
		/// </summary>
		private void _NewKeywordMenuItem_Click(object sender, EventArgs e)
		{
			NewKeywordDialog dlg = new NewKeywordDialog();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				Application.DoEvents();

				string errorTitle = "";
				string errorText = string.Empty;

				string keyword = dlg.KeywordTextbox.Trim();
				if (ImageManager.Keywords.TestKeyword(keyword))
				{
					bool bExists = ImageManager.Keywords.KeywordExists(keyword);
					if (!bExists)
					{
						ImageManager.Keywords.CreateNewKeyword(keyword);

						AssignKeywords( keyword );
					}
					else
					{
						errorTitle = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.ErrorTitle);
						String format = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.KeywordExists);
						if ( format != null )
						{
							// If the KeywordExists format is missing, errorText stays empty and no
							// error is shown, although the keyword is still not assigned.
							errorText = String.Format( format, ImageManager.Keywords.Keyword2LabelText( keyword ) );
						}
					}
				}
				else
				{
					errorTitle = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.ErrorTitle);
					errorText  = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.InvalidKeyword);
				}
				if (errorText != string.Empty)
				{
					MessageDialog.Show(errorText, 
						errorTitle,
						MessageBoxButtons.OK, 
						MessageBoxIcon.Stop);
				}
			}
		}	// _NewKeywordMenuItem_Click


		/// <summary>
		/// Sends the paths of all tray files through the SendTo component. AllItems returns null on
		/// an empty tray, so nothing is sent then.
		/// </summary>
		private void SendTo()
		{
			IXVEVO.CUE.SendTo.SendTo s = new IXVEVO.CUE.SendTo.SendTo();
			AssetList aList = AllItems();

			if ( ( aList != null ) && ( s != null ) )
			{
				StringCollection f = new StringCollection();
				for ( int x = 0; x < aList.Count; ++x )
				{
					f.Add( aList[ x ].PathName );
				}
				s.Send( f );
			}
		}	// SendTo()


		private void _SendToMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Exceptions from the SendTo component are discarded, so a failure shows nothing
				// to the user.
				this.SendTo();
			}
			catch
			{
			}
		}


		/// <summary>
		/// Deletes every tray file to the recycle bin after one count confirmation. Files flagged
		/// as photographic originals get a per-file dialog until a "to all" answer. Afterwards the
		/// tray and the catalog drop only the files that no longer exist on disk, so a declined or
		/// failed delete leaves that file in the tray.
		/// </summary>
		private void _DeleteAllMenuItem_Click(object sender, EventArgs e)
		{
			if (_ItemTrayFileList.Count == 0)
			{
				return;
			}
			// Returns while another shell file operation is still active.
			if ( ShellFileOperations.Active == true )
				return;

			AssetList cList = AllItems();

			bool assetDelete = false;
			bool yesToAll = false;
			bool exitOnCancel = false;

			string confirmTitle = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.DeleteWarningTitle);
			string confirmText = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.DeleteWarning);
			string confirmFormattedText = string.Format(confirmText, cList.Count);

			string confirmAssetDeleteTitle = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.DeleteOriginalWarningTitle);
			string confirmAssetDeleteText = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.DeleteOriginalWarning);


			DialogResult dr = MessageDialog.Show(confirmFormattedText,
				confirmTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			if (dr != DialogResult.Yes)
			{
				return;
			}

			int numPhotographicOriginal = 0;
			// The count is shown in the dialog for originals and decides whether any such dialog
			// appears.
			for (int x = 0; x < cList.Count; x++)
			{
				if (ImageManager.ImageManager.IsPhotographicOriginal(cList[x].CatalogID))
				{
					numPhotographicOriginal++;
				}
			}

			AssetList deleteList = new AssetList();

			// cList comes from AllItems in tray order, so x is also the tray index compared with
			// _CurrentSelection below. A Cancel answer ends the loop.
			for (int x = 0; x < cList.Count && !exitOnCancel; x++)
			{
				if (numPhotographicOriginal > 0 && ImageManager.ImageManager.IsPhotographicOriginal(cList[x].CatalogID))
				{
					if (!yesToAll)
					{
						ConfirmOriginalDelete originalDelete = new ConfirmOriginalDelete(numPhotographicOriginal, cList[x].PathName);
						DialogResult result = originalDelete.ShowDialog();
						originalDelete.Dispose();

						// Yes deletes this original at once. No keeps it. Ignore queues it and
						// every later original (yesToAll with assetDelete true). Retry keeps it
						// and every later original. Cancel keeps it and stops the loop.
						switch (result)
						{
							case DialogResult.Yes:
								// Deleting the selected file first asks NewItemSelecting with -1.
								// A cancel keeps the file.
								if (x == _CurrentSelection && !AllowSelectionChange(-1))
								{
									assetDelete = false;
								}
								else
								{
									Application.DoEvents();
									DigitalNegative.Create(cList[x].PathName, DigitalNegative.UserActionTypes.Delete);
									ShellFileOperations.DeleteFileToRecycleBin( cList[x].PathName, false );
									assetDelete = true;
								}
								yesToAll = false;
								break;

							case DialogResult.No:
								assetDelete = false;
								yesToAll = false;                                
								break;

							case DialogResult.Ignore:
								if (x != _CurrentSelection || AllowSelectionChange(-1))
								{
									deleteList.Add(cList[x]);
								}
								assetDelete = true;
								yesToAll = true;
								break;

							case DialogResult.Retry:
								assetDelete = false;
								yesToAll = true;
								break;

							case DialogResult.Cancel:
								assetDelete = false;
								yesToAll = true;
								exitOnCancel = true;
								break;
						}

						// The file was handled by its dialog answer, so the queueing below is
						// skipped for it.
						continue;
					}
					// After a "to all" answer, later originals follow the remembered choice
					// without a dialog.
					if (assetDelete)
					{
						if (x != _CurrentSelection || AllowSelectionChange(-1))
						{
							deleteList.Add(cList[x]);
						}
					}
				}
				else
				{
					// Files that are not originals are always queued, subject only to the
					// selection check.
					if (x != _CurrentSelection || AllowSelectionChange(-1))
					{
						deleteList.Add(cList[x]);
					}
				}
			}

			if (deleteList.Count > 0)
			{
				Application.DoEvents();

				// Each queued path is passed to DigitalNegative before the batch goes to the
				// recycle bin in a single shell call.
				string[] deleteFiles = new String[deleteList.Count];

				// Explain the originals.
				for (int x = 0; x < deleteList.Count; x++)
				{
					deleteFiles[x] = deleteList[x].PathName;
					DigitalNegative.Explain( deleteFiles[x] );
					DigitalNegative.Create( deleteFiles[x], DigitalNegative.UserActionTypes.Delete );
				}
				ShellFileOperations.DeleteFilesToRecycleBin( deleteFiles, false );
			}

			// Reconciles by checking the disk: files that are gone lose their cached thumbnail.
			for (int x = cList.Count - 1; x >= 0; x--)
			{
				if (!File.Exists(cList[x].PathName))
				{
					GenerateThumbnail.DeleteThumbnail(cList[x].PathName);
				}
			}
			// cList is reduced to the files that are actually gone, which are the only ones
			// removed from the tray and the catalog below.
			for (int x = cList.Count - 1; x >= 0; x--)
			{
				if (File.Exists(cList[x].PathName))
				{
					cList.RemoveAt(x);
				}
			}

			if ( cList.Count > 0 )
			{
				// Passes false so no per-file ItemRemoved or ItemsRemoved events are raised;
				// ItemsDeleted is raised instead.
				RemoveItemPrivate(cList, false);

				if (this.ItemsDeleted != null)
				{
					ItemsDeleted(this, new EventArgs());
				}
			}

			// Called even when cList is empty.
			ImageManager.ImageManager.DeleteImages(cList);
		}	// _DeleteAllMenuItem_Click


		/// <summary>
		/// Renames every tray file to BaseName_NNN plus its own extension, in its own folder. NNN
		/// is the 1-based tray position, padded to three digits: with base "Trip" the first file
		/// "x.jpg" becomes "Trip_001.jpg" and the 1000th becomes "Trip_1000.jpg". A failed rename
		/// shows the error and the loop goes on, so numbering can have gaps.
		/// </summary>
		private void _RenameAllMenuItem_Click(object sender, EventArgs e)
		{
			bool renamed = false;

			AssetList cList = AllItems();
			RenameDialog dlg = new RenameDialog(cList);

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string nameBase = dlg.BaseName;
				nameBase = nameBase.Trim();
				// A blank base name after trimming cancels the rename.
				if (nameBase.Length == 0)
				{
					return;
				}

				Application.DoEvents();
				Cursor.Current = Cursors.WaitCursor;

				ImageManager.ImageManager.MergeDisplayUpdates();
				ArrayList dirList = new ArrayList();
				// Deletes the thumbnail cache once per distinct folder (compared
				// case-insensitively) before any file moves.
				for (int x = 0; x < _ItemTrayFileList.Count; x++)
				{
					bool found = false;
					ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[x];
					string dir = Path.GetDirectoryName(itf.Asset.PathName);
					for (int y = 0; y < dirList.Count; y++)
					{
						if (String.Compare((string)dirList[y],
							dir , true, CultureInfo.InvariantCulture) == 0)
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						GenerateThumbnail.DeleteCache(dir);
						dirList.Add(dir);
					}
				}
				for (int x = 0; x < _ItemTrayFileList.Count; x++)
				{
					ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[x];

					try
					{
						string newFileName = String.Format("{0}_{1:D3}{2}", nameBase, x + 1, Path.GetExtension(itf.Asset.PathName));
						string fullPathName = Path.Combine(Path.GetDirectoryName(itf.Asset.PathName),newFileName);

						string oldPathName = itf.Asset.PathName;
						FileInfo fi = new FileInfo(itf.Asset.PathName);
						// MoveTo throws if the target exists; the catch below reports that and
						// continues with the next file.
						fi.MoveTo(fullPathName);
						renamed = true;

						// The asset, the tooltips on its visible panel and the catalog entry are
						// all updated to the new path, and the rename is then announced to
						// listeners.
						itf.Asset.PathName = fi.FullName;
						itf.Tooltip = String2Tooltip(itf.Asset.PathName);
						if (itf.itp != null)
						{
							_ToolTip.SetToolTip(itf.itp.pb, itf.Tooltip);
							_ToolTip.SetToolTip(itf.itp.pl, itf.Tooltip);
						}

						ImageManager.ImageManager.RenameFileInCatalog(itf.Asset.CatalogID, itf.Asset.PathName);

						if (this.ThumbnailUpdated != null)
						{
							TrayEventArgs newEvent = new TrayEventArgs();
							newEvent.Asset = itf.Asset;
							this.ThumbnailUpdated(this, newEvent);
						}
					}

					catch ( Exception ex )
					{
						MessageDialog.Show(ex.Message,
							_FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.ErrorTitle),
							MessageBoxButtons.OK, 
							MessageBoxIcon.Stop);
					}
				}
				Cursor.Current = Cursors.Default;
				ImageManager.ImageManager.UpdateDisplay();

				if (renamed)
				{
					if (this.ItemsRenamed != null)
					{
						ItemsRenamed(this, new EventArgs());
					}
				}
			}
		}	// _RenameAllMenuItem_Click


		/// <summary>
		/// Reads tray colors from the current skin. It also recolors the shadow of every pooled
		/// panel, because panels created before Activate were given the default color.
		/// </summary>
		private void GetColors()
		{
			_TrayHeaderPanel.BackColor  = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("Grey2");
			_TrayHeaderPanel.ForeColor  = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("White");

			_TrayItemPanel.BackColor  = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("Grey9");
			_TrayItemPanel.ForeColor  = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("White");

			_MainPanel.BackColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("Grey1");
			_MainPanel.ForeColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("Black");

			_HoldButton.BackColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("Grey9");
			_ClearButton.BackColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("Grey9");
			_ClearAllButton.BackColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("Grey9");

			_IconsPanel.BackColor = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("Grey9");

			_ColorUnselectedIdle  = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("White");
			_ColorShadow          = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("Grey2");
			_ColorSelectedIdle    = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("White");
			_ColorSelectedBorder  = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetColor("Color9");

			if (_ItemTrayPanelList != null)
			{
				for (int x= 0; x < _ItemTrayPanelList.Count; x++)
				{
					ItemTrayPanel itp = (ItemTrayPanel)_ItemTrayPanelList[x];
					itp.shadowPanel.BackColor = _ColorShadow;
				}
			}
		}	// private void GetColors()


		/// <summary>
		/// Loads skin bitmaps. The held-check image is optional: if loading fails, _HeldImage stays
		/// null and DisplayThumbnails shows no held icons.
		/// </summary>
		private void GetBitmaps()
		{
			_TrayOpen  = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID( "fw\\fw-minus.png");
			_TrayClose = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID( "fw\\fw-plus.png");
			_TipButton.Image = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID( "fw\\fw-tipHelpDarkBg.png");
			_VideoImage = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID("fw\\fw-videoimage.png");
			try
			{
				_HeldImage = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetBitmapByID("fw\\fw-traycheck.png");
			}
			catch
			{
			}
            
			// The view/hide image follows the current open or collapsed state.
			if (_TrayStateOpen)
			{
				_ViewHideButton.Image = _TrayOpen;
			}
			else
			{
				_ViewHideButton.Image = _TrayClose;
			}
		}	// private void GetBitmaps()


		/// <summary>
		/// Removes one file. If there is a single file, that file is removed. From the context
		/// menu, the file on the panel the menu was opened over is removed. Otherwise the selected
		/// file is removed, and with no selection an error is shown. The toolbar Clear button's
		/// sender is not a MenuItem, so it removes the selected file.
		/// </summary>
		private void ClearSingleItem_Click(object sender, EventArgs e)
		{
			if (_ItemTrayFileList.Count == 1)
			{
				RemoveItem(((ItemTrayFile)_ItemTrayFileList[0]).Asset);
				return;
			}
            
			int panel = -1;
			if (sender is IXVEVO.CUE.Windows.Controls.LimitedL10N.MenuItem)
			{
				panel = FindPanel(this._ContextMenu.SourceControl);
			}

			// A menu opened over the header or the tray background finds no panel and falls back
			// to the selection.
			if (panel >= 0 && panel < _ItemTrayPanelList.Count)
			{
				ItemTrayPanel itp = (ItemTrayPanel)_ItemTrayPanelList[panel];
				if (itp.itf != null)
				{
					RemoveItem(itp.itf.Asset);
				}
			}
			else
			{
				if (_CurrentSelection == -1)
				{
					string errorText = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.TrayClearError);
					string errorTitle = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.ErrorTitle);
					if (errorText != null)
					{
						MessageDialog.Show(errorText, 
							errorTitle, 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Stop);
					}

					return;
				}
				RemoveItem(((ItemTrayFile)_ItemTrayFileList[_CurrentSelection]).Asset);
			}
		}	// private void ClearSingleItem_Click(object sender, EventArgs e)


		private void ClearTray_Click(object sender, EventArgs e)
		{
			ClearTray();
		}	// private void ClearTray_Click(object sender, EventArgs e)


		/// <summary>
		/// Empties the tray without asking NewItemSelecting. Panels are hidden and unlinked,
		/// thumbnails released, the scroll marker removed (AddBottomPanel with no files), the image
		/// manager's selection list cleared, and AllItemsRemoved raised.
		/// </summary>
		public void ClearTray()
		{
			_CurrentSelection = -1;
			_FirstFileShowing = 0;
			for (int x = 0; x < _ItemTrayPanelList.Count; x++)
			{
				ItemTrayPanel itp = (ItemTrayPanel)_ItemTrayPanelList[x];
				itp.pl.Visible = false;
				itp.shadowPanel.Visible = false;
				itp.pb.LEADImage=null;
				itp.itf = null;
			}
			for (int x = 0; x < _ItemTrayFileList.Count; x++)
			{
				ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[x];
				itf.Asset.DisposeThumbnail(false);
				itf.itp = null;
			}
			_ItemTrayFileList.Clear();

			AddBottomPanel();
			UpdateSelectedCount(_ItemTrayFileList.Count);
			SaveSelectionListInImageManager();

			if (AllItemsRemoved != null)
			{
				AllItemsRemoved(this, new EventArgs());
			}

			EnableDisableButtons();
		}	// public void ClearTray()


		private void RotateAllLeft_Click(object sender, EventArgs e)
		{
			RotateAll(RotateFlipType.Rotate270FlipNone);
		}	// private void RotateAllLeft_Click(object sender, EventArgs e)


		private void RotateAllRight_Click(object sender, EventArgs e)
		{
			RotateAll(RotateFlipType.Rotate90FlipNone);
		}	// private void RotateAllRight_Click(object sender, EventArgs e)


		/// <summary>
		/// Rotates every file that implements IRotateFlippable and skips the rest. A failed
		/// DigitalNegative call does not stop the rotation. Each error code has its own message,
		/// and ItemsRotated fires if at least one file rotated.
		/// </summary>
		private void RotateAll( RotateFlipType rotateFlipType )
		{
			bool rotated = false;
			Cursor.Current = Cursors.WaitCursor;

			ImageManager.ImageManager.MergeDisplayUpdates();
			
			for (int x = 0; x < _ItemTrayFileList.Count; x++)
			{
				ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[x];

				IRotateFlippable r = itf.Asset as IRotateFlippable;
				if (r != null)
				{
                    try 
                    {
					    DigitalNegative.Create 
						    ( itf.Asset.PathName, DigitalNegative.UserActionTypes.Orientation );
                    }
                    catch
                    {
                    }

					RotateError err = r.RotateFlip(rotateFlipType);
					if (err == RotateError.None)
					{
						rotated = true;
						// While background generation runs, the panel's image is cleared so
						// DisplayThumbnails sees a mismatch and reassigns and re-lays out the
						// panel. When it is idle, a new thumbnail is made in the foreground.
						if (GenerateThumbnail.Active)
						{
							if (ThumbnailUpdated != null)
							{
								TrayEventArgs newEvent = new TrayEventArgs();
								newEvent.Asset = itf.Asset;
								ThumbnailUpdated(this, newEvent);
							}
							if (itf.itp != null)
							{
								itf.itp.pb.LEADImage = null;
								DisplayThumbnails();
							}
						}
						else
						{
							MakeNewThumbnail(itf.Asset);
						}
					}
					else
					{
						FrameworkResources.Resources rs = FrameworkResourcesFactory.Resources;
						switch (err)
						{
							// AccessDenied, AlreadyOpen and FileCreate share the RotateFormat
							// message; the other codes have their own.
							case RotateError.AccessDenied:
								MessageDialog.Show
									(itf.Asset.PathName + ":" + rs.StringResourceManager.GetString("RotateFormat"),
									rs.StringResourceManager.GetString
									(FrameworkResources.Resources.RotateErrorTitle),
									MessageBoxButtons.OK, 
									MessageBoxIcon.Stop);
								break;
							case RotateError.AlreadyOpen:
								MessageDialog.Show
									(itf.Asset.PathName + ":" + rs.StringResourceManager.GetString("RotateFormat"),
									rs.StringResourceManager.GetString
									(FrameworkResources.Resources.RotateErrorTitle),
									MessageBoxButtons.OK, 
									MessageBoxIcon.Stop);
								break;
							case RotateError.FileCreate:
								MessageDialog.Show
									(itf.Asset.PathName + ":" + rs.StringResourceManager.GetString("RotateFormat"),
									rs.StringResourceManager.GetString
									(FrameworkResources.Resources.RotateErrorTitle),
									MessageBoxButtons.OK, 
									MessageBoxIcon.Stop);
								break;
							case RotateError.Multipage:
								MessageDialog.Show
									(itf.Asset.PathName + ":" + rs.StringResourceManager.GetString("RotateMultipage"),
									rs.StringResourceManager.GetString
									(FrameworkResources.Resources.RotateErrorTitle),
									MessageBoxButtons.OK, 
									MessageBoxIcon.Stop);
								break;
							case RotateError.Save:
								MessageDialog.Show
									(itf.Asset.PathName + ":" + rs.StringResourceManager.GetString("RotateError"),
									rs.StringResourceManager.GetString
									(FrameworkResources.Resources.RotateErrorTitle),
									MessageBoxButtons.OK, 
									MessageBoxIcon.Stop);
								break;
							case RotateError.SaveAs:
								MessageDialog.Show
									(itf.Asset.PathName + ":" + rs.StringResourceManager.GetString("RotateSaveAsReadOnly"),
									rs.StringResourceManager.GetString
									(FrameworkResources.Resources.RotateErrorTitle),
									MessageBoxButtons.OK, 
									MessageBoxIcon.Stop);
								break;
							case RotateError.SourceNotFound:
								MessageDialog.Show
									(itf.Asset.PathName + ":" + rs.StringResourceManager.GetString("RotateError"),
									rs.StringResourceManager.GetString
									(FrameworkResources.Resources.RotateErrorTitle),
									MessageBoxButtons.OK, 
									MessageBoxIcon.Stop);
								break;
						}
					}
				}
			}
			
			ImageManager.ImageManager.UpdateDisplay();
			Cursor.Current = Cursors.Default;
			
			if (rotated && this.ItemsRotated != null)
			{
				ItemsRotated(this, new EventArgs());
			}
		}	// RotateAll( RotateFlipType rotateFlipType )
	

		/// <summary>
		/// A main panel shorter than the open height counts as collapsed, so the click opens the
		/// tray; otherwise it collapses. The tooltip then names the action the next click will
		/// perform.
		/// </summary>
		private void _ViewHideButton_Click(object sender, EventArgs e)
		{
			if (_MainPanel.Height < _TrayHeightMax)
			{
				SetTrayState(false);
				_ToolTip.SetToolTip(_ViewHideButton, _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.HideSelectionTray));
			}
			else
			{
				SetTrayState(true);
				_ToolTip.SetToolTip(_ViewHideButton, _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.ShowSelectionTray));
			}
		}	// private void _ViewHideButton_Click(object sender, EventArgs e)


		public bool GetTrayState()
		{
			return _TrayStateOpen;
		}


		/// <summary>
		/// true collapses to the header only, false opens to _TrayHeightMax. TraySizeChanged fires
		/// before the item panel's visibility changes, so the host can resize first.
		/// </summary>
		public void SetTrayState(bool bCollapse)
		{
			TraySizeChangedEventArgs e = new TraySizeChangedEventArgs();

			if (bCollapse == true)
			{
				_TrayStateOpen = false;
				e.NewSize = _TrayHeaderPanel.Height;
				if (this.TraySizeChanged != null)
				{
					this.TraySizeChanged(this, e);
				}
				
				_TrayHeaderPanel.Visible = true;
				_TrayItemPanel.Visible = false;
				_ViewHideButton.Image = _TrayClose;
			}
			else
			{
				_TrayStateOpen = true;
				e.NewSize = _TrayHeightMax;
				if (this.TraySizeChanged != null)
				{
					this.TraySizeChanged(this, e);
				}

				_TrayHeaderPanel.Visible = true;
				_TrayItemPanel.Visible = true;
				_ViewHideButton.Image = _TrayOpen;
			}
		}	// public void SetTrayState(bool bCollapse)


		public void SetTrayVisibility(bool bVisible)
		{
			if (bVisible == true)
			{
				_MainPanel.Visible = true;
			}
			else
			{
				_MainPanel.Visible = false;
			}
		}	// public void SetTrayVisibility(bool bVisible)


		/// <summary>
		/// Exactly one item uses the single-item text; any other count, zero included, is formatted
		/// into the plural string. The label only widens to fit, never narrows.
		/// </summary>
		private void UpdateSelectedCount(int count)
		{
			if (count == 1 && _MySelectionsSingleString != null)
			{
				_TrayTotalSelectedLabel.Text = _MySelectionsSingleString;
			}
			else if (_MySelectionsMultipleString != null)
			{
				_TrayTotalSelectedLabel.Text = 
					string.Format(_MySelectionsMultipleString, count);
                
				if (( _TrayTotalSelectedLabel.PreferredWidth ) > _TrayTotalSelectedLabel.Width)
				{
					_TrayTotalSelectedLabel.Width = ( _TrayTotalSelectedLabel.PreferredWidth );
				}
			}

			_TrayTotalSelectedLabel.Refresh();
		}	// private void UpdateSelectedCount(int count)


		/// <summary>
		/// Returns null, not an empty list, when the tray is empty, so callers must check for null.
		/// </summary>
		public AssetList AllItems()
		{
			if (_ItemTrayFileList.Count == 0)
			{
				return null;
			}
			AssetList assetList = new AssetList();

			for (int x = 0; x < _ItemTrayFileList.Count; x++)
			{
				assetList.Add(((ItemTrayFile)_ItemTrayFileList[x]).Asset);
			}

			return assetList;
		}	// public AssetList AllItems()


		/// <summary>
		/// Lets NewItemSelecting listeners veto a selection change. An index of -1 or out of range
		/// passes a null Asset, which is how "clear the selection" is asked. With no listeners the
		/// change is allowed.
		/// </summary>
		public bool AllowSelectionChange(int newSelection)
		{
			if (this.NewItemSelecting != null)
			{
				TrayCancelEventArgs e = new TrayCancelEventArgs();
				e.Asset  = null;
				if (newSelection >= 0 && newSelection < _ItemTrayFileList.Count)
				{
					ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[newSelection];
					e.Asset = itf.Asset;
				}
				this.NewItemSelecting(this, e);
				if (e.Cancel)
				{
					return false;
				}
			}

			return true;
		}	// public bool AllowSelectionChange(int newSelection);


		public void SelectItem(AssetBase asset)
		{
			if (asset != null)
			{
				int i = FindFile(asset);
				if (i != -1)
				{
					SelectItem(i, true);
					MakeCurrentVisible();
					_TrayItemPanel.Refresh();
				}
			}
		}	// public void SelectItem(AssetBase asset)


		public void SelectItem(int index)
		{
			if (index >= 0 && index < _ItemTrayFileList.Count)
			{
				SelectItem(index, true);
				MakeCurrentVisible();
				_TrayItemPanel.Refresh();
			}
		}	// public void SelectItem(int index)


		/// <summary>
		/// Selects file i after the veto check. Re-selecting the current file raises
		/// NewItemSelected again only when notifyEvenIfCurrent is true. Otherwise _CurrentSelection
		/// is set first, because RelayoutPanels compares against it, and then the new and old
		/// selected panels (those on screen) are re-laid out to swap border styles.
		/// </summary>
		private void SelectItem(int i, bool notifyEvenIfCurrent)
		{
			if (i < 0 || i >= _ItemTrayFileList.Count)
			{
				return;
			}

			if (!AllowSelectionChange(i)) return;

			if (i == _CurrentSelection)
			{
				if (notifyEvenIfCurrent)
				{
					if (this.NewItemSelected != null && _CurrentSelection >= 0 && _CurrentSelection < _ItemTrayFileList.Count)
					{
						ItemTrayFile itf = 
							(ItemTrayFile)_ItemTrayFileList[_CurrentSelection];
						TrayEventArgs newEvent = new TrayEventArgs();
						newEvent.Asset = itf.Asset;
						NewItemSelected(this, newEvent);
					}
				}
				return;
			}

			ItemTrayPanel oldSelectedItp = null;
			if (_CurrentSelection != -1)
			{
				ItemTrayFile oldSelectedItf = 
					(ItemTrayFile)_ItemTrayFileList[_CurrentSelection];

				if (oldSelectedItf.itp != null)
				{
					oldSelectedItp = oldSelectedItf.itp;
				}
			}

			_TrayItemPanel.SuspendLayout();

			_CurrentSelection = i;
			ItemTrayFile newSelectedItf = 
				(ItemTrayFile)_ItemTrayFileList[_CurrentSelection];
			if (newSelectedItf.itp != null)
			{
				RelayoutPanels(newSelectedItf.itp);
			}

			if (oldSelectedItp != null)
			{
				RelayoutPanels(oldSelectedItp);
			}
			_TrayItemPanel.ResumeLayout();

			if (this.NewItemSelected != null)
			{
				TrayEventArgs newEvent = new TrayEventArgs();
				newEvent.Asset = newSelectedItf.Asset;
				NewItemSelected(this, newEvent);
			}
		}	// private void SelectItem(int i, bool notifyEvenIfCurrent)


		/// <summary>
		/// Mirrors the tray's catalog IDs, in tray order, into the image manager; an empty tray
		/// clears that list instead.
		/// </summary>
		private void SaveSelectionListInImageManager()
		{
			if (_ItemTrayFileList.Count == 0)
			{
				ImageManager.ImageManager.ClearSelectionList();
				return;
			}

			int[] catalogIDs = new int[_ItemTrayFileList.Count];

			for (int x = 0; x < _ItemTrayFileList.Count; x++)
			{
				catalogIDs[x] = ((ItemTrayFile)_ItemTrayFileList[x]).Asset.CatalogID;
			}
			ImageManager.ImageManager.SetSelectionList(catalogIDs);
		}	// private void SaveSelectionListInImageManager()


		/// <summary>
		/// Refreshes the tooltip after an external rename; the asset already holds the new path.
		/// </summary>
		public void RenamedItem(AssetBase asset)
		{
			int i = FindFile(asset);
			if (i == -1)
			{
				return;
			}
			ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[i];
			itf.Tooltip = String2Tooltip(itf.Asset.PathName);
			if (itf.itp != null)
			{
				_ToolTip.SetToolTip(itf.itp.pb, itf.Tooltip);
				_ToolTip.SetToolTip(itf.itp.pl, itf.Tooltip);
			}
		}	// public void RenamedItem(AssetBase asset)


		/// <summary>
		/// Appends a batch without the duplicate search. The pool is filled when the file count
		/// reaches the panel count, and the label and scroll marker are refreshed every 10 files.
		/// For example, with 9 panels and 25 files: DisplayThumbnails runs at 9, the label updates
		/// at 10 and 20, and everything is refreshed at the end.
		/// </summary>
		public void AddItem(AssetList assetList)
		{
			Cursor.Current = Cursors.WaitCursor;

			for (int x = 0; x < assetList.Count; x++)
			{
				if(assetList[x] != null)
				{
					AddItemPrivate(assetList[x], false, false, -1, false);
					
					if (_ItemTrayFileList.Count == _ItemTrayPanelList.Count)
					{
						DisplayThumbnails();
					}
					
					if (_ItemTrayFileList.Count % 10 == 0)
					{
						UpdateSelectedCount (_ItemTrayFileList.Count);
						AddBottomPanel();
					}
				}	
			}

			DisplayThumbnails();
			UpdateSelectedCount(_ItemTrayFileList.Count);
			SaveSelectionListInImageManager();

			Cursor.Current = Cursors.Default;
		}	// public void AddItem(AssetList assetList)


		/// <summary>
		/// Appends one asset, or moves nothing if it is already in the tray, then redraws and
		/// scrolls the selection into view.
		/// </summary>
		public void AddItem(AssetBase asset, bool bSelected)
		{
			AddItemPrivate(asset, bSelected, true, -1, false);
			DisplayThumbnails();
			MakeCurrentVisible();
			UpdateSelectedCount(_ItemTrayFileList.Count);
			SaveSelectionListInImageManager();
		}	// public void AddItem(AssetBase asset, bool bSelected)


		/// <summary>
		/// Inserts at atIndex, or moves an existing copy there, and marks the add as a drag-drop
		/// for ItemAdded.
		/// </summary>
		public void AddItem(AssetBase asset, bool bSelected, int atIndex)
		{
			AddItemPrivate(asset, bSelected, true, atIndex, true);
			DisplayThumbnails();
			MakeCurrentVisible();
			UpdateSelectedCount(_ItemTrayFileList.Count);
			SaveSelectionListInImageManager();
		}	// public void AddItem(AssetBase asset, bool bSelected, int atIndex)


		/// <summary>
		/// Adds one asset or, if it is already in the tray, moves it. An asset without a positive
		/// catalog ID gets one from the validator first, so the duplicate search can match by ID.
		/// ItemAdded fires only for a real add, not for a move.
		/// </summary>
		private void AddItemPrivate(AssetBase asset, bool bSelected, bool searchForDuplicates, int atIndex, bool dragDrop)
		{
			if (asset == null)
			{
				return;
			}

			if (asset.CatalogID <= 0)
			{
				if (_CatalogValidator == null)
				{
					_CatalogValidator = new ImageManager.CatalogValidator();
				}
				if (_CatalogValidator != null)
				{
					asset.CatalogID = _CatalogValidator.ValidateImage(
						ImageManager.CatalogValidatorOperation.AddItem,
						asset.PathName);
				}
			}

			int i = -1;
			if (searchForDuplicates)
			{
				i = FindFile(asset);
			}
			if (i != -1)
			{
				// Removing the old entry first shifts later indices down. For example, in
				// [A,B,C,D], moving A (0) to atIndex 3 uses 2 and gives [B,C,A,D], so A lands in
				// front of D as dropped.
				if (i < atIndex)
				{
					atIndex -= 1;
				}

				// An atIndex of -1 or past the end leaves an existing duplicate where it is.
				if (atIndex >= 0 && atIndex < _ItemTrayFileList.Count)
				{
					// The selection stays on its item, wherever the move shifts it.
					object selected = (_CurrentSelection >= 0 && _CurrentSelection < _ItemTrayFileList.Count) ?
						_ItemTrayFileList[_CurrentSelection] : null;
					ItemTrayFile xchange = 
						(ItemTrayFile)_ItemTrayFileList[i];
					_ItemTrayFileList.RemoveAt(i);
					_ItemTrayFileList.Insert(atIndex, xchange);
					i = atIndex;
					_CurrentSelection = _ItemTrayFileList.IndexOf(selected);
				}

				if (bSelected)
				{
					SelectItem(i, false);
				}
				return;
			}

			ItemTrayFile itemtrayfile = new ItemTrayFile(asset, 
				String2Tooltip(asset.PathName));
			// An atIndex equal to Count fails this test and falls to Add, with the same result.
			if (atIndex >= 0 && atIndex < _ItemTrayFileList.Count)
			{
				_ItemTrayFileList.Insert(atIndex, itemtrayfile);
				// An insertion at or before the selection shifts the selected item up by one.
				if (atIndex <= _CurrentSelection)
				{
					_CurrentSelection += 1;
				}
			}
				
			else
			{
				_ItemTrayFileList.Add(itemtrayfile);
			}
			// The reference count goes up for a new entry only, not for a move.
			asset.IncrementThumbnailReferenceCount();

			if (this.ItemAdded != null)
			{
				TrayEventArgs newEvent = new TrayEventArgs();
				newEvent.Asset = asset;
				newEvent.DragDropped = dragDrop;
				ItemAdded(this, newEvent);
			}
            
			if (bSelected)
			{
				SelectItem(_ItemTrayFileList.IndexOf(itemtrayfile), false);
			}

			EnableDisableButtons();

			// ShowAlways lets the tooltips appear even when the form is not active.
			_ToolTip.Active = true;
			_ToolTip.ShowAlways = true;
		}	// private void AddItemPrivate(AssetBase asset, bool bSelected, bool searchForDuplicates, int atIndex, bool dragDrop)


		/// <summary>
		/// Removes by index and raises ItemsRemoved only if the count actually dropped, for example
		/// when a veto on the selected file does not stop it.
		/// </summary>
		public void RemoveItem(int index)
		{
			int origFiles = _ItemTrayFileList.Count;
            
			if (index < 0 || index >= _ItemTrayFileList.Count)
			{
				return;
			}
			RemoveItemPrivate(((ItemTrayFile)_ItemTrayFileList[index]).Asset, true);
			DisplayThumbnails();
			UpdateSelectedCount(_ItemTrayFileList.Count);
			SaveSelectionListInImageManager();
			if (origFiles != _ItemTrayFileList.Count)
			{
				if (this.ItemsRemoved != null)
				{
					ItemsRemoved(this, new EventArgs());
				}
			}
		}	// public void RemoveItem(int index)


		public void RemoveItem(AssetList assetList)
		{
			RemoveItemPrivate(assetList, true);
		}	// public void RemoveItem(AssetList assetList)


		/// <summary>
		/// Removes a list of assets as one batch. The policy is set to None during the loop, so
		/// each removal only clears a hit selection. Afterwards, with SelectNextAfterRemove and a
		/// changed selection, an empty tray gets NewItemSelected with a null asset, and otherwise
		/// the first file is selected if nothing valid is. ItemsRemoved fires once for the batch.
		/// </summary>
		private void RemoveItemPrivate(AssetList assetList, bool sendRemoveNotifications)
		{
			int origFiles = _ItemTrayFileList.Count;
			if (assetList == null)
			{
				return;
			}
            
			int savedCurrentSelection = this._CurrentSelection;
			SelectionPolicy sp = this._SelectionPolicy;
			this._SelectionPolicy = SelectionPolicy.None;
			for (int x = 0; x < assetList.Count; x++)
			{
				if (assetList[x] != null)
				{
					RemoveItemPrivate(assetList[x], sendRemoveNotifications);
				}
			}
			this._SelectionPolicy = sp;

			if ((this._SelectionPolicy == SelectionPolicy.SelectNextAfterRemove) &&
				(this._CurrentSelection != savedCurrentSelection))
			{
				if (this._ItemTrayFileList.Count == 0)
				{

					if (this.NewItemSelected != null)
					{
						TrayEventArgs newEvent = new TrayEventArgs();
						newEvent.Asset = null;

						NewItemSelected(this, newEvent);
					}

				}
				else
				{
					if (this._CurrentSelection < 0 || 
						this._CurrentSelection >= this._ItemTrayFileList.Count)
					{
						SelectItem(0, false);
					}
				}
			}

			DisplayThumbnails();

			UpdateSelectedCount(_ItemTrayFileList.Count);
			SaveSelectionListInImageManager();

			if (origFiles != _ItemTrayFileList.Count)
			{
				if (sendRemoveNotifications)
				{
					if (this.ItemsRemoved != null)
					{
						ItemsRemoved(this, new EventArgs());
					}
				}
			}
		}	// private void RemoveItemPrivate(AssetList assetList, bool sendRemoveNotifications)


		public void RemoveItem(AssetBase asset)
		{
			int origFiles = _ItemTrayFileList.Count;
			RemoveItemPrivate(asset, true);
			DisplayThumbnails();
			UpdateSelectedCount(_ItemTrayFileList.Count);
			SaveSelectionListInImageManager();
			if (origFiles != _ItemTrayFileList.Count)
			{
				if (this.ItemsRemoved != null)
				{
					ItemsRemoved(this, new EventArgs());
				}
			}
		}	// public void RemoveItem(AssetBase asset)


		/// <summary>
		/// Removes every file not marked Held, as one batch.
		/// </summary>
		public void RemoveUnheldItems()
		{
			AssetList al = new AssetList();
			for (int x = 0; x < this._ItemTrayFileList.Count; x++)
			{
				ItemTrayFile itf = (ItemTrayFile)this._ItemTrayFileList[x];
				if (!itf.Held)
				{
					al.Add(itf.Asset);
				}
			}
			if (al.Count > 0)
			{
				RemoveItemPrivate(al, true);
			}
		}	// public void RemoveUnheldItems()


		/// <summary>
		/// Removes one asset and keeps _CurrentSelection pointing at the same file. With
		/// SelectNextAfterRemove, removing the selected file first selects its neighbour and
		/// returns without removing if a listener vetoes that.
		/// </summary>
		private void RemoveItemPrivate(AssetBase asset, bool sendRemoveNotifications)
		{
			int i = FindFile(asset);
			if (i == -1)
			{
				return;
			}
			if (i == this._CurrentSelection)
			{
				if (this._SelectionPolicy == SelectionPolicy.None)
				{
					// Policy None just clears the selection; no event is raised here.
					this._CurrentSelection = -1;
				}
				else if (i == _ItemTrayFileList.Count - 1)
				{
					if (_ItemTrayFileList.Count != 1)
					{
						// Removing the last of several files selects the one before it. Since that
						// file stays at its index, no adjustment is needed after the removal.
						SelectItem(this._ItemTrayFileList.Count - 2, false);
						if (this._CurrentSelection != this._ItemTrayFileList.Count - 2)
						{                        
							return;
                            
						}
					}
					else
					{
						// Removing the only file asks the veto with -1, then reports a null
						// selection.
						if (!AllowSelectionChange(-1))
						{
							return;
						}
						if (this.NewItemSelected != null)
						{
							TrayEventArgs newEvent = 
								new TrayEventArgs();
							newEvent.Asset = null;

							NewItemSelected(this, newEvent);
						}
						this._CurrentSelection = -1;
					}
				}
                
				else if (this._CurrentSelection + 1 < this._ItemTrayFileList.Count)
				{
					int saveCurrent = this._CurrentSelection + 1;
					// Removing a middle file selects the next one, and the decrement accounts for
					// the removal shifting it down. For example, in [A,B,C] with B selected, C (2)
					// is selected and becomes index 1 once B is removed.
					SelectItem(this._CurrentSelection + 1, false);
					if (this._CurrentSelection != saveCurrent)
					{
						return;
					}
					else
					{
						this._CurrentSelection -= 1;
					}
				}

			}
			else if (i < _CurrentSelection)
			{
				// Removing a file before the selection shifts the selected file down by one.
				_CurrentSelection -= 1;
			}

			ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[i];
			_ItemTrayFileList.RemoveAt(i);

			if (this.ItemRemoved != null)
			{
				if (sendRemoveNotifications)
				{
					TrayEventArgs newEvent = new TrayEventArgs();
					newEvent.Asset = asset;
					ItemRemoved(this, newEvent);
				}
			}
			// Releases the asset's thumbnail after listeners have seen ItemRemoved.
			itf.Asset.DisposeThumbnail(false);
			itf = null;

            EnableDisableButtons();
		}	// private void RemoveItemPrivate(AssetBase asset, bool sendRemoveNotifications)


		/// <summary>
		/// Swaps two files; nothing happens if either one is missing.
		/// </summary>
		public void SwapItems(AssetBase asset1, AssetBase asset2)
		{
			int i = FindFile(asset1);
			int j = FindFile(asset2);
			if (i == -1 || j == -1)
			{
				return;
			}
			object tempItemTrayFile = _ItemTrayFileList[i];
			_ItemTrayFileList[i] = _ItemTrayFileList[j];
			_ItemTrayFileList[j] = tempItemTrayFile;
			// The selection stays on its item.
			if (_CurrentSelection == i)
			{
				_CurrentSelection = j;
			}
			else if (_CurrentSelection == j)
			{
				_CurrentSelection = i;
			}

			DisplayThumbnails();
			if (this.ItemsReordered != null)
			{
				ItemsReordered(this, new EventArgs());
			}
		}	// public void SwapItems(AssetBase asset1, AssetBase asset2)


		/// <summary>
		/// Maps any of a panel's picture box, outer panel, shadow or held icon to its pool index;
		/// returns -1 for other controls.
		/// </summary>
		private int FindPanel(object sender)
		{
			ItemTrayPanel itp;
			for (int y = 0; y < _ItemTrayPanelList.Count; y++)
			{
				itp = (ItemTrayPanel)_ItemTrayPanelList[y];
				if (itp.pb == sender || 
					itp.pl == sender || 
					itp.shadowPanel == sender ||
					itp.heldIcon == sender)
				{
					return y;
				}
			}
			return -1;
		}	// FindPanel(object sender)


		/// <summary>
		/// Selects the file shown on a pool panel by matching the reference. An empty panel does
		/// nothing. Passing true re-raises NewItemSelected when the panel is already selected.
		/// </summary>
		private void SelectPanel(int panelIndex)
		{
			if (_ItemTrayPanelList == null || panelIndex < 0 ||
				panelIndex >= _ItemTrayPanelList.Count)
			{
				return;
			}

			ItemTrayPanel itp = (ItemTrayPanel)_ItemTrayPanelList[panelIndex];
			for (int x = 0; x < this._ItemTrayFileList.Count; x++)
			{
				if (itp.itf == (ItemTrayFile)this._ItemTrayFileList[x])
				{
					SelectItem(x, true);
					break;
				}
			}
		}	// private void SelectPanel(int panelIndex)


		/// <summary>
		/// Tracks a drag over the tray. For file drops it works out the insertion index, stores it
		/// in the sort bar's Tag and positions the bar. It then sets the effect: Move for the
		/// tray's own drag, Copy for external files, Link for text, None otherwise.
		/// </summary>
		private void TrayDragOver(object sender, DragEventArgs e)
		{
			if ( e.Data.GetDataPresent(DataFormats.FileDrop) )
			{
				ItemTrayPanel target = null;
				int index = FindPanel(sender);

				if (index != -1)
				{
					target = (ItemTrayPanel)_ItemTrayPanelList[index];
				}

				bool selectLast = false;
				// The pointer is over the background or header rather than a thumbnail, so the
				// target is found from the pointer's x position.
				if (target == null)
				{
					int saveTag = (int)_TraySortPanel.Tag;
					Point p = _TrayItemPanel.PointToClient (new Point (e.X, e.Y));

					if (saveTag != -1)
					{		
						// The previous insert point is kept while the pointer stays within 5
						// pixels horizontally of the bar and inside its vertical span, so the bar
						// does not flicker.
						if (Math.Abs(_TraySortPanel.Left - p.X) > 5 ||
							_TraySortPanel.Top > p.Y ||
							_TraySortPanel.Top + _TraySortPanel.Height < p.Y)
						{
							saveTag = -1;
						}
					}
					if (saveTag == -1)
					{
						// Picks the first filled panel whose right edge is past the pointer. The
						// scan stops at the first empty panel, since filled panels come first in
						// the pool.
						for (int x = 0; x < _ItemTrayPanelList.Count; x++)
						{
							target = (ItemTrayPanel)_ItemTrayPanelList[x];
							if (target.pb.LEADImage == null)
							{
								target = null;
								break;
							}
							if (p.X < target.pl.Left + target.pl.Width)
							{
								break;
							}
						}
						// Beyond the last filled panel, the last filled panel is used and the drop
						// goes after it.
						if (target == null)
						{
							for (int x = _ItemTrayPanelList.Count - 1; x >= 0; x--)
							{
								target = (ItemTrayPanel)_ItemTrayPanelList[x];
								if (target.pb.LEADImage != null)
								{
									selectLast = true;
									break;
								}
								target = null;
							}
						}
					}
				}
			
				if (target != null)
				{
					Point p = target.pl.PointToClient (new Point (e.X, e.Y));

					// The right half of a panel inserts after its file, the left half before it.
					if (p.X > target.pl.Width / 2 || selectLast)
					{
						_TraySortPanel.Tag = target.itfIndex + 1;
					}
					else
					{
						_TraySortPanel.Tag = target.itfIndex;
					}
					// Puts the bar in the 5-pixel gap before slot Tag. With a 58-pixel slot and no
					// scroll, Tag 2 gives 10 + 2*63 - 5 + 1 = 132, between item 1 (ending at 131)
					// and item 2 (starting at 136).
					_TraySortPanel.Left = _TrayItemPanel.AutoScrollPosition.X +
						_LeftSpacing + ((int)_TraySortPanel.Tag * (_PanelWidthHeight + _BetweenSpacing))
						- _BetweenSpacing + 1;
				}
				else if (_ItemTrayFileList.Count == 0)
				{
					_TraySortPanel.Tag     = -1;
				}

				if (_DragDropInitiated)
				{
					// Dropping the dragged file just before or after itself would not move it, so
					// the drop is refused and the bar hidden.
					if (_TrayMouseDownFileIndex == (int)_TraySortPanel.Tag ||
						_TrayMouseDownFileIndex + 1 == (int)_TraySortPanel.Tag)
					{
						e.Effect = DragDropEffects.None;
						_TraySortPanel.Visible = false;
						_TraySortPanel.Tag = -1;
						return;
					}
				}

				if ((int)_TraySortPanel.Tag != -1)
				{
					_TraySortPanel.BackColor = Color.Black;
					_TraySortPanel.Visible = true;
				}
			}
			else if ( e.Data.GetDataPresent(DataFormats.StringFormat))
			{
				e.Effect = DragDropEffects.Link;
			}
			if (_DragDropInitiated)
			{
				if ((e.AllowedEffect & DragDropEffects.Move) != 0)
				{
					e.Effect = DragDropEffects.Move;
				}
				return;
			}
			if ( e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				if ((e.AllowedEffect & DragDropEffects.Copy) != 0)
				{
					e.Effect = DragDropEffects.Copy;
				}
				return;
			}
			if ( e.Data.GetDataPresent(DataFormats.StringFormat))
			{
				e.Effect = DragDropEffects.Link;
				return;
			}
			e.Effect = DragDropEffects.None;
		}	// TrayDragOver(object sender, DragEventArgs e)


		/// <summary>
		/// Handles a drop. The tray's own drag moves the dragged file to the bar's insert index.
		/// External files are inserted there, or appended when there is no bar, and held. Text is
		/// read as a keyword label and assigned to all files.
		/// </summary>
		private void TrayDragDrop(object sender, DragEventArgs e)
		{
			_TraySortPanel.Visible = false;
			if ( e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] strFileNameList = (String[])e.Data.GetData(DataFormats.FileDrop);
                
				if (_DragDropInitiated)
				{
					if (strFileNameList.Length > 0)
					{
						AssetBase currentAsset = null;
						if (_CurrentSelection >= 0 && _CurrentSelection < _ItemTrayFileList.Count)
						{
							ItemTrayFile oldSelected = (ItemTrayFile)_ItemTrayFileList[_CurrentSelection];
							currentAsset = oldSelected.Asset;
						}

						int insert = (int)_TraySortPanel.Tag;
						if (_TrayMouseDownFileIndex >= 0 &&
							_TrayMouseDownFileIndex < _ItemTrayFileList.Count &&
							insert != -1)
						{
							// Same shift as in AddItemPrivate: [A,B,C,D] with A dragged to Tag 3
							// inserts at 2, giving [B,C,A,D].
							if (_TrayMouseDownFileIndex < insert)
							{
								insert--;
							}

							ItemTrayFile itf = 
								(ItemTrayFile)_ItemTrayFileList[_TrayMouseDownFileIndex];
							_ItemTrayFileList.RemoveAt(_TrayMouseDownFileIndex);
							_ItemTrayFileList.Insert(insert, itf);
						}
						// The selection is found again by its asset, since the move may have
						// shifted its index.
						if (currentAsset != null)
						{
							_CurrentSelection = FindFile(currentAsset);
						}
						DisplayThumbnails();
						if (this.ItemsReordered != null)
						{
							ItemsReordered(this, new EventArgs());
						}
						return;
					}
				}
				else
				{
					int insert = (int)_TraySortPanel.Tag;
					if (insert < 0)
					{
						insert = _ItemTrayFileList.Count;
					}
			
					// insert grows with each added file so the dropped files keep their order.
					// Files already in the tray are only held, not moved.
					for (int x = 0; x < strFileNameList.Length; x++)
					{
						AssetBase asset = IsInTray ( strFileNameList[x] );
						if ( asset == null )
						{
							AssetBase newasset = AssetBase.CreateAsset ( strFileNameList[x] );
							if ( newasset == null )
							{
								string unSupportedText = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.FileTypeNotSupported) + " " + strFileNameList[x];
								string errorTitle = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.ErrorTitle);
								if(unSupportedText != null)
								{
									MessageDialog.Show(unSupportedText, 
										errorTitle, 
										MessageBoxButtons.OK,
										MessageBoxIcon.Stop);
								}
							}
							else
							{
								this.AddItem(newasset, false, insert);
								this.HoldItem(newasset);
								insert++;
							}
						}
						else
						{
							this.HoldItem(asset);
						}
					}
					return;
				}
			}
			else if ( e.Data.GetDataPresent(DataFormats.StringFormat))
			{
				string tdata = (string) e.Data.GetData(DataFormats.StringFormat);
				// The dropped text is converted from label form to keyword form before it is
				// assigned.
				this.AssignKeywords (ImageManager.Keywords.LabelText2Keyword( tdata ) );
			}

		}	// private void TrayDragDrop(object sender, DragEventArgs e)


		/// <summary>
		/// Records the press that TrayMouseUp selects on and TrayMouseMove turns into a drag.
		/// </summary>
		private void TrayMouseDown(object sender, MouseEventArgs e)
		{
			_TrayMouseDownPanelIndex = FindPanel(sender);
			_TrayMouseDownFileIndex  = -1;
			if (_TrayMouseDownPanelIndex != -1)
			{
				_TrayMouseDownFileIndex = ((ItemTrayPanel)_ItemTrayPanelList[_TrayMouseDownPanelIndex]).itfIndex;
			}
			_TrayMouseDownPoint = new Point(e.X, e.Y);
		}	// TrayMouseDown(object sender, MouseEventArgs e)


		/// <summary>
		/// Selection happens on release, not on press. After a drag, TrayMouseMove clears the press
		/// index, so that release selects nothing.
		/// </summary>
		private void TrayMouseUp(object sender, MouseEventArgs e)
		{
			if (_TrayMouseDownPanelIndex != -1)
			{
				SelectPanel(_TrayMouseDownPanelIndex);
			}

			_TrayMouseDownPanelIndex = -1;
			_TrayMouseDownFileIndex  = -1;
		}	// TrayMouseUp(object sender, MouseEventArgs e)


		/// <summary>
		/// Clearing the press index stops the MouseUp that follows a double-click from selecting
		/// again.
		/// </summary>
		private void TrayImageDoubleClicked(object sender, EventArgs e)
		{
			_LastPanelDoubleClicked = FindPanel(sender);
			if (_LastPanelDoubleClicked != -1)
			{
				_TrayMouseDownPanelIndex  =-1;
				_TrayMouseDownFileIndex   =-1;
			}
		}	// TrayImageDoubleClicked(object sender, EventArgs e)


		/// <summary>
		/// Starts a drag once the pointer moves more than 5 pixels on either axis from a press on a
		/// panel. Otherwise it tracks which panel the pointer is over.
		/// </summary>
		private void TrayMouseMove(object sender, MouseEventArgs e)
		{
			if (_TrayMouseDownPanelIndex != -1 && !_DragDropInitiated)
			{
				if (Math.Abs(e.X  - this._TrayMouseDownPoint.X) > 5 ||
					Math.Abs(e.Y - this._TrayMouseDownPoint.Y) > 5)
				{
					DataObject obj = new DataObject();
					
					// The drag data lists every tray path, the pressed file first. The pressed
					// path is skipped in the loop so it appears once.
					string[] files = new string[_ItemTrayFileList.Count];
					int cnt = 0;

					if (_TrayMouseDownPanelIndex >= 0 &&
						_TrayMouseDownPanelIndex < _ItemTrayPanelList.Count)
					{
						ItemTrayPanel itp = 
							(ItemTrayPanel)_ItemTrayPanelList[_TrayMouseDownPanelIndex];

						if (itp.itf != null)
						{
							files[cnt++] = itp.itf.Asset.PathName;
						}
					}
				
					for (int x = 0; x < _ItemTrayFileList.Count; x++)
					{
						ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[x];

						if (itf.Asset.PathName != files[0])
						{
							files[cnt++] = itf.Asset.PathName;
						}
					}
					obj.SetData(DataFormats.FileDrop, files);
					_DragDropInitiated = true;
					// DoDragDrop blocks until the drop ends. _DragDropInitiated is true only
					// during this call, which is how the tray's own DragOver and DragDrop handlers
					// tell an internal reorder from an external drop, and how a move that arrives
					// during the drag is kept from starting a second one. The drag runs from the
					// docked item panel, since the tray form itself is never shown.
					_TrayItemPanel.DoDragDrop(obj, 
						DragDropEffects.Move | DragDropEffects.Copy);
					_DragDropInitiated = false;
					_TraySortPanel.Visible = false;
					_TraySortPanel.Tag = -1;

					AssetList deleteList = null;
					// After the drop, files that no longer exist (moved away by the target) are
					// removed from the tray and from the catalog. RemoveItem with a null list
					// returns without doing anything.
					for (int x = 0; x < _ItemTrayFileList.Count; x++)
					{
						ItemTrayFile itf = 
							(ItemTrayFile)_ItemTrayFileList[x];
                    
						if (!File.Exists(itf.Asset.PathName))
						{
							if (deleteList == null)
							{
								deleteList = new AssetList();
							}
							deleteList.Add(itf.Asset);
                        
						}
					}
					
					RemoveItem (deleteList);
                    
					if (deleteList != null)
					{
						ImageManager.ImageManager.DeleteImages(deleteList);
					}

					_TrayMouseDownPanelIndex   =-1;
					_TrayMouseDownFileIndex    =-1;
					return;
				}
			}

			// Still over the same panel, so the hover panel does not change.
			if (_HoverItemTrayPanel != null)
			{
				if ( (sender == _HoverItemTrayPanel.pb) || 
					(sender == _HoverItemTrayPanel.pl) ||
					(sender == _HoverItemTrayPanel.shadowPanel) )
				{
					return;
				}
			}

			_HoverItemTrayPanel = null;

			if (sender == _TrayItemPanel)
			{
				return;
			}
			
			for (int i = 0; i < _ItemTrayPanelList.Count; i++)
			{
				ItemTrayPanel itp = (ItemTrayPanel)_ItemTrayPanelList[i];
				if (sender == itp.pl ||
					sender == itp.shadowPanel ||
					sender == itp.pb)
				{
					_HoverItemTrayPanel = (ItemTrayPanel)_ItemTrayPanelList[i];
					return;
				}
			}
		}	// TrayMouseMove(object sender, MouseEventArgs e)


		/// <summary>
		/// Runs every 500 ms. It fills the pending thumbnail range, but only if the scroll has not
		/// moved since DisplayThumbnails recorded it and background generation is idle. During a
		/// press or a drag it autoscrolls one slot when the pointer is within 20 pixels of either
		/// edge.
		/// </summary>
		private void GenerateThumbnailTimerCallback(object o, EventArgs e)
		{
			if (_GenerateThumbnailFirstIndex != -1 && 
				_GenerateThumbnailFirstFileShowing == _FirstFileShowing &&
				!IXVEVO.CUE.Gallery.Thumbnails.GenerateThumbnail.Active)
			{
				Cursor.Current = Cursors.WaitCursor;

				// New thumbnails to create
				try 
				{
					for (int x = _GenerateThumbnailFirstIndex; x <= _GenerateThumbnailLastIndex && x < _ItemTrayFileList.Count; x++)
					{
						ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[x];
						if (itf.Asset.ThumbnailImage == null)
						{
							this.MakeThumbnailAndSaveEXIF ( itf.Asset );
							if (itf.Asset.ThumbnailImage != null)
							{
								if ( itf.itp != null )
								{
									itf.itp.pb.SuspendLayout();
									itf.itp.pb.LEADImage = itf.Asset.ThumbnailImage;
									float sf = GetScaleFactor(_PictureBoxWidthHeight + 2, 
										_PictureBoxWidthHeight + 2, 
										itf.itp.pb.LEADImage.Width, 
										itf.itp.pb.LEADImage.Height); 
									// Scales the new thumbnail to fit the slot's box (never
									// enlarging), sizes the picture box to match and re-lays out
									// the panel.
									itf.itp.pb.Width  = (int)(itf.itp.pb.LEADImage.Width * sf);
									itf.itp.pb.Height = (int)(itf.itp.pb.LEADImage.Height * sf);
									RelayoutPanels(itf.itp);
									itf.itp.pb.ResumeLayout();
								}
							}
						}
					}
				}
				catch
				{
				}
				Cursor.Current = Cursors.Default;

				// The range is cleared even if generation threw part-way, so any files that were
				// missed are recorded again by the next DisplayThumbnails.
				_GenerateThumbnailFirstIndex = -1;
				_GenerateThumbnailLastIndex  = -1;
			}

			if (_TrayMouseDownPanelIndex != -1 || _TraySortPanel.Visible == true)
			{
				try
				{
					bool show = true;
					Point pt = _TrayItemPanel.PointToClient(Control.MousePosition);
					// Leaving the item panel hides the sort bar and drops its insert point.
					if (pt.X <= 0 || pt.X >= _TrayItemPanel.Width ||
						pt.Y <= 0 || pt.Y >= _TrayItemPanel.Height)
					{
						show = false;
						if (_TraySortPanel.Visible == true)
						{
							_TraySortPanel.Visible = false;
							_TraySortPanel.Tag = -1;
						}
					}
					if (show)
					{
						int trayOffset = _PanelWidthHeight + _BetweenSpacing;

						if (pt.X <= 20)
						{
							// AutoScrollPosition reads back as negative offsets but is set with
							// positive ones, hence the sign flips. This steps one slot left if the
							// tray is scrolled at all.
							if (-_TrayItemPanel.AutoScrollPosition.X > 0 )
							{
								_TrayItemPanel.AutoScrollPosition 
									= new Point(-_TrayItemPanel.AutoScrollPosition.X - trayOffset, 0);
								return;
							}
						}
						if (pt.X >= _TrayItemPanel.Width - 20)
						{
							// Steps right only while the end marker lies beyond the visible width.
							if (_ScrollPanel.Left > _TrayItemPanel.Width)
							{
								_TrayItemPanel.AutoScrollPosition 
									= new Point(-_TrayItemPanel.AutoScrollPosition.X + trayOffset, 0);
							}
						}
					}
				}
				catch
				{
					_TrayMouseDownPanelIndex = -1;
				}
			}
		}	// GenerateThumbnailTimerCallback(o, e)


		/// <summary>
		/// Returns the selected asset. With no selection it first selects the first file, which a
		/// listener may veto, giving null.
		/// </summary>
		public AssetBase CurrentItem()
		{
			if (_CurrentSelection == -1)
			{
				if (_ItemTrayFileList.Count > 0)
				{
					SelectItem(0, false);
				}
				else
				{
					return null;
				}
			}
			if (_CurrentSelection < 0 ||
				_CurrentSelection >= _ItemTrayFileList.Count)
			{
				return null;
			}
			return ((ItemTrayFile)_ItemTrayFileList[_CurrentSelection]).Asset;
		}	// CurrentItem()


		/// <summary>
		/// Moves to the next file. At the last file it returns null without changing the selection;
		/// with no selection it goes to the first file. A veto also gives null.
		/// </summary>
		public AssetBase NextItem()
		{
			if (_ItemTrayFileList.Count == 0)
			{
				return null;
			}
			if (_CurrentSelection + 1 >= _ItemTrayFileList.Count)
			{
				return null;
			}
			if (_CurrentSelection == -1)
			{
				SelectItem(0, false);
			}
			else
			{
				SelectItem(_CurrentSelection + 1, false);
			}
			if (_CurrentSelection < 0 || 
				_CurrentSelection >= _ItemTrayFileList.Count)
			{
				return null;
			}
			return ((ItemTrayFile)_ItemTrayFileList[_CurrentSelection]).Asset;
		}	// NextItem()


		/// <summary>
		/// Moves to the previous file. At the first file it returns null; with no selection it
		/// selects the first file.
		/// </summary>
		public AssetBase PreviousItem()
		{
			if (_ItemTrayFileList.Count == 0)
			{
				return null;
			}
			if (_CurrentSelection == 0)
			{
				return null;
			}
			if (_CurrentSelection == -1)
			{
				SelectItem(0, false);
			}
			else
			{
				SelectItem(_CurrentSelection - 1, false);
			}
			if (_CurrentSelection < 0 || 
				_CurrentSelection >= _ItemTrayFileList.Count)
			{
				return null;
			}
			return ((ItemTrayFile)_ItemTrayFileList[_CurrentSelection]).Asset;
		}	// public AssetBase PreviousItem()


		public AssetBase FirstItem()
		{
			if (_ItemTrayFileList.Count == 0)
			{
				return null;
			}
			SelectItem(0, false);
			if (_CurrentSelection < 0 || 
				_CurrentSelection >= _ItemTrayFileList.Count)
			{
				return null;
			}
			return ((ItemTrayFile)_ItemTrayFileList[_CurrentSelection]).Asset;
		}	// public AssetBase FirstItem()


		public AssetBase LastItem()
		{
			if (_ItemTrayFileList.Count == 0)
			{
				return null;
			}
			SelectItem(_ItemTrayFileList.Count - 1, false);
			if (_CurrentSelection < 0 || 
				_CurrentSelection >= _ItemTrayFileList.Count)
			{
				return null;
			}
			return ((ItemTrayFile)_ItemTrayFileList[_CurrentSelection]).Asset;
		}	// public AssetBase LastItem()


		private int FindFile(int catalogID)
		{
			ItemTrayFile itf;
			for (int x = 0; x < _ItemTrayFileList.Count; x++)
			{
				itf = (ItemTrayFile) _ItemTrayFileList[x];
				if (itf.Asset.CatalogID == catalogID)
				{
					return x;
				}
			}
			return -1;
		}	// private int FindFile(int catalogID)


		/// <summary>
		/// Finds an asset by catalog ID. Entries without a positive ID are matched by path,
		/// case-insensitively, and an asset without a valid ID is looked up by path only.
		/// </summary>
		private int FindFile(AssetBase asset)
		{
			if (asset == null)
			{
				return -1;
			}

			if (asset.CatalogID <= 0)
			{
				return FindFile(asset.PathName);
			}

			ItemTrayFile itf;
			for (int x = 0; x < _ItemTrayFileList.Count; x++)
			{
				itf = (ItemTrayFile) _ItemTrayFileList[x];
				if (itf.Asset.CatalogID == asset.CatalogID)
				{
					return x;
				}
				if (itf.Asset.CatalogID <= 0)
				{
					if (String.Compare(itf.Asset.PathName,
						asset.PathName, true, CultureInfo.InvariantCulture) == 0)
					{
						return x;
					}
				}
			}
			return -1;
		}	// FindFile(AssetBase asset)


		private int FindFile(string fileName)
		{
			for (int x = 0; x < _ItemTrayFileList.Count; x++)
			{
				if (String.Compare(((ItemTrayFile)_ItemTrayFileList[x]).Asset.PathName, 
					fileName, true, CultureInfo.InvariantCulture) == 0)
				{
					return x;
				}
			} 
			return -1;
		}	// FindFile(string fileName)


		/// <summary>
		/// Checks the file after the last hit first, so a caller walking the tray in order finds
		/// each file in constant time. A miss here falls back to a full scan without resetting the
		/// cache.
		/// </summary>
		public AssetBase IsInTray(int catalogID)
		{
			if (_LastIsInTrayIndex >= 0 && _LastIsInTrayIndex + 1 < _ItemTrayFileList.Count &&
				((ItemTrayFile)_ItemTrayFileList[_LastIsInTrayIndex + 1]).Asset.CatalogID == catalogID)
			{
				_LastIsInTrayIndex++;
				return ((ItemTrayFile)_ItemTrayFileList[_LastIsInTrayIndex]).Asset;
			}
			int i = FindFile(catalogID);
			if (i != -1)
			{
				_LastIsInTrayIndex = i;
				return ((ItemTrayFile)_ItemTrayFileList[i]).Asset;
			} 
			return null;
		}	// IsInTray(int catalogID)


		/// <summary>
		/// Path version of the same lookup. Here a miss at the next slot resets the cache before
		/// the scan.
		/// </summary>
		public AssetBase IsInTray(string fileName)
		{
			if (_LastIsInTrayIndex >= 0 && _LastIsInTrayIndex + 1 < _ItemTrayFileList.Count)
			{
				if (String.Compare(
					((ItemTrayFile)_ItemTrayFileList[_LastIsInTrayIndex + 1]).Asset.PathName, 
					fileName, true, CultureInfo.InvariantCulture) == 0)
				{
					_LastIsInTrayIndex++;
					return ((ItemTrayFile)_ItemTrayFileList[_LastIsInTrayIndex]).Asset;
				}
				_LastIsInTrayIndex = -1;
			}
			int i = FindFile(fileName);
			if (i != -1)
			{
				_LastIsInTrayIndex = i;
				return ((ItemTrayFile)_ItemTrayFileList[i]).Asset;
			}

			return null;
		}	// IsInTray(string fileName)


		/// <summary>
		/// Checks the cached index itself, not the one after it, since IsInTray has usually just
		/// moved the cache onto this file.
		/// </summary>
		public bool IsHeld(int catalogID)
		{
			if (_LastIsInTrayIndex >= 0 && _LastIsInTrayIndex < _ItemTrayFileList.Count &&
				((ItemTrayFile)_ItemTrayFileList[_LastIsInTrayIndex]).Asset.CatalogID == catalogID)
			{
				return ((ItemTrayFile)_ItemTrayFileList[_LastIsInTrayIndex]).Held;
			}
			int i = FindFile(catalogID);
			if (i != -1)
			{
				return ((ItemTrayFile)_ItemTrayFileList[i]).Held;
			} 
			return false;
		}	// IsHeld(int catalogID)


		public bool IsHeld(string fileName)
		{
			if (_LastIsInTrayIndex >= 0 && _LastIsInTrayIndex < _ItemTrayFileList.Count &&
				String.Compare(((ItemTrayFile)_ItemTrayFileList[_LastIsInTrayIndex]).Asset.PathName, fileName, 
				true, CultureInfo.InvariantCulture) == 0)
			{
				return ((ItemTrayFile)_ItemTrayFileList[_LastIsInTrayIndex]).Held;
			}
			int i = FindFile(fileName);
			if (i != -1)
			{
				return ((ItemTrayFile)_ItemTrayFileList[i]).Held;
			}

			return false;
		}	// IsHeld(string fileName)


		/// <summary>
		/// Rebuilds an asset's thumbnail in the foreground, then refreshes its panel and raises
		/// ThumbnailUpdated.
		/// </summary>
		public void MakeNewThumbnail(AssetBase asset)
		{
			if (asset.ThumbnailImage != null)
			{
				asset.DisposeThumbnail(true);
			}
			MakeThumbnailAndSaveEXIF(asset);
			UpdatedThumbnail(asset);
			if (ThumbnailUpdated != null)
			{
				TrayEventArgs newEvent = new TrayEventArgs();
				newEvent.Asset = asset;
				ThumbnailUpdated(this, newEvent);
			}
		}	// public void MakeNewThumbnail( AssetBase asset )


		/// <summary>
		/// Generates a 160x160 thumbnail and copies what the generator read from the file into the
		/// asset and the catalog: audio and support flags, the EXIF original date, GPS, caption and
		/// keywords. The generator's values are static and are read straight after the call that
		/// produced them. Catalog writes need a positive catalog ID.
		/// </summary>
		private void MakeThumbnailAndSaveEXIF(AssetBase asset)
		{
			asset.ThumbnailImage = GenerateThumbnail.GenerateThumbnailInForeground ( asset.PathName, 160, 160 );
			if ( asset.ThumbnailImage == null )
				return;

			if ( asset is StillImageAsset )
			{
				( ( IXVEVO.CUE.Gallery.Asset.StillImageAsset )( asset ) ).HasAudio = GenerateThumbnail.HasAudio;
			}
			if ( asset is VideoAsset )
			{
				( ( IXVEVO.CUE.Gallery.Asset.VideoAsset )( asset ) ).IsSupported = GenerateThumbnail.FileTypeIsSupported;
			}

			// EXIF...
			if ( (GenerateThumbnail.EXIFDateTimeOriginal != null) && (asset.CatalogID > 0) )
			{
				try
				{
					DateTime dto = ImageManager.Util.CommentDate ( GenerateThumbnail.EXIFDateTimeOriginal );

					// Only set the metadata if the value has changed...
					DateTime dtoCurrent;
					try
					{
						dtoCurrent = (DateTime) ImageManager.ImageManager.GetImageData( ImageManager.ImageManager.ImageTagRead.EXIFDateTimeOriginal, asset.CatalogID );
					}
					catch
					{
						// If the stored date cannot be read, "now" is the comparison value, so the
						// file's date is written unless it happens to equal the current time.
						dtoCurrent = DateTime.Now;
					}

					if ( dto.CompareTo( dtoCurrent ) != 0 )
					{
						ImageManager.ImageManager.SetImageData
							(ImageManager.ImageManager.ImageTagModify.EXIFdtExifDTOrg, asset.CatalogID, dto);
					
					}
				}
				catch
				{
				}
			}

			// GPS is written only when all four latitude and longitude parts are present; they are
			// packed into one value before the write.
			if ( ( GenerateThumbnail.EXIFGPSLatitude != null ) && 
				 ( GenerateThumbnail.EXIFGPSRefLatitude != null ) && 
				 ( GenerateThumbnail.EXIFGPSLongitude != null ) && 
				 ( GenerateThumbnail.EXIFGPSRefLongitude != null ) &&
				 ( asset.CatalogID > 0 ) )
			{
				try
				{
					long numerator;
					long denominator;
					ImageManager.Util.CommentGPS ( GenerateThumbnail.EXIFGPSLongitude, GenerateThumbnail.EXIFGPSRefLongitude, GenerateThumbnail.EXIFGPSLatitude, GenerateThumbnail.EXIFGPSRefLatitude, out numerator, out denominator );
					ulong packed = ImageManager.Util.CombineGPSValues ( numerator, denominator );
					ImageManager.ImageManager.SetImageData
						(ImageManager.ImageManager.ImageTagModify.EXIFGps, asset.CatalogID, packed );
				}
				catch
				{
				}
			}

			if ( GenerateThumbnail.EXIFUserComment != null )
			{
				if ( asset.CatalogID > 0 )
				{
					// Caption and keywords embedded in the user comment are imported only when
					// keyword reading from EXIF is enabled. Each keyword is created if needed and
					// assigned.
					if ( ImageManager.EXIF.ReadWriteKeywordsInEXIF )
					{
						try
						{
							string szCaption = string.Empty;
							string[] listKeywords = new string[0];
							short j = 0;

							ImageManager.EXIF.ReadIZCaptionKeywords( GenerateThumbnail.EXIFUserComment, out szCaption, out listKeywords );
							if ( szCaption.Length > 0 )
							{
								ImageManager.ImageManager.SetImageData
									(ImageManager.ImageManager.ImageTagModify.EXIFUserComment, asset.CatalogID, szCaption, true );
							}

							for ( int x = 0; x < listKeywords.Length; ++x )
							{
								j = ImageManager.Keywords.CreateNewKeyword( listKeywords[ x ] );
								ImageManager.Keywords.AssignKeyword( asset.CatalogID, j, true );
							}

						}
						catch
						{
						}

					}
				}
			}
		}

		/// <summary>
		/// When recovery completes, files may have changed on disk, so cached thumbnails are
		/// checked again.
		/// </summary>
		public void DigitalNegative_Recovering( object sender, DigitalNegative.RecoveringEventArgs e )
		{
			if ( e.EventType == DigitalNegative.RecoveringEventTypes.Completed )
			{
				this.VerifyAllThumbnailsUpToDate();
			}
		}	// DigitalNegative_Recovering


		/// <summary>
		/// Disposes the thumbnail of every tray file whose cached thumbnail is out of date and
		/// removes files that have vanished. The redisplay then queues regeneration through the
		/// timer. It does nothing when the thumbnail cache is disabled.
		/// </summary>
		public void VerifyAllThumbnailsUpToDate()
		{
			bool staleFound = false;

			if ( !( IXVEVO.CUE.Gallery.Thumbnails.GenerateThumbnail.CacheEnabled ) )
			{
				return;
			}

			AssetList deleted = new AssetList();

			Application.DoEvents();
			Cursor saveCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			for (int x = 0; x < _ItemTrayFileList.Count; x++)
			{
				ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[x];
				if (itf.Asset.ThumbnailImage != null &&
					!IXVEVO.CUE.Gallery.Thumbnails.GenerateThumbnail.IsCachedThumbnailUpToDate(itf.Asset.PathName))
				{
					if ( File.Exists( itf.Asset.PathName ) == false )
					{
						deleted.Add( itf.Asset );
					}
					staleFound = true;
					itf.Asset.DisposeThumbnail(true);
					if (ThumbnailUpdated != null)
					{
						TrayEventArgs newEvent = new TrayEventArgs();
						newEvent.Asset = itf.Asset;
						ThumbnailUpdated(this, newEvent);
					}
				}
			}

			// Files are collected and removed after the loop, since removing inside it would shift
			// the indices being walked.
			if ( deleted.Count != 0 )
				RemoveItem( deleted );

			if (staleFound)
			{
				DisplayThumbnails();
			}
			Cursor.Current = saveCursor;
		}	// public void VerifyAllThumbnailsUpToDate()


		/// <summary>
		/// Clearing the panel's image makes DisplayThumbnails see a mismatch and rebind the asset's
		/// current thumbnail.
		/// </summary>
		public void UpdatedThumbnail(AssetBase asset)
		{
			int i = FindFile(asset);
			if (i != -1)
			{
				ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[i];
				if (itf.itp != null)
				{
					itf.itp.pb.LEADImage = null;
					DisplayThumbnails();
				}
			}
		}	// public void UpdatedThumbnail(AssetBase asset)


		/// <summary>
		/// Sizes the pool to the number of whole slots that fit plus two, to cover partly visible
		/// slots at both edges. For example, 400 pixels with 63-pixel slots gives 6 + 2 = 8 panels.
		/// New panels are wired to the shared handlers; surplus panels are removed from the end and
		/// disposed.
		/// </summary>
		private void AdjustPanelCount()
		{
			int desired = _TrayItemPanel.Width / (_PanelWidthHeight + _BetweenSpacing);
			desired += 2;

			while (_ItemTrayPanelList.Count < desired)
			{
				ItemTrayPanel itp = 
					new ItemTrayPanel(_PanelWidthHeight, _PictureBoxWidthHeight);
				
				itp.pl.DragOver += _TrayDragOverHandler;
				itp.pb.DragOver += _TrayDragOverHandler;
				
				itp.pl.DragDrop += _TrayDragDropHandler;
				itp.pb.DragDrop += _TrayDragDropHandler;

				itp.pl.AllowDrop = true;
				itp.pb.AllowDrop = true;

				itp.pl.MouseDown += _TrayMouseDownHandler;
				itp.pb.MouseDown += _TrayMouseDownHandler;
				itp.heldIcon.MouseDown += _TrayMouseDownHandler;

				itp.pl.MouseUp += _TrayMouseUpHandler;
				itp.pb.MouseUp += _TrayMouseUpHandler;
				itp.heldIcon.MouseUp += _TrayMouseUpHandler;

				itp.pl.DoubleClick += _TrayImageDoubleClickedHandler;
				itp.pb.DoubleClick += _TrayImageDoubleClickedHandler;
				itp.heldIcon.DoubleClick += _TrayImageDoubleClickedHandler;

				itp.pl.MouseMove += _TrayMouseMoveHandler;
				itp.pb.MouseMove += _TrayMouseMoveHandler;
				itp.heldIcon.MouseMove += _TrayMouseMoveHandler;
				
				itp.pl.ContextMenu = _ContextMenu;

				itp.shadowPanel.BackColor = _ColorShadow;

				_ItemTrayPanelList.Add(itp);
				_TrayItemPanel.Controls.Add(itp.pl);
				// The shadow is added after the outer panel, and BringToFront puts the outer panel
				// back on top so the shadow shows only at its offset edge.
				_TrayItemPanel.Controls.Add(itp.shadowPanel);

				itp.pl.BringToFront();
			}
			while (_ItemTrayPanelList.Count > desired)
			{
				ItemTrayPanel itp = (ItemTrayPanel)_ItemTrayPanelList[_ItemTrayPanelList.Count - 1];
				_ItemTrayPanelList.Remove(itp);
				_TrayItemPanel.Controls.Remove(itp.pl);
				_TrayItemPanel.Controls.Remove(itp.shadowPanel);
				itp.pl.Dispose();
				itp.shadowPanel.Dispose();
				itp = null;
			}
		}	// private void AdjustPanelCount()


		private void TrayItemPanel_Resize(object sender, EventArgs e)
		{
			// Width 0 (for example while the tray is hidden) would shrink the pool to two panels,
			// so it is ignored.
			if (_TrayItemPanel.Width == 0)
			{
				return;
			}
			int origCount = _ItemTrayPanelList.Count;
			AdjustPanelCount();
			if (origCount != _ItemTrayPanelList.Count)
			{
				DisplayThumbnails();
			}
		}	// private void TrayItemPanel_Resize(object sender, EventArgs e)


		/// <summary>
		/// If the selected slot is off-screen, scrolls so it sits roughly mid-view. For example,
		/// selection 10 with 63-pixel slots gives itemPos = 640, and with a 400-pixel view it
		/// scrolls to 640 + 58 - 200 = 498.
		/// </summary>
		private void MakeCurrentVisible()
		{
			if (_CurrentSelection == -1 ||
				_CurrentSelection >= _ItemTrayFileList.Count)
			{
				return;
			}
			int itemPos = _CurrentSelection * (_PanelWidthHeight + _BetweenSpacing) + _LeftSpacing;

			if (itemPos + _PanelWidthHeight - _BetweenSpacing + _TrayItemPanel.AutoScrollPosition.X >= _TrayItemPanel.Width ||
				itemPos + _TrayItemPanel.AutoScrollPosition.X < 0)
			{
				_TrayItemPanel.AutoScrollPosition = 
					new Point(itemPos + _PanelWidthHeight - _TrayItemPanel.Width / 2, 0);
			}
		}	// private void MakeCurrentVisible()


		/// <summary>
		/// Only scrolled trays (more files than panels) recycle panels. It works out the first
		/// visible file from the scroll offset and, when that changes, rebinds the pool.
		/// </summary>
		private void TrayItemPanel_Paint(object sender, PaintEventArgs e)
		{
			if (_ItemTrayFileList.Count <= _ItemTrayPanelList.Count)
			{
				return;
			}

			int newFirst;
			if (_LeftSpacing < -_TrayItemPanel.AutoScrollPosition.X)
			{
				// For example, a scroll offset of -200 with 63-pixel slots gives (200 - 10) / 63 =
				// 3.
				newFirst = (-_TrayItemPanel.AutoScrollPosition.X - _LeftSpacing) / 
					(_PanelWidthHeight + _BetweenSpacing);
			}
			else
			{
				newFirst = 0;
			}

			if (newFirst != _FirstFileShowing)
			{
				// On a one-step scroll, the panel that left one end moves to the other, so panels
				// keep left-to-right order and most of them keep their images. A bigger jump just
				// rebinds in place.
				if (newFirst == _FirstFileShowing + 1)
				{
					ItemTrayPanel itp = (ItemTrayPanel)_ItemTrayPanelList[0];
					_ItemTrayPanelList.RemoveAt(0);
					_ItemTrayPanelList.Add(itp);
				}
				else if (newFirst == _FirstFileShowing - 1)
				{
					ItemTrayPanel itp = (ItemTrayPanel)_ItemTrayPanelList[_ItemTrayPanelList.Count - 1];
					_ItemTrayPanelList.RemoveAt(_ItemTrayPanelList.Count - 1);
					_ItemTrayPanelList.Insert(0, itp);
				}
				_FirstFileShowing = newFirst;
				DisplayThumbnails();
			}
		}	// private void TrayItemPanel_Paint(object sender, PaintEventArgs e)


		/// <summary>
		/// Returns the factor that shrinks an image to fit the box, keeping its aspect ratio, and
		/// never enlarges it. For example, a 160x120 image in a 56x56 box gives min(0.35, 0.467) =
		/// 0.35, so 56x42; a 40x30 image gives 1.
		/// </summary>
		private float GetScaleFactor(int iBoxWidth, int iBoxHeight, int iImageWidth, int iImageHeight)
		{
			float wf = 1.0F;
			float hf = 1.0F;
			if (iImageWidth > iBoxWidth)
			{
				wf = (float)iBoxWidth/(float)iImageWidth;
			}
			if (iImageHeight > iBoxHeight)
			{
				hf = (float)iBoxHeight/(float)iImageHeight;
			}
			float f;
			if (wf < hf)
			{
				f = wf;
			}
			else
			{
				f = hf;
			}
			return f;
		}	// private float GetScaleFactor(int iBoxWidth, int iBoxHeight, int iImageWidth, int iImageHeight)


		/// <summary>
		/// Binds pool panel x to file (first visible file + x), sizing, decorating and showing it,
		/// and hides panels past the last file. Files outside the pool's range get their panel link
		/// cleared. Files without thumbnails widen the pending range the timer fills.
		/// </summary>
		private void DisplayThumbnails()
		{
			// A scroll since the range was recorded makes that range stale, so it is dropped and
			// rebuilt from the files bound below.
			if (_GenerateThumbnailFirstFileShowing != _FirstFileShowing)
			{
				_GenerateThumbnailFirstIndex = -1;
				_GenerateThumbnailLastIndex  = -1;
			}
			_GenerateThumbnailFirstFileShowing = _FirstFileShowing;
            
			ItemTray.ItemTrayPanel itp;
			ItemTrayFile itf;
			float scaleFactor;

			int filesIndex;
			if (_LeftSpacing < -_TrayItemPanel.AutoScrollPosition.X)
			{
				filesIndex = (-_TrayItemPanel.AutoScrollPosition.X - _LeftSpacing) / 
					(_PanelWidthHeight + _BetweenSpacing);
			}
			else
			{
				filesIndex = 0;
			}
			// When every file fits, there is no scrolling, so binding starts at the first file.
			if (_ItemTrayFileList.Count <= _ItemTrayPanelList.Count)
			{
				filesIndex = 0;
			}
			// Files scrolled off before the first panel have no panel either.
			for (int x = 0; x < filesIndex && x < _ItemTrayFileList.Count; x++)
			{
				((ItemTrayFile)_ItemTrayFileList[x]).itp = null;
			}

			_TrayItemPanel.SuspendLayout();
			for (int x = 0; x < _ItemTrayPanelList.Count; x++)
			{
				bool needToRelayout = false;
				itp = (ItemTrayPanel)_ItemTrayPanelList[x];
				itp.itfIndex = -1;
				if (filesIndex < _ItemTrayFileList.Count)
				{
					itf = (ItemTrayFile)_ItemTrayFileList[filesIndex];
					itp.itfIndex = filesIndex;
					// Resizes only when the bound image changes. A missing thumbnail gets a
					// full-size blank box.
					if (itp.pb.LEADImage != itf.Asset.ThumbnailImage)
					{
						needToRelayout = true;
						itp.pb.LEADImage = itf.Asset.ThumbnailImage;
						if (itp.pb.LEADImage != null)
						{
							itp.pb.SuspendLayout();
							scaleFactor = GetScaleFactor(_PictureBoxWidthHeight + 2, _PictureBoxWidthHeight + 2, 
								itp.pb.LEADImage.Width, itp.pb.LEADImage.Height);
							itp.pb.Width  = (int)(itp.pb.LEADImage.Width * scaleFactor);
							itp.pb.Height = (int)(itp.pb.LEADImage.Height * scaleFactor);
							itp.pb.ResumeLayout();
						}
						else
						{
							itp.pb.Width  = _PictureBoxWidthHeight;
							itp.pb.Height = _PictureBoxWidthHeight;
						}
					}
					else if (itf.Asset.ThumbnailImage == null)
					{
						needToRelayout = true;
						itp.pb.Width  = _PictureBoxWidthHeight;
						itp.pb.Height = _PictureBoxWidthHeight;
					}
					if (itf.Asset.ThumbnailImage == null)
					{
						if (_GenerateThumbnailFirstIndex == -1)
						{
							_GenerateThumbnailFirstIndex = filesIndex;
							_GenerateThumbnailLastIndex  = filesIndex;
						}
						else if (_GenerateThumbnailLastIndex < filesIndex)
						{
							_GenerateThumbnailLastIndex = filesIndex;
						}
					}
					// Video files get an overlay icon inside the picture box; a reused panel drops
					// an overlay left over from a previous file.
					if (itf.Asset is VideoAsset)
					{
						if (itp.hoverIcon == null && _VideoImage != null)
						{
							itp.hoverIcon = new TransparentLbl();
							itp.hoverIcon.Image = _VideoImage;
							itp.hoverIcon.Height = _VideoImage.Height;
							itp.hoverIcon.Width = _VideoImage.Width;
							itp.pb.Controls.Add(itp.hoverIcon);
							needToRelayout = true;
						}
					}
					else
					{
						if (itp.hoverIcon != null)
						{
							itp.hoverIcon.Dispose();
							itp.hoverIcon = null;
						}
					}

					bool v = itp.heldIcon.Visible;
					if(_DisplayHeldIcon && itf.Held && _HeldImage != null)
					{
						itp.heldIcon.Visible = true;
					} else {
						itp.heldIcon.Visible = false;
					}
					// Showing the held icon needs a relayout to position it; hiding it does not.
					if (itp.heldIcon.Visible && v == false)
					{
						needToRelayout = true;
					}

					if (itp.heldIcon.Image == null && _HeldImage != null)
					{
						itp.heldIcon.Image = _HeldImage;
						itp.heldIcon.Height = _HeldImage.Height;
						itp.heldIcon.Width = _HeldImage.Width;
					}

					if (needToRelayout)
					{
						RelayoutPanels(itp);
					}
					_ToolTip.SetToolTip(itp.pb, itf.Tooltip);
					_ToolTip.SetToolTip(itp.pl, itf.Tooltip);

					itp.pl.Visible = true;
					itp.shadowPanel.Visible = true;
					itp.pb.Refresh();
					itp.itf = itf;
					// The panel and the file link to each other. Files before and past the pool's
					// range get their itp cleared, so a non-null itp means the file is on a panel
					// right now.
					itf.itp = itp;
				}
				else
				{
					itp.pl.Visible = false;
					itp.shadowPanel.Visible = false;
					itp.pb.LEADImage = null;
					itp.itf = null;
				}
				filesIndex++;
			}
			for (int x = filesIndex; x < _ItemTrayFileList.Count; x++)
			{
				((ItemTrayFile)_ItemTrayFileList[x]).itp = null;
			}
			// Refreshes the end marker for the current count and scroll offset.
			AddBottomPanel();
			_TrayItemPanel.ResumeLayout();
		}	// DisplayThumbnails()


		/// <summary>
		/// Sizes and places one panel for its file index. Selected: a 2-pixel border in the
		/// selection color and a shadow shrunk to 1x1. Otherwise: a 1-pixel white border over a
		/// same-size shadow offset by one pixel. The panel is centered in its slot; for example,
		/// unselected with a 54x40 picture box at index 2 and no scroll: Left = 136 + 2 = 138, Top
		/// = 1 + 9 = 10.
		/// </summary>
		private void RelayoutPanels(ItemTrayPanel itp)
		{
			if (itp.itfIndex == _CurrentSelection)
			{
				itp.pbPanel.Top = _SelectedBorderSize;
				itp.pbPanel.Left = _SelectedBorderSize;
				// The border is subtracted only when pbPanel is already bigger than the border;
				// otherwise pbPanel takes the picture box size.
				if (itp.pbPanel.Width > _SelectedBorderSize && 
					itp.pbPanel.Height > _SelectedBorderSize)
				{
					itp.pbPanel.Width = itp.pb.Width - _SelectedBorderSize;
					itp.pbPanel.Height = itp.pb.Height - _SelectedBorderSize;
				}
				else
				{
					itp.pbPanel.Width = itp.pb.Width;
					itp.pbPanel.Height = itp.pb.Height;
				}
				itp.pl.Width = itp.pbPanel.Width + 2 * _SelectedBorderSize;
				itp.pl.Height = itp.pbPanel.Height + 2 * _SelectedBorderSize;

				itp.shadowPanel.Size = new System.Drawing.Size(1,1);

				itp.pl.BackColor = _ColorSelectedBorder;
			} 
			else
			{
				itp.pbPanel.Top = _UnselectedBorderSize;
				itp.pbPanel.Left = _UnselectedBorderSize;
				if (itp.pbPanel.Width > 2 * _UnselectedBorderSize && 
					itp.pbPanel.Height > 2 * _UnselectedBorderSize)
				{
					itp.pbPanel.Width = itp.pb.Width - 2 * _UnselectedBorderSize;
					itp.pbPanel.Height = itp.pb.Height - 2 * _UnselectedBorderSize;
				}
				else
				{
					itp.pbPanel.Width = itp.pb.Width;
					itp.pbPanel.Height = itp.pb.Height;
				}
				itp.pl.Width = itp.pbPanel.Width + 2 * _UnselectedBorderSize;
				itp.pl.Height = itp.pbPanel.Height + 2 * _UnselectedBorderSize;
				itp.shadowPanel.Size = itp.pl.Size;
				itp.pl.BackColor = _ColorUnselectedIdle;
			}
			int panelStart;
			panelStart = _LeftSpacing + itp.itfIndex * 
				(_PanelWidthHeight + _BetweenSpacing) + _TrayItemPanel.AutoScrollPosition.X;
			if (_PanelWidthHeight > itp.pl.Width)
			{
				itp.pl.Left = panelStart + (_PanelWidthHeight - itp.pl.Width) / 2;
			}
			else
			{
				itp.pl.Left = panelStart;
			}
			if (_PanelWidthHeight > itp.pl.Height)
			{
				itp.pl.Top = _TopSpacing + (_PanelWidthHeight - itp.pl.Height) / 2;
			}
			else
			{
				itp.pl.Top = _TopSpacing;
			}
			itp.shadowPanel.Top = itp.pl.Top + _UnselectedBorderSize;
			itp.shadowPanel.Left = itp.pl.Left + _UnselectedBorderSize;
			// The video overlay sits in the bottom-right corner and the held icon in the
			// bottom-left corner.
			if (itp.hoverIcon != null)
			{
				itp.hoverIcon.Location = 
					new System.Drawing.Point(itp.pbPanel.Width - 
					itp.hoverIcon.Image.Width, itp.pbPanel.Height - 
					itp.hoverIcon.Image.Height);
			}
			if (itp.heldIcon.Image != null)
			{
				itp.heldIcon.Location =
					new Point(0,
					itp.pbPanel.Height - itp.heldIcon.Image.Height);
			}
		}	// RelayoutPanels(ItemTrayPanel itp)


		/// <summary>
		/// Replaces the end marker with a new 1x1 panel just past the last slot, so AutoScroll's
		/// range covers every file. For example, 10 files with 63-pixel slots put it at 640 plus
		/// the scroll offset, shown only when that exceeds the view width.
		/// </summary>
		private void AddBottomPanel()
		{
			if (_TrayItemPanel.Controls.Contains(_ScrollPanel))
			{
				_TrayItemPanel.Controls.Remove(_ScrollPanel);
				_ScrollPanel.Dispose();
				_ScrollPanel = new Panel();
			}
			if (_LeftSpacing + (_PanelWidthHeight + _BetweenSpacing) * _ItemTrayFileList.Count >
				_TrayItemPanel.Width)
			{
				int left = (_LeftSpacing + _ItemTrayFileList.Count * 
					(_PanelWidthHeight + _BetweenSpacing) + 
					_TrayItemPanel.AutoScrollPosition.X);
				_ScrollPanel.Top = 2;
				_ScrollPanel.Left = left;
				_ScrollPanel.Width = 1;
				_ScrollPanel.Height = 1;
				_ScrollPanel.BackColor = Color.Black;

				_ScrollPanel.Visible = true;
				_TrayItemPanel.Controls.Add(_ScrollPanel);

				// On Win32Windows platforms, a Left that did not take the large value is clamped
				// to 32700.
				if (_ScrollPanel.Left != left && left > 32700 && 
					Environment.OSVersion.Platform == PlatformID.Win32Windows)
				{
					_ScrollPanel.Left = 32700;
				}
			}
		}	// private void AddBottomPanel()


		private bool SendToExists()
		{
			IXVEVO.CUE.SendTo.SendTo s = new IXVEVO.CUE.SendTo.SendTo();
			return s != null && s.SendToInstalled ();
		}	// private bool SendToExists()


		/// <summary>
		/// Rebuilds the context menu's state before it opens. It applies the MenuItemControl flags,
		/// enables rotate only if some file can rotate, syncs the keyword submenus with the keyword
		/// store, and sets the Favorites check mark.
		/// </summary>
		private void _ContextMenu_Popup(object sender, EventArgs e)
		{
			_RevertToOriginalMenuItem.Visible = false;

			// Every action is off when the tray is empty. Otherwise each action follows its
			// MenuItemControl flag; Rotate also needs an item that can rotate (below).
			bool disable = (_ItemTrayFileList.Count == 0);

			// Each action needs a non-empty tray and its enable flag.
			_ClearMenuItem.Enabled = 
				!disable && _TrayMenuItemControl[(int)TrayMenuItems.Clear];

			_ClearAllMenuItem.Enabled = 
				!disable && _TrayMenuItemControl[(int)TrayMenuItems.ClearAll];

			_RotateAllLeftMenuItem.Enabled = false;

			_RotateAllRightMenuItem.Enabled = false;

			_CopyAllMenuItem.Enabled = 
				!disable && _TrayMenuItemControl[(int)TrayMenuItems.CopyAll];

			_DeleteAllMenuItem.Enabled = 
				!disable && _TrayMenuItemControl[(int)TrayMenuItems.DeleteAll];

			_RenameAllMenuItem.Enabled = 
				!disable && _TrayMenuItemControl[(int)TrayMenuItems.RenameAll];

			_ResizeAllMenuItem.Enabled = 
				!disable && _TrayMenuItemControl[(int)TrayMenuItems.ResizeAll];

			_SetImageDateAndTimeMenuItem.Enabled = 
				!disable && _TrayMenuItemControl[(int)TrayMenuItems.SetImageDateAndTime];

			_ShiftImageDateAndTimeMenuItem.Enabled = 
				!disable && _TrayMenuItemControl[(int)TrayMenuItems.ShiftImageDateAndTime];

			_RevertToOriginalMenuItem.Enabled =
				!disable && _TrayMenuItemControl[(int)TrayMenuItems.RevertToOriginal];

			// An empty tray removes the keyword submenus; they are re-added at the end once
			// Keywords is enabled again.
			if (disable)
			{
				this._KeywordsMenuItem.MenuItems.Remove(_AssignKeywordMenuItem);
				this._KeywordsMenuItem.MenuItems.Remove(_AssignMultipleMenuItem);
				this._KeywordsMenuItem.MenuItems.Remove(_RemoveKeywordMenuItem);
				this._KeywordsMenuItem.MenuItems.Remove(_RemoveMultipleMenuItem);
			}
			_KeywordsMenuItem.Enabled = 
				!disable && _TrayMenuItemControl[(int)TrayMenuItems.Keywords];

			_SendToMenuItem.Enabled = 
				!disable && _TrayMenuItemControl[(int)TrayMenuItems.SendTo];

			_FavoritesMenuItem.Enabled = 
				!disable && _TrayMenuItemControl[(int)TrayMenuItems.Favorites];

			// Initialize the checked value to false.
			_FavoritesMenuItem.Checked = false;

			if (_TestedForSendTo == false)
			{
				_TestedForSendTo = true;

				try
				{
					this._SendToMenuItem.Visible = this.SendToExists();
				}
				catch
				{
					this._SendToMenuItem.Visible = false;
				}
			}

			// Rotate is enabled only if at least one file implements IRotateFlippable; the flags
			// still apply.
			for (int x = 0; x < _ItemTrayFileList.Count; x++)
			{
				ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[x];
				IRotateFlippable r = itf.Asset as IRotateFlippable;
				if (r != null)
				{
					this._RotateAllLeftMenuItem.Enabled = 
						this._TrayMenuItemControl[(int)TrayMenuItems.RotateAllLeft];
					this._RotateAllRightMenuItem.Enabled = 
						this._TrayMenuItemControl[(int)TrayMenuItems.RotateAllRight];
				}
			}
			if (_KeywordsMenuItem.Enabled)
			{
				MenuItem collectionMenuItem = null;
				string[] collectionMenuKeywords = ImageManager.Keywords.GetKeywordTitles();

				// Entry 0 of the assign submenu is "new keyword", so a matching menu has one more
				// entry than there are titles. Any count or text mismatch rebuilds both the assign
				// and the remove lists.
				bool rebuildCollectionMenu = 
					(collectionMenuKeywords.Length + 1 !=
					_AssignKeywordMenuItem.MenuItems.Count);

				int i = 0;
				for (int j = 1; i < collectionMenuKeywords.Length && !rebuildCollectionMenu;
						 i++, j++)
				{
					if (j >= _AssignKeywordMenuItem.MenuItems.Count)
					{
						rebuildCollectionMenu = true;
						break;
					}
					collectionMenuItem = _AssignKeywordMenuItem.MenuItems[j];
					collectionMenuItem.Visible = true;
					if (String.Compare(collectionMenuItem.Text, collectionMenuKeywords[i],
						false, CultureInfo.InvariantCulture) == 0)
					{
						continue;
					}
					rebuildCollectionMenu = true;
					break;
				}
				if (rebuildCollectionMenu)
				{
					_AssignKeywordMenuItem.MenuItems.Clear();
					_AssignKeywordMenuItem.MenuItems.Add(_NewKeywordMenuItem);

					_RemoveKeywordMenuItem.MenuItems.Clear();
					for (i = 0; i < collectionMenuKeywords.Length; i++)
					{
						collectionMenuItem = 
							new MenuItem(collectionMenuKeywords[i],
							new System.EventHandler(this._AssignKeywords_Click));

						this._ContextMenu.SetOwnerDrawHooks(collectionMenuItem);

						_AssignKeywordMenuItem.MenuItems.Add(collectionMenuItem);


						collectionMenuItem = 
							new MenuItem(collectionMenuKeywords[i], 
							new System.EventHandler(this._RemoveKeyword_Click));


						this._ContextMenu.SetOwnerDrawHooks(collectionMenuItem);


						this._RemoveKeywordMenuItem.MenuItems.Add(collectionMenuItem);
					}
				}

				for (int x = 1; x < _AssignKeywordMenuItem.MenuItems.Count; x++)
				{
					collectionMenuItem = _AssignKeywordMenuItem.MenuItems[x];
					collectionMenuItem.Enabled = true;
				}
				for (int x = 0; x < _RemoveKeywordMenuItem.MenuItems.Count; x++)
				{
					collectionMenuItem = _RemoveKeywordMenuItem.MenuItems[x];
					// With several files, every remove entry is enabled. With one file they start
					// disabled and the loop below enables only that file's keywords.
					collectionMenuItem.Enabled = (_ItemTrayFileList.Count != 1);
				}
				_RemoveKeywordMenuItem.Enabled = true;
				_RemoveMultipleMenuItem.Enabled = true;
				string[] keys = null;
				if (_ItemTrayFileList.Count == 1)
				{
					keys = ImageManager.Keywords.GetKeywordStringsForImage
						(((ItemTrayFile)_ItemTrayFileList[0]).Asset.CatalogID);

					if (keys == null)
					{
						_RemoveKeywordMenuItem.Enabled = false;
						_RemoveMultipleMenuItem.Enabled = false;
						_FavoritesMenuItem.Checked = false;
					}
					else
					{
						// Find out if the image has got this keyword.
						bool bFavFound = false;
						for (i = 0; i < keys.Length; i++)
						{
							if ( ! bFavFound )
							{
								if ( keys[i] == Keywords.KeywordFavorites )
								{
									bFavFound = true;
								}
							}

							int x;
							// For a single file, keywords it already has are greyed out under
							// assign and enabled under remove.
							for (x = 1; x < _AssignKeywordMenuItem.MenuItems.Count; x++)
							{
								collectionMenuItem = _AssignKeywordMenuItem.MenuItems[x];
								if (String.Compare(collectionMenuItem.Text, keys[i],
									false, CultureInfo.InvariantCulture) == 0)
								{
									collectionMenuItem.Enabled = false;
									break;
								}
							}
							for (x = 0; x < _RemoveKeywordMenuItem.MenuItems.Count; x++)
							{
								collectionMenuItem = _RemoveKeywordMenuItem.MenuItems[x];
								if (String.Compare(collectionMenuItem.Text, keys[i],
									false, CultureInfo.InvariantCulture) == 0)
								{
									collectionMenuItem.Enabled = true;
									break;
								}
							}
						}

						if ( bFavFound )
						{
							_FavoritesMenuItem.Checked = true;
						} 
						else
						{
							_FavoritesMenuItem.Checked = false;
						}
					}
				}
			}

			{
				// Checks Favorites only if every file's comma-joined keyword string contains the
				// favorites keyword. The loop stops at the first file without it. An empty tray or
				// a file with no keywords leaves it unchecked. This overrides the single-file
				// result above.
				bool itemWithoutFavorite = false;
				bool noItemWithFavorite = true;
				System.Text.StringBuilder keys = new System.Text.StringBuilder();

				for (int ind = 0; ind < _ItemTrayFileList.Count; ++ind)
				{
					keys.Length = 0;
					string[] itemKeywords = IXVEVO.CUE.Gallery.ImageManager.Keywords.GetKeywordStringsForImage
						(((ItemTrayFile)_ItemTrayFileList[ind]).Asset.CatalogID);
					
					if ( itemKeywords == null )
					{
						itemWithoutFavorite = true;
						break;
					} 
					else
					{
						for ( int i = 0; i < itemKeywords.Length; i++ )
						{
							keys.Append(itemKeywords[i]);
							keys.Append(",");
						}

						if ( keys.ToString().IndexOf(Keywords.KeywordFavorites) != -1 )
						{
							noItemWithFavorite = false;
						} 
						else
						{
							itemWithoutFavorite = true;
						}

						if ( noItemWithFavorite ) 
							break;
						if ( itemWithoutFavorite )
							break;
					}
				}
				
				if ( itemWithoutFavorite )
				{
					_FavoritesMenuItem.Checked = false;
				} 
				else
				{
					if ( noItemWithFavorite )
					{
						_FavoritesMenuItem.Checked = false;
					} 
					else
					{
						_FavoritesMenuItem.Checked = true;
					}
				}
			}


			if (_KeywordsMenuItem.Enabled)
			{
				if (!this._KeywordsMenuItem.MenuItems.Contains(this._AssignKeywordMenuItem))
				{
					this._KeywordsMenuItem.MenuItems.Add(this._AssignKeywordMenuItem);
				}
				if (!this._KeywordsMenuItem.MenuItems.Contains(this._AssignMultipleMenuItem))
				{
					_KeywordsMenuItem.MenuItems.Add(this._AssignMultipleMenuItem);
				}
				if (!this._KeywordsMenuItem.MenuItems.Contains(this._RemoveKeywordMenuItem))
				{
					this._KeywordsMenuItem.MenuItems.Add(this._RemoveKeywordMenuItem);
				}
				if (!this._KeywordsMenuItem.MenuItems.Contains(this._RemoveMultipleMenuItem))
				{
					this._KeywordsMenuItem.MenuItems.Add(this._RemoveMultipleMenuItem);
				}
			}
		}	// _ContextMenu_Popup(object sender, EventArgs e)


		/// <summary>
		/// The clicked menu item's text is taken as the keyword to assign.
		/// </summary>
		private void _AssignKeywords_Click(object sender, EventArgs e)
		{
			MenuItem mi = null;
			try
			{
				mi = (MenuItem)sender;
			}
			catch
			{
			}

			if (mi != null)
			{
				Application.DoEvents();
				this.AssignKeywords( mi.Text );
			}
		}	// private void _AssignKeywords_Click(object sender, EventArgs e)


		/// <summary>
		/// Treats removable, network and CD-ROM drives as non-local; keyword assignment skips files
		/// on them.
		/// </summary>
		private bool IsRemoteOrCDROM( AssetBase asset )
		{
			String root = System.IO.Path.GetPathRoot(asset.PathName);
			int drivetype = NativeKernel32.GetDriveType( root );
			switch ( drivetype )
			{
				case ((int) DriveTypes.DRIVE_REMOVABLE):
				case ((int) DriveTypes.DRIVE_REMOTE):
				case ((int) DriveTypes.DRIVE_CDROM):
					return true;
						
				case ((int) DriveTypes.DRIVE_FIXED):
				default:
					break;
			}                    

			return false;
		}	


		private void AssignKeywords(string keyword)
		{
			string[] keywordList = new string[1];
			keywordList[0] = keyword;

			AssignKeywords( keywordList );
		}	// private void AssignKeywords(string keyword)


		/// <summary>
		/// Assigns each keyword to every tray file on a local drive and then shows one summary
		/// message. Files on non-local drives are skipped and, if there are any, a warning replaces
		/// the success message. ThumbnailUpdated fires for every file, skipped ones included.
		/// </summary>
		private void AssignKeywords(string[] keywordList)
		{
			if (_ItemTrayFileList == null || _ItemTrayFileList.Count == 0 ||
				keywordList == null || keywordList.Length == 0)
			{
				return;
			}

			bool gotCDOrRemoteDevice = false;
			Cursor saveCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			ProgressDialog pd = null;
			long startTicks = DateTime.Now.Ticks;
			ImageManager.ImageManager.MergeDisplayUpdates();
			for (int x = 0; x < _ItemTrayFileList.Count; x++)
			{
				// The cost is estimated only while at most a quarter of the files are done, so
				// trays under four files never show progress. For example, 10 files in 2000 ms is
				// 200 ms per file, and for 100 files the estimate is 20000 ms, over 5000, so the
				// dialog opens.
				if (pd == null && x > 0 && x <= _ItemTrayFileList.Count / 4)
				{
					long msPerFile = 1;
					long msTotalEstimate = 1;
					try
					{
						msPerFile = ((DateTime.Now.Ticks - startTicks) / TimeSpan.TicksPerMillisecond) / x;
						msTotalEstimate = msPerFile * _ItemTrayFileList.Count;
					}
					catch
					{
					}
					if (msTotalEstimate > _MinProgressBarDuration)
					{
						pd = new ProgressDialog();
						pd.ProgressBar.Maximum = _ItemTrayFileList.Count;
						pd.Button1Visible = false;
						pd.Button2Visible = false;
						pd.ProgressLabelVisible = false;
						pd.ProgressDescriptiveTextVisible = false;
						pd.ProgressDialogTitle = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.TitleBar);
						pd.StartPosition = FormStartPosition.CenterScreen;
						pd.ProgressBar.Top = 20;
						pd.ClientSize =
							new Size(pd.ClientSize.Width,
							pd.ProgressBar.Top + pd.ProgressBar.Height + 20);
						pd.Show();
					}
				}
				if (pd != null)
				{
					pd.ProgressBar.Current = x + 1;
					pd.Refresh();
				}

				AssetBase asset = ((ItemTrayFile)_ItemTrayFileList[x]).Asset;
				
				if ( this.IsRemoteOrCDROM( asset ) )
				{
					gotCDOrRemoteDevice = true;
				}
				else
				{
					for (int y = 0; y < keywordList.Length; y++)
					{
						// The cache check happens before the assignment, and the file info is
						// refreshed only if the cache was current beforehand.
						bool EXIF_IZ_Keywords = ImageManager.EXIF.ReadWriteKeywordsInEXIF && 
							IXVEVO.CUE.Gallery.Thumbnails.GenerateThumbnail.IsCachedThumbnailUpToDate(asset.PathName);

						ImageManager.Keywords.AssignKeyword(asset.CatalogID, keywordList[y]);
						if (EXIF_IZ_Keywords)
						{
							IXVEVO.CUE.Gallery.Thumbnails.GenerateThumbnail.UpdateFileInfo(asset.PathName);
						}
					}
				}
				if (this.ThumbnailUpdated != null)
				{
					TrayEventArgs newEvent = new TrayEventArgs();
					newEvent.Asset = asset;
					ThumbnailUpdated(this, newEvent);
				}
			}
			if (pd != null)
			{
				pd.Close();
				pd.Dispose();
			}
			ImageManager.ImageManager.UpdateDisplay();
			Cursor.Current = saveCursor;

			string caption = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.KeywordAssignedTitle);
			string text = String.Empty;
			if ( gotCDOrRemoteDevice )
			{
				caption = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.ErrorTitle);
				text = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.NonLocalMediaError);
				if ( text != String.Empty )
				{
					MessageDialog.Show
						(_FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.NonLocalMediaError),
						_FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.ErrorTitle),
						MessageBoxButtons.OK, 
						MessageBoxIcon.Warning);
				}
				return;
			}

			if (keywordList.Length == 1)
			{
				text = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.KeywordAssigned);
			}
			else
			{
				text = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.MultipleKeywordsAssigned);
			}

			if (text != String.Empty)
			{
				MessageDialog.Show(text, caption,
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
			}
		}	// private void AssignKeywords(string[]  keywordList)


		/// <summary>
		/// Toggles the favorites keyword for all files using the Favorites item's own text as the
		/// keyword: removes it when checked, assigns it when not, then flips the check mark.
		/// </summary>
		private void _FavoritesMenu_Click(object sender, EventArgs e)
		{
			MenuItem mi = sender as MenuItem;
			if (mi == null)
			{
				return;
			}
			if (mi.Checked)
			{
				_RemoveKeyword_Click(sender, e);
			}
			else
			{
				_AssignKeywords_Click(sender, e);
			}
			_FavoritesMenuItem.Checked = !mi.Checked;
		}	// private void _FavoritesMenu_Click(object sender, System.EventArgs e)


		private void _RemoveKeyword_Click(object sender, EventArgs e)
		{
			MenuItem mi = null;
			try
			{
				mi = (MenuItem)sender;
			}
			catch
			{
			}

			if (mi != null)
			{
				RemoveKeywords( mi.Text );
			}
		}	// private void _RemoveKeyword_Click(object sender, EventArgs e)


		private void RemoveKeywords (string keyword)
		{
			string[] keywordList = new string[1];
			keywordList[0] = keyword;

			RemoveKeywords (keywordList);
		}	// private void RemoveKeywords (string keyword)


		/// <summary>
		/// Removes each keyword from every tray file, with the same progress estimate as
		/// AssignKeywords but with no drive check.
		/// </summary>
		private void RemoveKeywords (string[] keywordList)
		{
			if (_ItemTrayFileList == null || _ItemTrayFileList.Count == 0 ||
				keywordList == null || keywordList.Length == 0)
			{
				return;
			}

			Cursor saveCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			ProgressDialog pd = null;
			long startTicks = DateTime.Now.Ticks;
			ImageManager.ImageManager.MergeDisplayUpdates();
			for (int x = 0; x < _ItemTrayFileList.Count; x++)
			{
				if (pd == null && x > 0 && x <= _ItemTrayFileList.Count / 4)
				{
					long msPerFile = 1;
					long msTotalEstimate = 1;
					try
					{
						msPerFile = ((DateTime.Now.Ticks - startTicks) / TimeSpan.TicksPerMillisecond) / x;
						msTotalEstimate = msPerFile * _ItemTrayFileList.Count;
					}
					catch
					{
					}
					if (msTotalEstimate > _MinProgressBarDuration)
					{
						pd = new ProgressDialog();
						pd.ProgressBar.Maximum = _ItemTrayFileList.Count;
						pd.Button1Visible = false;
						pd.Button2Visible = false;
						pd.ProgressLabelVisible = false;
						pd.ProgressDescriptiveTextVisible = false;
						pd.ProgressDialogTitle = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.TitleBar);
						pd.StartPosition = FormStartPosition.CenterScreen;
						pd.ProgressBar.Top = 20;
						pd.ClientSize =
							new Size(pd.ClientSize.Width,
							pd.ProgressBar.Top + pd.ProgressBar.Height + 20);
						pd.Show();
					}
				}
				if (pd != null)
				{
					pd.ProgressBar.Current = x + 1;
					pd.Refresh();
				}

				AssetBase asset = ((ItemTrayFile)_ItemTrayFileList[x]).Asset;
				for (int y = 0; y < keywordList.Length; y++)
				{
					bool EXIF_IZ_Keywords = ImageManager.EXIF.ReadWriteKeywordsInEXIF && 
						IXVEVO.CUE.Gallery.Thumbnails.GenerateThumbnail.IsCachedThumbnailUpToDate(asset.PathName);

					ImageManager.Keywords.RemoveKeyword(asset.CatalogID, keywordList[y]);
					if (EXIF_IZ_Keywords)
					{
						IXVEVO.CUE.Gallery.Thumbnails.GenerateThumbnail.UpdateFileInfo(asset.PathName);
					}
				}
				if (this.ThumbnailUpdated != null)
				{
					TrayEventArgs newEvent = new TrayEventArgs();
					newEvent.Asset = asset;
					ThumbnailUpdated(this, newEvent);
				}
			}
			if (pd != null)
			{
				pd.Close();
				pd.Dispose();
			}
			ImageManager.ImageManager.UpdateDisplay();
			Cursor.Current = saveCursor;

			string caption = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.KeywordRemovedTitle);
			string text = String.Empty;

			if (keywordList.Length == 1)
			{
				text = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.KeywordRemoved);
			}
			else
			{
				text = _FrameworkResources.StringResourceManager.GetString(FrameworkResources.Resources.MultipleKeywordsRemoved);
			}

			if (text != String.Empty)
			{
				MessageDialog.Show(text, caption,
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
			}
		}	// private void RemoveKeywords (string[] keywordList)


		/// <summary>
		/// Puts every tray path on the clipboard as a file list. The "Preferred DropEffect" value 1
		/// asks the shell to copy, not move, on paste. Passing false means the data is not kept
		/// once the application exits.
		/// </summary>
		private void _CopyAllMenuItem_Click(object sender, EventArgs e)
		{
			string[] files = new string[_ItemTrayFileList.Count];
			int index = 0;
			foreach (ItemTrayFile itf in _ItemTrayFileList)
			{
				files[index++] = itf.Asset.PathName;
			}

			DataObject data = new DataObject(DataFormats.FileDrop, files);
			int effect = 1;
			byte[] copyEffect = BitConverter.GetBytes(effect);
			MemoryStream dropEffect = new MemoryStream(copyEffect);
			data.SetData ("Preferred DropEffect", dropEffect);
			Clipboard.SetDataObject(data, false);
		}	// private void _CopyAllMenuItem_Click(object sender, EventArgs e)


		/// <summary>
		/// Read by RemoveItemPrivate to decide where the selection goes when the selected file is
		/// removed.
		/// </summary>
		public SelectionPolicy CurrentSelectionPolicy
		{
			get
			{
				return this._SelectionPolicy;
			}
			set
			{
				this._SelectionPolicy = value;
			}
		}	// CurrentSelectionPolicy


		public int Count
		{
			get
			{
				return this._ItemTrayFileList.Count;
			}
		}	// Count


		/// <summary>
		/// The selected index, or -1.
		/// </summary>
		public int CurrentPosition
		{
			get
			{
				return this._CurrentSelection;
			}
		}	// CurrentPosition


		public Form Tip
		{
			set
			{
			}
		}	// public Form Tip


		/// <summary>
		/// A factory the Tip button calls for its dialog; if unset or it throws, the default
		/// TipDialog is shown.
		/// </summary>
		public TipDialogForm TipDialog
		{
			set
			{
				_TipDialog = value;
			}
		}	// public TipDialogForm TipDialog


		/// <summary>
		/// Setting it refreshes the Hold button and redraws the panels so held icons appear or
		/// disappear.
		/// </summary>
		public bool DisplayHeldIcon
        {
			get
			{
				return _DisplayHeldIcon;
			}
			set
			{
				_DisplayHeldIcon = value;
                EnableDisableButtons();
				DisplayThumbnails();
			}
		}	// DisplayHeldIcon


		private void _TipButton_Click(object sender, EventArgs e)
		{
			Form f = null;
			if (_TipDialog != null)
			{
				try
				{
					f = _TipDialog();
					f.Show();
				}
				catch
				{
					f = null;
				}
			}
			if (f == null)
			{
				TipDialog dlg = new TipDialog();
				dlg.Show();
			}
		}	// void _TipButton_Click(object sender, EventArgs e)


		private void _ResizeAllMenuItem_Click(object sender, EventArgs e)
		{
			if (_ItemTrayFileList == null || _ItemTrayFileList.Count == 0)
			{
				return;
			}
			AssetList assetList = AllItems();
			ResizeAllDialog dlg = new ResizeAllDialog(assetList, this);
			dlg.ShowDialog();
		}	// private void _ResizeAllMenuItem_Click(object sender, System.EventArgs e)


		private void _AssignMultipleMenuItem_Click(object sender, System.EventArgs e)
		{
			MultipleKeywordDialog dlg = new MultipleKeywordDialog(true, null);

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string[] keywords = dlg.KeywordsChecked;
				if (keywords != null)
				{
					Application.DoEvents();
					AssignKeywords(keywords);
				}
			}
			dlg.Dispose();
		}	// private void _AssignMultipleMenuItem_Click(object sender, System.EventArgs e)


		private void _RemoveMultipleMenuItem_Click(object sender, System.EventArgs e)
		{
			MultipleKeywordDialog dlg = new MultipleKeywordDialog(false, null);

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string[] keywords = dlg.KeywordsChecked;
				if (keywords != null)
				{
					Application.DoEvents();
					this.RemoveKeywords(keywords);
				}
			}
			dlg.Dispose();
		}	// private void _RemoveMultipleMenuItem_Click(object sender, System.EventArgs e)


		/// <summary>
		/// Marks every file held and raises AllItemsHeld once; ItemHeld is not raised per file
		/// here.
		/// </summary>
		public void HoldAll()
		{
			for (int x = 0; x < _ItemTrayFileList.Count; x++)
			{
				ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[x];
				itf.Held = true;
			}
			DisplayThumbnails();
			if (AllItemsHeld != null)
			{
				AllItemsHeld(this, new EventArgs());
			}
		}	// public void HoldAll()


		/// <summary>
		/// Marks one file held and raises ItemHeld. The callers redraw afterwards.
		/// </summary>
		private void HoldItemPrivate(AssetBase asset)
		{
			int i = FindFile(asset);
			if (i != -1)
			{
				ItemTrayFile itf = (ItemTrayFile)_ItemTrayFileList[i];
				itf.Held = true;

				if (this.ItemHeld != null)
				{
					TrayStateChangeEventArgs newEvent = 
						new TrayStateChangeEventArgs();
					newEvent.Asset = itf.Asset;
					newEvent.NewState = true;
					ItemHeld(this, newEvent);
				}
			}
		}	// private void HoldItemPrivate(AssetBase asset)


		public void HoldItem(AssetBase asset)
		{
			HoldItemPrivate(asset);
			DisplayThumbnails();
		}	// public void HoldItem(AssetBase asset)


		public void HoldItem(AssetList assetList)
		{
			if (assetList == null)
			{
				return;
			}
			for (int x = 0; x < assetList.Count; x++)
			{
				this.HoldItemPrivate(assetList[x]);
			}
			DisplayThumbnails();
		}	// public void HoldItem(AssetList assetList)


		private void _HoldButton_Click(object sender, System.EventArgs e)
		{
			this.HoldAll();
		}


		private void _ClearButton_Click(object sender, System.EventArgs e)
		{
			this.ClearSingleItem_Click(sender, e);
		}	// _ClearButton_Click


		private void _ClearAllButton_Click(object sender, System.EventArgs e)
		{
			this.ClearTray_Click(sender, e);
		}	// _ClearAllButton_Click


		/// <summary>
		/// Hold needs held icons on and at least one file; Clear and Clear All need at least one
		/// file.
		/// </summary>
		private void EnableDisableButtons()
		{
			_HoldButton.Enabled = ( ( _DisplayHeldIcon == true) && (_ItemTrayFileList.Count != 0 ) );
			_ClearButton.Enabled = (_ItemTrayFileList.Count != 0);
			_ClearAllButton.Enabled = (_ItemTrayFileList.Count != 0);
		}	// private void EnableDisableButtons()


		/// <summary>
		/// X position where the next added item's slot would begin, ignoring scroll and kept inside
		/// the view. For example, 3 files give 10 + 189 = 199; 10 files give 640, clamped to the
		/// width (400) and then pulled back one slot to 342.
		/// </summary>
		public int TrayNextItemPositionX
		{
			get
			{
				int nextXLoc = 
					_LeftSpacing + (_PanelWidthHeight + _BetweenSpacing) * 
					_ItemTrayFileList.Count;
            
				if (nextXLoc > _TrayItemPanel.Width)
				{
					nextXLoc = _TrayItemPanel.Width;
				}

				if ( (nextXLoc + _PanelWidthHeight) > _TrayItemPanel.Width)
				{
					nextXLoc -= _PanelWidthHeight;
				}
				return nextXLoc;
			}
		}	// TrayNextItemPositionX


		/// <summary>
		/// Lets a NewItemSelecting listener see the proposed asset (null for "no selection") and
		/// set Cancel.
		/// </summary>
		public class TrayCancelEventArgs : CancelEventArgs
		{
			public AssetBase Asset;
		}

		/// <summary>
		/// DragDropped is true only for adds made through the AddItem overload that takes an index.
		/// </summary>
		public class TrayEventArgs : EventArgs
		{
			public AssetBase Asset;
			public bool      DragDropped = false;
		};

		public class TrayStateChangeEventArgs : EventArgs
		{
			public AssetBase Asset;
			public bool      NewState;
		};

		/// <summary>
		/// Label with a transparent background, used for the video and held overlays on a
		/// thumbnail.
		/// </summary>
		public class TransparentLbl : System.Windows.Forms.Label
		{
			public TransparentLbl()
			{
				SetStyle(ControlStyles.SupportsTransparentBackColor, true);
				this.BackColor = Color.Transparent;
			}
		}	// public class TransparentLbl : System.Windows.Forms.Label

		/// <summary>
		/// One tray entry. itp is the pool panel showing it, or null while it is off-screen. Held
		/// is set by the hold methods and drives the held icon.
		/// </summary>
		private class ItemTrayFile
		{
			public AssetBase		Asset;
			public ItemTrayPanel	itp;		
			public string			Tooltip;
			public bool				Held;		

			public ItemTrayFile(AssetBase asset)
			{
				this.Asset = asset;
				this.itp      = null;
				this.Tooltip  = asset.PathName;
				this.Held     = false;
			}

			public ItemTrayFile(AssetBase asset, string toolTip)
			{
				this.Asset      = asset;
				this.itp       = null;
				this.Tooltip   = toolTip;
				this.Held      = false;
			}
		}	// private class ItemTrayFile

		/// <summary>
		/// Panel type used for the outer frame, the inner frame and the shadow of a thumbnail slot.
		/// </summary>
		private class ImagePanel : IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel
		{
			public ImagePanel() : base() {}
		}	// private class ImagePanel : LimitedL10N.Panel

		/// <summary>
		/// One reusable slot. The outer panel pl (its back color is the border) holds pbPanel,
		/// which holds the picture box, which holds the overlays. shadowPanel is a sibling in the
		/// item panel. itf and itfIndex name the bound file; itfIndex is -1 when the slot is empty.
		/// </summary>
		private class ItemTrayPanel
		{
			public ItemTrayFile itf;
			public int          itfIndex;

			public ImagePanel  pl;
			public ImagePanel  pbPanel;
			public ImagePanel  shadowPanel;
			public LEAD.Windows.Forms.PictureBox pb;

			public TransparentLbl hoverIcon;
			public TransparentLbl heldIcon;//ItemTray Held


			public ItemTrayPanel(int panelWidth, int pictureboxWidth)
			{
				itf  = null;
				hoverIcon = null;
				heldIcon = new ItemTray.TransparentLbl();

				pl = new ImagePanel();
				pl.Visible = false;

				shadowPanel = new ImagePanel();
				shadowPanel.Visible = false;

				pbPanel = new ImagePanel();
				pl.Controls.Add(this.pbPanel);

				pb = new LEAD.Windows.Forms.PictureBox();
				pb.LeftButtonInteractiveMode = LEAD.Windows.Forms.PictureBox.InteractiveMode.None;
				pb.RightButtonInteractiveMode = LEAD.Windows.Forms.PictureBox.InteractiveMode.None;

				pb.BackColor = System.Drawing.Color.White;
				pb.SizeMode = LEAD.Windows.Forms.PictureBox.PictureBoxSizeMode.StretchImage;
				pb.Top = 0;
				pb.Left = 0;
				pb.BorderStyle = System.Windows.Forms.BorderStyle.None;
				pb.Controls.Add(this.heldIcon);
				pbPanel.Controls.Add(pb);

			}

			public LEAD.Drawing.Image ThumbnailImage
			{
				get
				{
					return this.pb.LEADImage;
				}
				set
				{
					this.pb.LEADImage = value;
				}
			}
		}	// private class ItemTrayPanel

		
		/// <summary>
		/// Factory type for TipDialog.
		/// </summary>
		public delegate Form TipDialogForm();
		public delegate void TrayItemHandler(object sender, TrayEventArgs e);
		public delegate void TrayItemStateChangeHandler(object sender, TrayStateChangeEventArgs e);
		public delegate void TrayNewItemSelectingHandler(object sender, TrayCancelEventArgs e);

		public event TrayItemHandler ThumbnailUpdated;

		public event TrayItemHandler ItemAdded;

		public event TrayItemHandler ItemRemoved;
		public event EventHandler    ItemsRemoved;
		public event EventHandler    AllItemsRemoved;
		public event EventHandler    AllItemsHeld;
		public event TrayItemStateChangeHandler ItemHeld;

		public event TrayItemHandler NewItemSelected;

		/// <summary>
		/// Raised before every selection change, including changes to "nothing", so listeners can
		/// veto.
		/// </summary>
		public event TrayNewItemSelectingHandler NewItemSelecting;

		public event EventHandler ItemsRotated;
		public event EventHandler ItemsRenamed;
		public event EventHandler ItemsReordered;
		public event EventHandler ItemsChangedDates;
		public event EventHandler ItemsDeleted;
	}
}
