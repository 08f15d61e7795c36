using MvvmCross.Localization;
using MvvmCross.Platform;

namespace AlmeRen.Core
{
    public class Utils
    {
        public static string GetLocelizedString(string key)
        {
            // Reads from the "Shared" namespace of the "AlmeRen" resources; the key must exist
            // there.
            return Mvx.Resolve<IMvxTextProvider>().GetText("AlmeRen", "Shared", key).ToString();
        }

    }
}
