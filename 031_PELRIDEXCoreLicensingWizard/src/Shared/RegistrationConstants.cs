using System.IO;

namespace PELRIDEX.Core.Licensing.Shared
{
	/// <summary>
	/// Names of the licence's meta values and of the values sent to the licence server, and the
	/// paths of the product's registration files, set once the licence's location is known.
	/// </summary>
	public static class RegistrationConstants
	{
		public const string PRODUCT_KEY = "ProductKey";
		public const string NEW_PRODUCT_KEY = "NewProductKey";
		public const string PRODUCT_KEY_HISTORY = "ProductKeyHistory";
		public const string PROFILE_HASH = "ProfileHash";
		public const string OLD_PROFILE_HASH = "OldProfileHash";
		public const string ACTIVATION_UNLOCK_KEY = "ActivationUnlockKey";
		public const string REGISTERED = "Registered";
		public const string TRUE = "True";
		public const string FALSE = "False";

		public static string PRODUCT_DIR_NAME;
		public static string PRODUCT_DIR_PATH;
		public static string VALUES_XML_FILE_PATH;

		/// <summary>The registration page copied into the product directory.</summary>
		public static string HTML_FILE_PATH
		{
			get { return Path.Combine(PRODUCT_DIR_PATH, "Software Registration.html"); }
		}
	}
}
