/// <summary>
/// Exposes a fixed version string through a static read-only property.
/// </summary>
public static class VersionInfo {
	public static string version {
		get {
			return "1.0.0";
		}
	}
}
