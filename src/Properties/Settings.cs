/*
 * Holds the user-scoped program location, empty by default and read through one synchronized
 * instance. Resources returns a blank 16×16 image, created anew on each access.
 */
using System.Configuration;
using System.Drawing;

namespace Minotra.Software.Properties
{
	public sealed class Settings : ApplicationSettingsBase
	{
		public static Settings Default { get; } = (Settings)Synchronized(new Settings());

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string LocationProgramPath
		{
			get
			{
				return (string)this["LocationProgramPath"];
			}
			set
			{
				this["LocationProgramPath"] = value;
			}
		}
	}

	public static class Resources
	{
		// Blank placeholder for the info icon.
		public static Bitmap Get_Info_icon => new Bitmap(16, 16);
	}
}
