/*
 * Base view model with text binders over the AlmeRen texts. TextSource reads under the runtime
 * class name, for example "DetailViewModel", and SharedTextSource reads under "Shared".
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;



namespace AlmeRen.Core.ViewModels
{
  public class BaseViewModel : MvxViewModel
  {
    public IMvxLanguageBinder TextSource
    {
      get
      {

        return new MvxLanguageBinder("AlmeRen", GetType().Name);
      }
    }

    public IMvxLanguageBinder SharedTextSource
    {
      get
      {
        return new MvxLanguageBinder("AlmeRen", "Shared");
      }
    }



  }
}
