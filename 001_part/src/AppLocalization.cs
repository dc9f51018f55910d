/*
 * Picks the localization language once, in Awake. A non-empty forcedLanguage wins; otherwise the
 * device language is mapped onto one of the supported language names, falling back to English.
 */
using UnityEngine;

public class AppLocalization : MonoBehaviour {
    public string forcedLanguage;

    string GetCurrentLanguage() {
        if (!string.IsNullOrEmpty(forcedLanguage)) {
            return forcedLanguage;
        }
        // On iPhone the native language code is compared, which separates Simplified from
        // Traditional Chinese. Other platforms use SystemLanguage, where any Chinese maps to
        // SimplifiedChinese.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            // Note: Application.systemLanguage seems to return zh-Hans on WP8.
            var systemLanguage = NativeLanguage.currentLanguage;
            if (systemLanguage == "ja") {
                return "Japanese";
            } else if (systemLanguage == "zh-Hans") {
                return "SimplifiedChinese";
            } else if (systemLanguage == "zh-Hant") {
                return "TraditionalChinese";
            } else if (systemLanguage == "ko") {
                return "Korean";
            } else {
                return "English";
            }
        } else {
            if (Application.systemLanguage == SystemLanguage.Japanese) {
                return "Japanese";
            } else if (Application.systemLanguage == SystemLanguage.Chinese) {
                return "SimplifiedChinese";
            } else if (Application.systemLanguage == SystemLanguage.Korean) {
                return "Korean";
            } else {
                return "English";
            }
        }
    }

    void Awake() {
        Localization.language = GetCurrentLanguage();
    }
}
