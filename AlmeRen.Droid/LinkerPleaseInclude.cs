/*
 * Keeps Android widget and MvvmCross members from being stripped by the Xamarin linker, which
 * removes members that no compiled code references, while data binding reaches them only by
 * reflection. Each Include overload touches the events, properties or constructors of one type,
 * and those references are all that matters. A new widget or framework type used by bindings gets
 * another overload here in the same style.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.IoC;
using System;
using System.ComponentModel;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Navigation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core;

namespace AlmeRen.Droid
{
	public class LinkerPleaseInclude
	{
		public void Include(Button button)
		{
			button.Click += (s, e) => { button.Text = button.Text + ""; };
		}
		public void Include(CheckBox checkBox)
		{
			// Reading and then writing Checked references both the getter and the setter, which
			// two-way bindings need.
			checkBox.CheckedChange += delegate(object sender, CompoundButton.CheckedChangeEventArgs args) { checkBox.Checked = !checkBox.Checked; };
		}
		public void Include(Switch @switch)
		{
			@switch.CheckedChange += delegate(object sender, CompoundButton.CheckedChangeEventArgs args) { @switch.Checked = !@switch.Checked; };
		}
		public void Include(View view)
		{
			view.Click += (s, e) => { view.ContentDescription = view.ContentDescription + ""; };
		}
		public void Include(TextView text)
		{
			// Subscribing to AfterTextChanged and writing Text keeps the event and property that a
			// text binding pairs up; the next line keeps Hint too.
			text.AfterTextChanged += delegate(object sender, Android.Text.AfterTextChangedEventArgs args) { text.Text += ""; };
			text.Hint = text.Hint + "";
		}
		public void Include(CheckedTextView text)
		{
			text.AfterTextChanged += delegate(object sender, Android.Text.AfterTextChangedEventArgs args) { text.Text += ""; };
			text.Hint = text.Hint + "";
		}
		public void Include(CompoundButton cb)
		{
			cb.CheckedChange += delegate(object sender, CompoundButton.CheckedChangeEventArgs args) { cb.Checked = !cb.Checked; };
		}
		public void Include(SeekBar sb)
		{
			// Touches the ProgressChanged event and both directions of Progress.
			sb.ProgressChanged += delegate(object sender, SeekBar.ProgressChangedEventArgs args) { sb.Progress = sb.Progress + 1; };
		}
		public void Include(RadioGroup radioGroup)
		{
			radioGroup.CheckedChange += delegate(object sender, RadioGroup.CheckedChangeEventArgs args) { radioGroup.Check(args.CheckedId); };
		}
		public void Include(RadioButton radioButton)
		{
			radioButton.CheckedChange += delegate(object sender, RadioButton.CheckedChangeEventArgs args) { radioButton.Checked = args.IsChecked; };
		}

		public void Include(RatingBar ratingBar)
		{
			ratingBar.RatingBarChange += delegate(object sender, RatingBar.RatingBarChangeEventArgs args) { ratingBar.Rating = 0 + ratingBar.Rating; };
		}

		public void Include(Android.App.Activity act)
		{
			act.Title = act.Title + "";
		}
		public void Include(System.Collections.Specialized.INotifyCollectionChanged changed)
		{
			changed.CollectionChanged += (s, e) =>
			{
				// Formatting every event-args property keeps each of their getters.
				var test = string.Format("{0}{1}{2}{3}{4}", e.Action, e.NewItems, e.NewStartingIndex, e.OldItems,
					e.OldStartingIndex);
			};
		}
		public void Include(ICommand command)
		{
			command.CanExecuteChanged += (sender, e) =>
			{
				// Calling CanExecute and Execute keeps both members that command bindings invoke.
				if (command.CanExecute(null))
					command.Execute(null);
			};
		}

		public void Include(MvxPropertyInjector injector)
		{
			// Constructing the injector keeps its parameterless constructor.
			injector = new MvxPropertyInjector();
		}
		public void Include(INotifyPropertyChanged changed)
		{
			changed.PropertyChanged += (sender, e) =>
			{
				var test = e.PropertyName;
			};
		}
		public void Include(MvxTaskBasedBindingContext context)
		{
			// Both Dispose and the parameterless constructor of the binding context are
			// referenced.
			context.Dispose();

			var context1 = new MvxTaskBasedBindingContext();
			context1.Dispose();
		}
		public void Include(MvxNavigationService service, IMvxViewModelLoader loader)
		{
			// The call references the two-argument constructor; null fills its first argument.
			service = new MvxNavigationService(null, loader);
		}
	}
}
