using System.Diagnostics;
using MvvmCross.Platform.Platform;

namespace AlmeRen.Droid
{
    /// <summary>
    /// Writes MvvmCross trace messages to the debug output.
    /// </summary>
    public class DebugTrace : IMvxTrace
    {
        public void Trace(MvxTraceLevel level, string tag, string message)
        {
            Debug.WriteLine(tag + ":" + level + ": " + message);
        }
    }
}
