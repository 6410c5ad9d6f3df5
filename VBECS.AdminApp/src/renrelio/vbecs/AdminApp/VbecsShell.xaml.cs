/*
 * Main window code-behind: binds the injected view model and forwards window closing to a shared
 * composite command.
 */
using System.ComponentModel;
using CommonServiceLocator;
using VBECS.ClientDomain;
using System.Windows.Markup;
using renrelio.vbecs.AdminApp.ViewModels;
using System.Windows;
using Unity;
using Prism.Logging;

namespace renrelio.vbecs.AdminApp
{
    public partial class VbecsShell : Window
    {
        #region Constructors

        public VbecsShell(VbecsShellViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
        #endregion

        #region EventHandlers

        /// <summary>
        /// Executes the window closing composite command when the window closes.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The command is the singleton registered in the bootstrapper. Passing the
            // CancelEventArgs lets the registered commands see, and possibly cancel, the close.
            var closingCommand = ServiceLocator.Current.GetInstance<WindowClosingCompositeCommand>();
            if (closingCommand != null && closingCommand.CanExecute(e))
            {
                closingCommand.Execute(e);
            }
        }

        #endregion
    }

}
