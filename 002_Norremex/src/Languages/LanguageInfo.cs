/*
 * Keeps a fixed table of supported culture codes, each mapped to an entry with its native display
 * name. Lookup by code returns null for unknown codes, and ToString gives the display name so
 * entries read well in lists.
 */
using System;
using System.Collections.Generic;

namespace Norremex.Languages
{
    public class LanguageInfo
    {
        public readonly string Name;
        readonly string displayName;
        public string DisplayName
        {
            get { return displayName; }
        }

        public static readonly Dictionary<string, LanguageInfo> SuportLanguages = new Dictionary<string, LanguageInfo>
        {
            {"en-US", new LanguageInfo("en-US", "English")},
            {"zh-TW", new LanguageInfo("zh-TW", "繁體中文")},
            {"zh-CN", new LanguageInfo("zh-CN", "简体中文")},
            {"de-DE", new LanguageInfo("de-DE", "Deutsch")},
            {"fr-FR", new LanguageInfo("fr-FR", "Français")},
            {"ja-JP", new LanguageInfo("ja-JP", "日本語")},
            {"ko-KR", new LanguageInfo("ko-KR", "한국어")}
        };

        /// <summary>
        /// Private, so the static table holds the only instances.
        /// </summary>
        LanguageInfo(String name, string displayName)
        {
            Name = name;
            this.displayName = displayName;
        }

        public static LanguageInfo GetLanguageInfo(String name)
        {
            // Keys match exactly and are case-sensitive, so "en-us" returns null. A null name
            // throws.
            if(SuportLanguages.ContainsKey(name)) return SuportLanguages[name];
            return null;
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
