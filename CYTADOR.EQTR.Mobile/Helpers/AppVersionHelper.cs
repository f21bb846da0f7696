using System.Globalization;
using System.Reflection;

namespace CYTADOR.EQTR.Mobile.Helpers
{
    public static class AppVersionHelper
    {
        /// <summary>
        /// The app's build date, stamped into the assembly's metadata at build time.
        /// </summary>
        public static DateTime ReleaseDate { get; } = DateTime.Parse(
            typeof(AppVersionHelper).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "ReleaseDate").Value!,
            CultureInfo.InvariantCulture,
            DateTimeStyles.RoundtripKind);
    }
}
