/*
 * Shell view model: exposes the environment and authentication state to the window. It reacts to a
 * login event by loading the feature modules. Before login, IsAuthenticated is false and
 * Environment is null.
 */
using System;
using Prism.Events;
using Prism.Modularity;
using Prism.Mvvm;
using VBECS.Contract.Events;
using VBECS.Contract.Models.ToastMessage;

namespace renrelio.vbecs.AdminApp.ViewModels
{
    public class VbecsShellViewModel : BindableBase
    {
        private readonly IEventAggregator _eventAggregator;
        private bool _isDebug;
        private string _environment;
        private bool _isAuthenticated;
        private readonly IModuleManager _moduleManager;

        public bool IsDebug
        {
            get { return _isDebug; }
            private set { SetProperty(ref _isDebug, value); }
        }

        public string Environment
        {
            get { return _environment; }
            private set { SetProperty(ref _environment, value); }
        }

        public bool IsAuthenticated
        {
            get { return _isAuthenticated; }
            private set { SetProperty(ref _isAuthenticated, value); }
        }

        public VbecsShellViewModel(
            IEventAggregator eventAggregator,
            IModuleManager moduleManager
            )
        {
            _eventAggregator = eventAggregator;
            // ThreadOption.UIThread makes the handler run on the UI thread, so the property
            // changes and module loading happen there.
            _eventAggregator.GetEvent<VbecsLoginEvent>().Subscribe(on_vbecs_login_event, ThreadOption.UIThread);
            _moduleManager = moduleManager;
        }

        private void on_vbecs_login_event(VbecsLoginEventPayload payload)
        {
            // Modules are loaded on demand only after a login, in this fixed order.
            _moduleManager.LoadModule("VBECS.Module.VistALinkConnect");
            _moduleManager.LoadModule("VBECS.Module.Connect");
            _moduleManager.LoadModule("VBECS.Module.ConfigureUsers");
            _moduleManager.LoadModule("VBECS.Module.ConfigureInterfaces");
            _moduleManager.LoadModule("VBECS.Module.ConfigureDivisions");

            // The label comes only from the login payload's IsProd flag.
            Environment = payload.IsProd ? "PROD" : "TEST";

            _eventAggregator.GetEvent<AddToastMessageEvent>().Publish(new AddToastMessageEventPayload(new SuccessToastMessage(Guid.NewGuid(), "Vbecs Connect", Properties.Resources.UserLoggedInVBECSAdmin, 5000, false)));
            // Set last, so anything bound to it changes only after the modules are loaded and the
            // toast is published.
            IsAuthenticated = true;
        }
    }
}
