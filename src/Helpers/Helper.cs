/*
 * Reads and writes two settings in a per-user registry key; a missing key or value falls back to
 * showing the setup screen and to a longest side of 800.
 */
using Microsoft.Win32;

namespace PictureSizer.Helpers
{
	public class Helper
	{
		private const string KeyName = @"HKEY_CURRENT_USER\Software\PictuSizer";

		public static bool ShowSetup
		{
			get { return (int)(Registry.GetValue(KeyName, "ShowSetup", null) ?? 1) != 0; }
			set { Registry.SetValue(KeyName, "ShowSetup", value ? 1 : 0); }
		}
		// The longest side of a resized picture, in pixels.
		public static int MaxSize
		{
			get { return (int)(Registry.GetValue(KeyName, "MaxSize", null) ?? 800); }
			set { Registry.SetValue(KeyName, "MaxSize", value); }
		}
	}
}
