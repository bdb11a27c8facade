/*
 * Holds compile-time string constants for package identifiers, ad and attribution keys, social
 * links and a content host, grouped by purpose; nothing here runs or holds state.
 */
namespace Core.Utils
{
    public static class EmbededCoreConfig
    {
		// package names
		public const string IOS_PACKAGE_NAME = "com.ellavio.looper";
		/// <summary>
		/// Both platforms share one identifier here; editing one alone splits them.
		/// </summary>
		public const string ANDROID_PACKAGE_NAME = "com.ellavio.looper";

		// client side app keys
		public const string SUPERSONIC_APP_KEY_ANDROID = "SUPERSONIC_APP_KEY_ANDROID";
		public const string SUPERSONIC_APP_KEY_AMAZON = "SUPERSONIC_APP_KEY_AMAZON";
		public const string SUPERSONIC_APP_KEY_IOS = "SUPERSONIC_APP_KEY_IOS";

		// game related links
		public const string FACEBOOK_LINK = "https://social.example/looper-game/";
		public const string TWITTER_LINK = "https://social.example/looper_game";
		public const string NATIVE_SHARE_LINK = "http://share.example/looper";

		// external services
		public const string APPSFLYER_APP_ID = "APPSFLYER_APP_ID";
		public const string APPSFLYER_DEV_KEY = "APPSFLYER_DEV_KEY";
		/// <summary>
		/// Unlike the links above, this value is a bare host with no scheme or path.
		/// </summary>
		public const string CLOUDFRONT_URL = "cdn.looper.example";
	}
}
