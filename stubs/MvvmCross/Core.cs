// Stand-in for MvvmCross 5's core (MvvmCross.Core*): view models, commands, navigation requests,
// the application and its start, and the setup sequence that platforms build on.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModel : INotifyPropertyChanged
    {
    }

    public abstract class MvxViewModel : IMvxViewModel
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property) =>
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);

        protected void RaisePropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected void ShowViewModel<TViewModel>(object parameterValuesObject = null) where TViewModel : IMvxViewModel =>
            Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(typeof(TViewModel), parameterValuesObject));

        protected void Close(IMvxViewModel viewModel) => Mvx.Resolve<IMvxViewPresenter>().Close(viewModel);
    }

    /// <summary>What to show: the view model type and its Init arguments as text, by name.</summary>
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest()
        {
        }

        public MvxViewModelRequest(Type viewModelType, object parameterValuesObject)
        {
            ViewModelType = viewModelType;
            if (parameterValuesObject != null)
                foreach (var property in parameterValuesObject.GetType().GetProperties())
                    ParameterValues[property.Name] = Convert.ToString(property.GetValue(parameterValuesObject), CultureInfo.InvariantCulture);
        }

        public Type ViewModelType { get; set; }
        public Dictionary<string, string> ParameterValues { get; set; } = new Dictionary<string, string>();
    }

    public interface IMvxViewPresenter
    {
        void Show(MvxViewModelRequest request);
        void Close(IMvxViewModel viewModel);
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request);
    }

    /// <summary>Constructs the view model through the IoC, then calls Init with the request's values.</summary>
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request)
        {
            var viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
            var init = request.ViewModelType.GetMethod("Init", BindingFlags.Public | BindingFlags.Instance);
            if (init != null)
                init.Invoke(viewModel, init.GetParameters().Select(p => request.ParameterValues.TryGetValue(p.Name, out var text)
                    ? Convert.ChangeType(text, p.ParameterType, CultureInfo.InvariantCulture)
                    : (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)).ToArray());
            return viewModel;
        }
    }

    public class MvxCommand : ICommand
    {
        private readonly Action _execute;

        public MvxCommand(Action execute) => _execute = execute;

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute();
    }

    public class MvxCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute((T)parameter);

        public void Execute(object parameter) => _execute((T)parameter);
    }

    public interface IMvxApplication
    {
        void Initialize();
    }

    public interface IMvxAppStart
    {
        void Start();
    }

    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        public void Start() => Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(typeof(TViewModel), null));
    }

    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected IEnumerable<Type> CreatableTypes() => GetType().Assembly.CreatableTypes();

        protected void RegisterNavigationServiceAppStart<TViewModel>() where TViewModel : IMvxViewModel =>
            Mvx.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
    }
}

namespace MvvmCross.Core.Navigation
{
    public class MvxNavigationService
    {
        public MvxNavigationService(object navigationCache, IMvxViewModelLoader viewModelLoader)
        {
        }
    }
}

namespace MvvmCross.Core
{
    /// <summary>
    /// The setup order: IoC, debug trace, plugins (the bootstrap actions of the setup's assembly),
    /// the app and its Initialize, then the last chance.
    /// </summary>
    public abstract class MvxSetup
    {
        public void Initialize()
        {
            MvxSimpleIoCContainer.Initialize();
            InitializeIoC();
            var trace = CreateDebugTrace();
            Mvx.RegisterSingleton(trace);
            foreach (var type in GetType().Assembly.GetTypes().Where(t => typeof(IMvxBootstrapAction).IsAssignableFrom(t) && !t.IsAbstract))
                ((IMvxBootstrapAction)Activator.CreateInstance(type)).Run();
            CreateApp().Initialize();
            InitializeLastChance();
        }

        protected virtual void InitializeIoC() => Mvx.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());

        protected abstract IMvxTrace CreateDebugTrace();

        protected abstract IMvxApplication CreateApp();

        protected virtual void InitializeLastChance()
        {
        }
    }
}
