/*
 * Abstract base class whose only member is the constant Key, set to "Nav".
 */
using MvvmCross.Core.ViewModels;



namespace AlmeRen.Core.ViewModels
{
  public abstract class NavigationParametersBase
  {
    public const string Key = "Nav";
  }
}
