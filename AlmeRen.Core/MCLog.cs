/*
 * Provides a static LOG method that view models call with short progress messages.
 */
namespace AlmeRen.Core
{
    public static class MCLog
    {

        public static void LOG(string message)
        { 
        }



    }
}
