/// <summary>
/// Exposes build metadata as compile-time constants: the Git state of the source and the version
/// split into parts.
/// </summary>
internal class ThisAssembly {
	public class Git {
		/// <summary>
		/// IsDirty and IsDirtyString hold the same flag as a bool and as text, so they must be
		/// changed together.
		/// </summary>
		public const bool IsDirty = false;
		public const string IsDirtyString = "false";
		public const string Branch       = "tags/2.2.0^0";
		public const string Commit       = "e0ef74b";
		public const string Sha          = "e0ef74b677d3d3cd08f4c50ee70bda80465d8408";
		public const string Commits      = "0";
		public const string Tag          = "2.2.0";
		public const string BaseTag      = "2.2.0";

		public class SemVer {
			public const string Major = "2";
			public const string Minor = "2";
			public const string Patch = "0";
			/// <summary>
			/// Label and DashLabel are empty here, so no prerelease suffix follows the version
			/// numbers.
			/// </summary>
			public const string Label = "";
			public const string DashLabel = "";
			public const string Source = "Tag";
		}

		public class BaseVersion {
			public const string Major = "2";
			public const string Minor = "2";
			public const string Patch = "0";
		}
	}
}
