/*
 * Holds the keys of the framework's shared strings and the ResourceManager that looks them up. A
 * caller passes one of the key constants to StringResourceManager, for example
 * GetString(Resources.ErrorTitle), and gets the text for the current UI culture.
 * FrameworkResourcesFactory keeps a single static Resources object, so every caller goes through
 * the same manager and shares its cached resource sets.
 */
using System.Resources;

namespace IXVEVO.CUE.Gallery.FrameworkResources
{
	/// <summary>
	/// The framework's shared strings. Each constant is the key of one string in
	/// FrameworkResources.resx, read through StringResourceManager.
	/// </summary>
	public class Resources
	{
		/// <summary>
		/// Each value is spelled exactly like its name and must match the resource name character
		/// for character. GetString returns null for a name that is not in a resource set it found,
		/// rather than throwing.
		/// </summary>
		public const string DeleteOriginalWarning = "DeleteOriginalWarning";
		public const string DeleteOriginalWarningTitle = "DeleteOriginalWarningTitle";
		public const string DeleteWarning = "DeleteWarning";
		public const string DeleteWarningTitle = "DeleteWarningTitle";
		public const string DirectoryExists = "DirectoryExists";
		public const string ErrorTitle = "ErrorTitle";
		public const string FileNotFound = "FileNotFound";
		public const string FileTypeNotSupported = "FileTypeNotSupported";
		public const string HeightContainStr = "HeightContainStr";
		public const string HeightEmpty = "HeightEmpty";
		public const string HeightIsZero = "HeightIsZero";
		public const string HideSelectionTray = "HideSelectionTray";
		public const string InvalidKeyword = "InvalidKeyword";
		public const string KeywordAssigned = "KeywordAssigned";
		public const string KeywordAssignedTitle = "KeywordAssignedTitle";
		public const string KeywordExists = "KeywordExists";
		public const string KeywordFavorites = "KeywordFavorites";
		public const string KeywordRemoved = "KeywordRemoved";
		public const string KeywordRemovedTitle = "KeywordRemovedTitle";
		public const string MultipleKeywordsAssigned = "MultipleKeywordsAssigned";
		public const string MultipleKeywordsRemoved = "MultipleKeywordsRemoved";
		public const string MySelectionsActionsButtonTooltip = "MySelectionsActionsButtonTooltip";
		public const string MySelectionsLabelTooltip = "MySelectionsLabelTooltip";
		public const string MySelectionsSingleImage = "MySelectionsSingleImage";
		public const string NonLocalMediaError = "NonLocalMediaError";
		public const string RotateErrorTitle = "RotateErrorTitle";
		public const string ShowSelectionTray = "ShowSelectionTray";
		public const string TitleBar = "TitleBar";
		public const string TrayClearAllButtonToolTipText = "TrayClearAllButtonToolTipText";
		public const string TrayClearButtonToolTipText = "TrayClearButtonToolTipText";
		public const string TrayClearError = "TrayClearError";
		public const string TrayHoldButtonToolTipText = "TrayHoldButtonToolTipText";
		public const string TrayResizeNonJPG = "TrayResizeNonJPG";
		public const string TrayResizeNonPhoto = "TrayResizeNonPhoto";
		public const string ViewQuickTip = "ViewQuickTip";
		public const string WidthContainStr = "WidthContainStr";
		public const string WidthEmpty = "WidthEmpty";
		public const string WidthIsZero = "WidthIsZero";

		/// <summary>
		/// ResourceManager(Type) takes the type's full name,
		/// IXVEVO.CUE.Gallery.FrameworkResources.Resources, as the base name, and searches the
		/// assembly that defines the type. The compiled string table must therefore be embedded
		/// under that name. Each Resources object builds its own manager, which is why callers go
		/// through the factory's single instance.
		/// </summary>
		private readonly ResourceManager _StringResourceManager = new ResourceManager(typeof(Resources));

		/// <summary>
		/// A culture that has no table of its own falls back through its parent cultures to the
		/// neutral strings. When no table can be found at all, the lookup throws
		/// MissingManifestResourceException instead of returning null.
		/// </summary>
		public ResourceManager StringResourceManager
		{
			get { return _StringResourceManager; }
		}
	}

	/// <summary>
	/// Hands out the one shared Resources instance.
	/// </summary>
	public class FrameworkResourcesFactory
	{
		/// <summary>
		/// The type initializer runs once, so this object and its manager are created once and
		/// reused for the life of the process.
		/// </summary>
		private static readonly Resources _Resources = new Resources();

		public static Resources Resources
		{
			get { return _Resources; }
		}
	}
}
