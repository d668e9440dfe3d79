namespace Tiny.AB
{
    public static class LanguageData
    {
        /// <summary>
        /// A language's bundle lies under "language/" and is named after the language.
        /// </summary>
        public static long GetLanguageBundleCRC(string language)
        {
            return AssetManager.Instance.GetCrc32("language/" + language);
        }
    }
}
