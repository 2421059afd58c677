/*
 * Every value is a language-region culture name such as en-US. The fields are static but not
 * readonly, so any code can reassign them.
 */
namespace CalvaVo
{
    // Culture names of the UI languages, in the order of the language combo boxes and their flags.
    internal static class DefaultLanguages
    {
        /// <summary>
        /// The 28 entries are sorted alphabetically by English language name.
        /// </summary>
        internal static string Bulgarian = "bg-BG";
        internal static string Chinese = "zh-CN";
        internal static string Czech = "cs-CZ";
        internal static string Danish = "da-DK";
        internal static string Dutch = "nl-NL";
        internal static string English = "en-US";
        internal static string Estonian = "et-EE";
        internal static string Finnish = "fi-FI";
        internal static string French = "fr-FR";
        internal static string German = "de-DE";
        internal static string Greek = "el-GR";
        internal static string Hungarian = "hu-HU";
        internal static string Italian = "it-IT";
        internal static string Japanese = "ja-JP";
        internal static string Korean = "ko-KR";
        internal static string Latvian = "lv-LV";
        internal static string Lithuanian = "lt-LT";
        internal static string Polish = "pl-PL";
        internal static string Portuguese = "pt-PT";
        /// <summary>
        /// Portuguese is listed twice, and the two entries differ only by region: Portugal here and
        /// Brazil below.
        /// </summary>
        internal static string PortugueseBrazil = "pt-BR";
        internal static string Romanian = "ro-RO";
        internal static string Russian = "ru-RU";
        internal static string Slovak = "sk-SK";
        internal static string Slovenian = "sl-SI";
        internal static string Spanish = "es-ES";
        internal static string Swedish = "sv-SE";
        internal static string Turkish = "tr-TR";
        internal static string Ukrainian = "uk-UA";
    }
}
