/*
 * Minimal view model with one notifying string property that the constructor sets to a fixed text;
 * the class has no access modifier, so it is internal to the assembly.
 */
using MvvmCross.Core.ViewModels;

namespace AlmeRen.Core.ViewModels
{
    class FirstViewModel
        : MvxViewModel
    {
        string _propertyname = "";

        public FirstViewModel()
        {
            Propertyname = "Appppan";

         

        }

        public string Propertyname
        {
            get { return _propertyname; }
            set
            {
                _propertyname = value;
                RaisePropertyChanged(() => Propertyname);
            }
        }
    }
}
