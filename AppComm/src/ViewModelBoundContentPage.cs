/*
 * Gives pages a typed view of their binding context. The setter stores the view model and raises a
 * change notification. The getter casts BindingContext back, returning default when unset and
 * throwing if it holds another type.
 */
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    public abstract class ViewModelBoundContentPage<TViewModel> : ContentPage
    {
        protected TViewModel ViewModel
        {
            get
            {
                TViewModel vm = default(TViewModel);
                if (base.BindingContext != null)
                {
                    vm = ((TViewModel)base.BindingContext);
                }
                return vm;
            }
        }

        public new TViewModel BindingContext
        {
            set
            {
                base.BindingContext = value;
                OnPropertyChanged();
            }
        }
    }
}
