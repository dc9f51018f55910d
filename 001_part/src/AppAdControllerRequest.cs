/*
 * Starts an AdControllerRequest using the app name from the settings and the bundle version.
 */
using UnityEngine;
using System;

public class AppAdControllerRequest {
    public static void Create(string type, Action<AdControllerRequest.Result> onFinished) {
        var settings = AppSettingsManager.cachedSettings;
        string appName, version;
        // When the settings supply no parameters, or the bundle version is null, no request is
        // made and onFinished is never called.
        if (settings.GetAdControllerParameters(out appName, out version)) {
            // Replace with the real version to request.
            version = BundleVersion.bundleVersion;
            if (version == null) {
                Debug.LogError("Failed to get bundle version!");
                return;
            }
            AdControllerRequest.Create(appName, type, version, onFinished);
        }
    }
}
