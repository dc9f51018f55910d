public static class BundleVersion {
    /// <summary>
    /// Passed as the version in the ad controller parameters.
    /// </summary>
    public static readonly string bundleVersion = "1.0.0";
}
