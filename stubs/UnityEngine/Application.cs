// Stand-in for Unity's UnityEngine.Application (the engine is not rebuilt here): only what the game calls, plus IsQuitRequested for the host.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the Application calls the game makes: a writable data folder, the system language
    /// read from LANG, and URL opening and quitting that only print or set a flag.
    /// </summary>
    public static class Application
    {
        private static string dataPath;

        // Stand-in only: set by Quit, read by the host to end its loop.
        public static bool IsQuitRequested;

        // Set by the host or a test; by default the folder "save" in the current directory. Made if missing.
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.GetFullPath("save");
                }
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value == null ? null : Path.GetFullPath(value); }
        }

        // From the language code of the LANG environment variable.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                int end = lang.IndexOfAny(new[] { '_', '-', '.', '@' });
                string code = (end < 0 ? lang : lang.Substring(0, end)).ToLowerInvariant();
                // Unlike Unity, which asks the operating system, an unset LANG or a C or POSIX
                // locale gives English, zh always gives simplified Chinese, and unlisted codes
                // give Unknown; "pt_BR.UTF-8" cuts to "pt", Portuguese.
                switch (code)
                {
                    case "":
                    case "c":
                    case "posix":
                    case "en":
                        return SystemLanguage.English;
                    case "de":
                        return SystemLanguage.German;
                    case "fr":
                        return SystemLanguage.French;
                    case "es":
                        return SystemLanguage.Spanish;
                    case "ca":
                        return SystemLanguage.Catalan;
                    case "it":
                        return SystemLanguage.Italian;
                    case "pt":
                        return SystemLanguage.Portuguese;
                    case "ru":
                        return SystemLanguage.Russian;
                    case "pl":
                        return SystemLanguage.Polish;
                    case "nl":
                        return SystemLanguage.Dutch;
                    case "sv":
                        return SystemLanguage.Swedish;
                    case "da":
                        return SystemLanguage.Danish;
                    case "fi":
                        return SystemLanguage.Finnish;
                    case "no":
                    case "nb":
                    case "nn":
                        return SystemLanguage.Norwegian;
                    case "cs":
                        return SystemLanguage.Czech;
                    case "sk":
                        return SystemLanguage.Slovak;
                    case "hu":
                        return SystemLanguage.Hungarian;
                    case "ro":
                        return SystemLanguage.Romanian;
                    case "bg":
                        return SystemLanguage.Bulgarian;
                    case "el":
                        return SystemLanguage.Greek;
                    case "he":
                        return SystemLanguage.Hebrew;
                    case "tr":
                        return SystemLanguage.Turkish;
                    case "uk":
                        return SystemLanguage.Ukrainian;
                    case "ja":
                        return SystemLanguage.Japanese;
                    case "ko":
                        return SystemLanguage.Korean;
                    case "zh":
                        return SystemLanguage.ChineseSimplified;
                    case "vi":
                        return SystemLanguage.Vietnamese;
                    default:
                        return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>
        /// Only prints the address, where Unity opens it in a browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        /// <summary>
        /// Returns at once without closing anything, unlike Unity.
        /// </summary>
        public static void Quit()
        {
            IsQuitRequested = true;
        }
    }
}
