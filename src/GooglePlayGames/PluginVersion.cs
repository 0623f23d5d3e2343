/*
 * Compile-time constants for the Play Games plugin: its version keys, version number and string,
 * minimum Google Play services core version code and services version constraint.
 */
namespace GooglePlayGames
{
	public class PluginVersion
	{
		public const string VersionKeyCPP = "00911";

		public const string VersionKeyU5 = "00915";

		public const string VersionKey27Patch = "00927a";

		public const string VersionKeyJarResolver = "00928";

		public const string VersionKeyNativeCRM = "00930";

		public const string VersionKeyJNIStats = "00934";

		public const int VersionInt = 2356;

		public const string VersionString = "0.9.34";

		public const string VersionKey = "00934";

		public const int MinGmsCoreVersionCode = 8487000;

		public const string PlayServicesVersionConstraint = "9+";
	}
}
