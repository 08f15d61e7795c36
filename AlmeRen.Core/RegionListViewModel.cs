/*
 * MvvmCross view model whose Init receives a navigation id string.
 */
using MvvmCross.Core.ViewModels;

namespace AlmeRen.Core
{
    public class RegionListViewModel : MvxViewModel
    {
        public RegionListViewModel()
        {
        }


         public void Init(string id){



		}


    }
}
