// Stand-in for the branding-string call that configieui makes (a wrapper over apistrings.dll's
// LoadBrandingString): branding strings are hidden, so every id comes back empty.
namespace configieui
{
	public static class LoadBrandingLSAPI
	{
		public static string LoadBrandingString(int id)
		{
			return "";
		}
	}

	public static class LS_Constants
	{
		public const int c_nOptionsImageIndex = 20;
	}
}
