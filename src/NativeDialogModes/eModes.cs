/*
 * Declares a two-value mode enumeration inside its own namespace.
 */
namespace NativeDialogModes
{
	public enum eModes
	{
		/// <summary>
		/// Implicitly 0 and the next member is 1, so reordering changes values.
		/// </summary>
		WEBVIEW_DIALOG_MODE,
		FAST_APP_SWITCH_SHARE_DIALOG,
	}
}
