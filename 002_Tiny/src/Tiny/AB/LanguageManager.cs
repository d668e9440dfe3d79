namespace Tiny.AB
{
    /// <summary>
    /// The language whose bundle AssetManager picks where an asset has one bundle per language.
    /// </summary>
    public class LanguageManager : Singleton<LanguageManager>
    {
        public string CurrentLanguage = "cn";
    }
}
