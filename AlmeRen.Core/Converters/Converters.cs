/*
 * Exposes a single MvvmCross MvxLanguageConverter instance through a public readonly field.
 */
using MvvmCross.Localization;

namespace AlmeRen.Core.Converters
{
    public class Converters
    {
        public readonly MvxLanguageConverter Language = new MvxLanguageConverter();
    }
}
