/*
 * Contract for showing a pop-up with a title, a message and button text.
 */
namespace AlmeRen.Core
{
    public interface IErrorHandler
    {
        void ShowPopUpViewWithMessageAndTitle(string title, string message, string button);
    }
}
