/*
 * Holds string constants: a text resource folder path, a general namespace name, and "Shared".
 */
namespace AlmeRen.Core
{
    public static class Constants
    {
        public const string RootFoolderForResources = "AlmeRenResources/Text";
        public const string GeneralNameSpace = "AlmeRen";
        public const string Shared = "Shared";
    }
}
