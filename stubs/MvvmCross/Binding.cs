// Stand-in for MvvmCross 5's data binding (MvvmCross.Binding*): property and command bindings from
// a data context to a target, parsed from "Target Source; ..." text or built with fluent sets.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using MvvmCross.Binding;
using MvvmCross.Binding.Binders;
using MvvmCross.Localization;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Binding
{
    /// <summary>
    /// Binds one source property to one target member: an event of that name runs the bound
    /// command; otherwise the property is set, and an After{Name}Changed event writes back.
    /// </summary>
    public class MvxBinding
    {
        private readonly object _source;
        private readonly PropertyInfo _sourceProperty;
        private readonly object _target;
        private readonly PropertyInfo _targetProperty;
        private readonly EventInfo _targetEvent;
        private ICommand _command;
        private bool _updating;

        public MvxBinding(object source, string sourcePath, object target, string targetName)
        {
            _source = source;
            _target = target;
            _sourceProperty = source.GetType().GetProperties().FirstOrDefault(p => p.Name == sourcePath);
            _targetProperty = target.GetType().GetProperties().FirstOrDefault(p => p.Name == targetName);
            _targetEvent = target.GetType().GetEvent(targetName);
            var changedEvent = target.GetType().GetEvent("After" + targetName + "Changed");
            _targetEvent?.AddEventHandler(target, Handler(_targetEvent, nameof(OnTargetEvent)));
            changedEvent?.AddEventHandler(target, Handler(changedEvent, nameof(OnTargetChanged)));
            if (source is INotifyPropertyChanged notifying)
                notifying.PropertyChanged += OnSourceChanged;
            UpdateTarget();
        }

        private Delegate Handler(EventInfo targetEvent, string method) =>
            Delegate.CreateDelegate(targetEvent.EventHandlerType, this, typeof(MvxBinding).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance));

        private void OnSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == _sourceProperty.Name)
                UpdateTarget();
        }

        private void UpdateTarget()
        {
            if (_updating)
                return;
            _updating = true;
            try
            {
                var value = _sourceProperty.GetValue(_source);
                if (_targetEvent != null)
                    _command = value as ICommand;
                else
                    _targetProperty.SetValue(_target, value);
            }
            catch (Exception exception)
            {
                // As in MvvmCross, a failing target is reported and the binding stays.
                Mvx.Resolve<IMvxTrace>().Trace(MvxTraceLevel.Error, "Binding", "Problem seen during binding execution for " + _sourceProperty.Name + ": " + (exception.InnerException ?? exception).Message);
            }
            finally
            {
                _updating = false;
            }
        }

        private void OnTargetEvent(object sender, EventArgs e)
        {
            if (_command != null && _command.CanExecute(null))
                _command.Execute(null);
        }

        private void OnTargetChanged(object sender, EventArgs e)
        {
            if (_updating)
                return;
            _updating = true;
            try
            {
                _sourceProperty.SetValue(_source, _targetProperty.GetValue(_target));
            }
            finally
            {
                _updating = false;
            }
        }
    }
}

namespace MvvmCross.Binding.Binders
{
    /// <summary>Reads binding text of the form "Text SearchTerm; Click SearchCommand".</summary>
    public static class MvxFromTextBinder
    {
        public static List<MvxBinding> Bind(object source, object target, string bindingText) =>
            Parse(bindingText).Select(pair => new MvxBinding(source, pair.Source, target, pair.Target)).ToList();

        /// <summary>Sets each target property once to the text of its key from the source's TextSource.</summary>
        public static void BindLanguage(object source, object target, string languageText)
        {
            var textSource = (IMvxLanguageBinder)source.GetType().GetProperty("TextSource").GetValue(source);
            foreach (var pair in Parse(languageText))
                target.GetType().GetProperty(pair.Target).SetValue(target, textSource.GetText(pair.Source));
        }

        private static IEnumerable<(string Target, string Source)> Parse(string text) =>
            text.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(part => part.Split(' ', 2, StringSplitOptions.TrimEntries))
                .Select(words => (words[0], words[1]));
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxTaskBasedBindingContext : IMvxBindingContext, IDisposable
    {
        public object DataContext { get; set; }

        public void Dispose()
        {
        }
    }

    public class MvxFluentBindingDescriptionSet<TOwner, TSource> where TOwner : IMvxBindingContextOwner
    {
        private readonly TOwner _owner;
        private readonly List<Func<object, MvxBinding>> _descriptions = new List<Func<object, MvxBinding>>();

        public MvxFluentBindingDescriptionSet(TOwner owner) => _owner = owner;

        public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target)
        {
            var description = new MvxFluentBindingDescription<TTarget, TSource>(target);
            _descriptions.Add(description.CreateBinding);
            return description;
        }

        public void Apply()
        {
            foreach (var description in _descriptions)
                description(_owner.BindingContext.DataContext);
        }
    }

    public class MvxFluentBindingDescription<TTarget, TSource>
    {
        private readonly object _target;
        private string _targetName;
        private string _sourcePath;

        public MvxFluentBindingDescription(object target) => _target = target;

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
        {
            _targetName = MemberName(targetProperty.Body);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            _sourcePath = MemberName(sourceProperty.Body);
            return this;
        }

        private static string MemberName(Expression body) =>
            ((MemberExpression)(body is UnaryExpression convert ? convert.Operand : body)).Member.Name;

        /// <summary>Without For, a command binds to the target's Click.</summary>
        internal MvxBinding CreateBinding(object source) => new MvxBinding(source, _sourcePath, _target, _targetName ?? "Click");
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateBindingSet<TOwner, TSource>(this TOwner owner)
            where TOwner : IMvxBindingContextOwner => new MvxFluentBindingDescriptionSet<TOwner, TSource>(owner);

        public static void BindLanguage(this IMvxBindingContextOwner owner, object target, string sourceKey) =>
            MvxFromTextBinder.BindLanguage(owner.BindingContext.DataContext, target, "Text " + sourceKey);
    }
}
