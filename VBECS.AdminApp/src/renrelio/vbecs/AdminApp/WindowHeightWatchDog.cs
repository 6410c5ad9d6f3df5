/*
 * A XAML markup extension that supplies a window height limited to the primary screen. It logs a
 * warning and falls back to the requested height if the screen query fails.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using Prism.Logging;
using Unity;

namespace renrelio.vbecs.AdminApp
{
    public class WindowHeightWatchDog : MarkupExtension
    {
        private readonly ILoggerFacade _loggerFacade;
        private readonly double _defaultHeight;

        public WindowHeightWatchDog(double heigth)
        {
            // The logger comes from the service locator, so the extension only works once the
            // bootstrapper has set ServiceLocator.Current.
            _loggerFacade = CommonServiceLocator.ServiceLocator.Current.GetInstance<ILoggerFacade>();
            _defaultHeight = heigth;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            try
            {
                // Leaves a 20-pixel margin. For example, a requested height of 1000 on a maximized
                // height of 900 gives 880, while a request of 700 is returned unchanged.
                double maxHeight = (SystemParameters.MaximizedPrimaryScreenHeight - 20d);
                return _defaultHeight > maxHeight
                    ? maxHeight
                    : _defaultHeight;
            }
            catch
            {
                _loggerFacade.Log("Failed to check/adjust shell window height agains screen size. Defaulting to default value: " + _defaultHeight, Category.Warn, Priority.Medium);
                return _defaultHeight;
            }
        }
    }
}
