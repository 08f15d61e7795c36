/*
 * Contract with NormilizeString, which maps a string to a string, and GetLocale.
 */
namespace AlmeRen.Core
{
    public interface ITalvitiaHelper
    {
        string NormilizeString(string s);
        string GetLocale();
    }
}
