using CYTADOR.EQTR.Mobile.Resources.Strings;

namespace CYTADOR.EQTR.Mobile.Utils
{
    /// <summary>
    /// The app's texts by key, read from AppStrings in the current culture.
    /// </summary>
    public class LangAppStrings
    {
        public static LangAppStrings Instance { get; } = new();

        public string this[string key] => AppStrings.ResourceManager.GetString(key, AppStrings.Culture);
    }
}
