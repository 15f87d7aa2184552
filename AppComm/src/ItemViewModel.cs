/*
 * Base for list-item view models: holds the model and raises change notification when it is
 * replaced after construction.
 */
using Prism.Commands;
using Prism.Mvvm;

namespace Pelrimex.AppComm
{
	public abstract class ItemViewModel<TModel> : BindableBase where TModel : class
	{
		public virtual TModel Model
		{
			get { return this.model; }
			set { SetProperty(ref this.model, value); }
		}
		public TModel model;

		public ItemViewModel(TModel model)
		{
			this.model = model;
		}
	}
}
