// Stand-in for the product's string/branding library (LsapiDotnet over apistrings.dll): there is no string
// table here, so a string id comes back as given, and branding strings (hidden) come back empty.
namespace LsapiDotnet
{
	public class BrandingLsapi
	{
		public enum LANGUAGE_KEYS
		{
			IDS_PRODUCT_NAME_COMBINED_SHORT,
			IDS_COMPANY_NAME_SHORT,
			IDS_PRODUCT_NAME_SHORT
		}

		public static string LoadBrandingString(int id) { return ""; }
		public static string LoadBrandingString(LANGUAGE_KEYS id) { return ""; }
	}

	public class LoadStringsLsapi
	{
		public void Initialize(string module) { }
		public string LoadStringFromLSAPI(string id) { return id; }
	}
}
