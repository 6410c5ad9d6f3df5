/*
 * Sends calls for one service contract through a client command dispatcher and turns their
 * outcomes into user feedback. Each overload builds a lambda that picks a dispatcher and user
 * context for TService and hands it to dispatch_command. dispatch_command runs the call, refreshes
 * the VistA token from client notices and raises toasts for warnings and business exceptions.
 * Exceptions that escape the dispatch are logged, shown, and returned as a DtoResponse carrying a
 * BusinessException. The async overloads do this on a thread-pool work item that completes a
 * TaskCompletionSource, and the synchronous ones run inline.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Unity;
using Prism.Events;
using Prism.Logging;
using VBECS.Common2.ClientContext;
using VBECS.Common2.Dto.ClientContext;
using VBECS.Common2.Message;
using VBECS.Common2.ServiceContract;
using VBECS.Contract;
using VBECS.Contract.Events;
using VBECS.Contract.Interfaces;
using VBECS.Contract.Models.ToastMessage;
using VBECS.Presenters;

namespace renrelio.vbecs.AdminApp.Services
{
    public class ServiceAdapter<TService> : IServiceAdapter<TService> where TService : class, IContract
    {
        private readonly ILoggerFacade _logger;
        private readonly IEventAggregator _eventAggregator;
        private readonly IUnityContainer _container;

        /// <summary>
        /// Lists the service contracts routed to the VistALink dispatcher. Matching is by exact
        /// type, so a type deriving from one of these is not routed there.
        /// </summary>
        private readonly List<Type> _vistALinkServices = new List<Type>
        {
            typeof(IVistALinkService),
            typeof(IVistAAuthenticationService)
        };

        /// <summary>
        /// Several paths below check the logger and event aggregator for null, skipping the log or
        /// showing a MessageBox instead of a toast.
        /// </summary>
        public ServiceAdapter(IEventAggregator eventAggregator, ILoggerFacade logger, IUnityContainer container)
        {
            _eventAggregator = eventAggregator;
            _logger = logger;
            _container = container;
        }

        /// <summary>
        /// IsAssignableFrom is true when T is IVbecsAuthenticationService or a type it inherits or
        /// implements. For those types a new UserContextDto is built from the resolved OS identity;
        /// for any other type the registered IUserContext is resolved.
        /// </summary>
        private IUserContext get_user_context<T>() => typeof(T).IsAssignableFrom(typeof(IVbecsAuthenticationService))
            ? new UserContextDto(_container.Resolve<IOSIdentity>())
            : _container.Resolve<IUserContext>();

        /// <summary>
        /// Chooses the VistALink dispatcher only for the listed contract types. Each call asks
        /// ClientServiceLocator.Instance() again rather than caching the dispatcher.
        /// </summary>
        private ICommandDispatcher get_command_dispatcher<T>() => _vistALinkServices.Contains(typeof(T))
            ? ClientServiceLocator.Instance().CommandDispatcherVistALink
            : ClientServiceLocator.Instance().CommandDispatcher;

        #region ExecuteAsync via Task

        public Task<IDictionary<Guid, IDtoResponseEnvelop<TResult>>> ExecuteAsync<TResult>(IDictionary<Guid, Func<TService, TResult>> commands, bool silent = false)
            where TResult : DtoBase
        {
            TaskCompletionSource<IDictionary<Guid, IDtoResponseEnvelop<TResult>>> tcs = new TaskCompletionSource<IDictionary<Guid, IDtoResponseEnvelop<TResult>>>();
            
            // The commands run one after another on a single thread-pool thread, in the
            // dictionary's enumeration order.
            System.Threading.ThreadPool.QueueUserWorkItem((state) =>
            {
                // Results are keyed by the same Guid as their command, so each key gets one
                // envelope whether the call succeeded or failed.
                Dictionary<Guid, IDtoResponseEnvelop<TResult>> resuts = new Dictionary<Guid, IDtoResponseEnvelop<TResult>>();
                // A null commands dictionary skips the loop, so the task completes with an empty
                // result.
                commands?.ForEach(command =>
                {
                    // Catching per command means one failing call does not stop the remaining
                    // commands.
                    try
                    {
                        IDtoResponseEnvelop<TResult> result = dispatch_command(() => get_command_dispatcher<TService>().ExecuteCommand<TService, TResult>(command.Value, get_user_context<TService>()), silent);
                        resuts.Add(command.Key, result);
                    }
                    catch (Exception ex)
                    {
                        if (_logger != null)
                        {
                            string sep = "\n------------------------------------------------------------------------------------------------";
                            _logger.Log("Service Call Exception Details: " + ex + sep, Category.Exception, Priority.High);
                        }
                        // The silent flag is not consulted here, so dispatcher failures are
                        // reported even for silent calls.
                        if (_eventAggregator == null) MessageBox.Show(ex.Message, "Error");
                        else
                        {
                            ErrorToastMessage toast = new ErrorToastMessage(Guid.NewGuid(), "Error", ex.Message, null, false, ex);
                            _eventAggregator?.GetEvent<AddToastMessageEvent>().Publish(new AddToastMessageEventPayload(toast));
                        }
                        // The failure becomes an envelope with a BusinessException, so callers
                        // read one result shape instead of a faulted task.
                        DtoResponse<TResult> errorResult = new DtoResponse<TResult>();
                        errorResult.Response.AddBusinessException(new BusinessException("Unobserved service exception", ex));
                        resuts.Add(command.Key, errorResult);
                    }
                });
                // This is reached only after the loop, so the task completes once every command
                // has produced an entry.
                tcs.SetResult(resuts);
            });
            return tcs.Task;
        }

        public virtual Task<IDtoResponseEnvelop<TResult>> ExecuteAsync<TResult>(Func<TService, TResult> command, bool silent = false)
            where TResult : DtoBase
        {
            // Follows the same flow as the dictionary overload for a single command: the task is
            // completed with either the dispatched envelope or an error envelope.
            TaskCompletionSource<IDtoResponseEnvelop<TResult>> tcs = new TaskCompletionSource<IDtoResponseEnvelop<TResult>>();
            System.Threading.ThreadPool.QueueUserWorkItem((state) =>
            {
                try
                {
                    IDtoResponseEnvelop<TResult> result = dispatch_command(() => get_command_dispatcher<TService>().ExecuteCommand<TService, TResult>(command, get_user_context<TService>()), silent);
                    tcs.SetResult(result);
                }
                catch (Exception ex)
                {
                    if (_logger != null)
                    {
                        string sep = "\n------------------------------------------------------------------------------------------------";
                        _logger.Log("Service Call Exception Details: " + ex + sep, Category.Exception, Priority.High);
                    }
                    if (_eventAggregator == null) MessageBox.Show(ex.Message, "Error");
                    else
                    {
                        ErrorToastMessage toast = new ErrorToastMessage(Guid.NewGuid(), "Error", ex.Message, null, false, ex);
                        _eventAggregator?.GetEvent<AddToastMessageEvent>().Publish(new AddToastMessageEventPayload(toast));
                    }
                    DtoResponse<TResult> errorResult = new DtoResponse<TResult>();
                    errorResult.Response.AddBusinessException(new BusinessException("Unobserved service exception", ex));
                    tcs.SetResult(errorResult);
                }
            });
            return tcs.Task;
        }

        public Task<IDtoResponseEnvelop<IEnumerable<TResult>>> ExecuteAsync<TResult>(Func<TService, IEnumerable<TResult>> command, bool silent = false)
            where TResult : DtoBase
        {
            TaskCompletionSource<IDtoResponseEnvelop<IEnumerable<TResult>>> tcs = new TaskCompletionSource<IDtoResponseEnvelop<IEnumerable<TResult>>>();
            // This is the sequence variant of the single-command overload; the dispatcher's
            // enumerable ExecuteCommand overload is chosen by the command's type.
            System.Threading.ThreadPool.QueueUserWorkItem((state) =>
            {
                try
                {
                    IDtoResponseEnvelop<IEnumerable<TResult>> result = dispatch_command(() => get_command_dispatcher<TService>().ExecuteCommand<TService, TResult>(command, get_user_context<TService>()), silent);
                    tcs.SetResult(result);
                }
                catch (Exception ex)
                {
                    if (_logger != null)
                    {
                        string sep = "\n------------------------------------------------------------------------------------------------";
                        _logger.Log("Service Call Exception Details: " + ex + sep, Category.Exception, Priority.High);
                    }
                    if (_eventAggregator == null) MessageBox.Show(ex.Message, "Error");
                    else
                    {
                        ErrorToastMessage toast = new ErrorToastMessage(Guid.NewGuid(), "Error", ex.Message, null, false, ex);
                        _eventAggregator?.GetEvent<AddToastMessageEvent>().Publish(new AddToastMessageEventPayload(toast));
                    }
                    DtoResponse<IEnumerable<TResult>> errorResult = new DtoResponse<IEnumerable<TResult>>();
                    errorResult.Response.AddBusinessException(new BusinessException("Unobserved service exception", ex));
                    tcs.SetResult(errorResult);
                }
            });
            return tcs.Task;
        }

        #endregion ExecuteAsync via Task

        #region Execute

        /// <summary>
        /// Executes command via dependency injected service
        /// </summary>
        /// <typeparam name="TResult">Expected result type</typeparam>
        /// <param name="command">Command function</param>
        /// <param name="silent">Indicates if errors and warning should be silent</param>
        /// <returns>Response with expected result type</returns>
        public virtual IDtoResponseEnvelop<TResult> Execute<TResult>(Func<TService, TResult> command, bool silent = false)
            where TResult : DtoBase
        {
            // The WaitCursor is disposed when the method leaves, both after returning the envelope
            // and on the error path.
            using (new renrelio.vbecs.GUI.WaitCursor())
            {
                try
                {
                    return dispatch_command(() => get_command_dispatcher<TService>().ExecuteCommand<TService, TResult>(command, get_user_context<TService>()), silent);
                }
                catch (Exception ex)
                {
                    if (_logger != null)
                    {
                        string sep = "\n------------------------------------------------------------------------------------------------";
                        _logger.Log("Unobserved service exception: " + ex + sep, Category.Exception, Priority.High);
                    }

                    if (_eventAggregator == null) MessageBox.Show(ex.Message, "Error");
                    else
                    {
                        // Unlike the async overloads, the toast text here is fixed and the
                        // exception object is attached for detail.
                        ErrorToastMessage toast = new ErrorToastMessage(Guid.NewGuid(), "Error", "Unobserved service exception", null, false, ex);
                        _eventAggregator?.GetEvent<AddToastMessageEvent>().Publish(new AddToastMessageEventPayload(toast));
                    }
                    DtoResponse<TResult> result = new DtoResponse<TResult>();
                    result.Response.AddBusinessException(new BusinessException("Unobserved service exception", ex));
                    return result;
                }
            }
        }

        /// <summary>
        /// Executes command via dependency injected service
        /// </summary>
        /// <typeparam name="TResult">Expected result type</typeparam>
        /// <param name="command">Command function</param>
        /// <param name="silent">Indicates if errors and warning should be silent</param>
        /// <returns>Response with expected enumerable result type</returns>
        public IDtoResponseEnvelop<IEnumerable<TResult>> Execute<TResult>(Func<TService, IEnumerable<TResult>> command, bool silent = false)
            where TResult : DtoBase
        {
            // Behaves like the single-result Execute, but for commands that return a sequence.
            using (new renrelio.vbecs.GUI.WaitCursor())
            {
                try
                {
                    return dispatch_command(() => get_command_dispatcher<TService>().ExecuteCommand<TService, TResult>(command, get_user_context<TService>()), silent);
                }
                catch (Exception ex)
                {
                    if (_logger != null)
                    {
                        string sep = "\n------------------------------------------------------------------------------------------------";
                        _logger.Log("Unobserved service exception: " + ex + sep, Category.Exception, Priority.High);
                    }

                    if (_eventAggregator == null) MessageBox.Show(ex.Message, "Error");
                    else
                    {
                        ErrorToastMessage toast = new ErrorToastMessage(Guid.NewGuid(), "Error", "Unobserved service exception", null, false, ex);
                        _eventAggregator?.GetEvent<AddToastMessageEvent>().Publish(new AddToastMessageEventPayload(toast));
                    }
                    DtoResponse<IEnumerable<TResult>> result = new DtoResponse<IEnumerable<TResult>>();
                    result.Response.AddBusinessException(new BusinessException("Unobserved service exception", ex));
                    return result;
                }
            }
        }

        #endregion

        /// <summary>
        /// Determines whether [is VistA call failed] [the specified response].
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns><c>true</c> if [is vista call failed] [the specified response]; otherwise, <c>false</c>.</returns>
        private bool is_vista_call_failed(Response response)
        {
            // No client notices means no VistA failure and no token update.
            if (!response.HasClientNotices) return false;
            bool result = false;
            // Every VistA notice is passed to UpdateCurrentToken, including one with a null value,
            // and any null value marks the call failed. For example, a notice with a value
            // followed by one with null updates the token twice and returns true.
            response.ClientNotices.ForEach((x) =>
            {
                if (x.NoticeType == ClientNoticeEnum.VistA)
                {
                    if (x.Value == null) result = true;
                    // The service is resolved for each VistA notice; if resolving or updating
                    // throws, the exception goes to dispatch_command's catch.
                    _container.Resolve<IVistAUserIdentityManager>().UpdateCurrentToken(x.Value);
                }
            });
            return result;
        }

        /// <summary>
        /// Dispatches the command.
        /// </summary>
        /// <typeparam name="T">Expected dispatch result type</typeparam>
        /// <param name="dispatcherCommand">The dispatcher command.</param>
        /// <param name="silent">if set to <c>true</c> [silent].</param>
        /// <returns>IDtoResponseEnvelop&lt;T&gt;.</returns>
        private IDtoResponseEnvelop<T> dispatch_command<T>(Func<IDtoResponseEnvelop<T>> dispatcherCommand, bool silent = false)
        {
            // The command is invoked outside the try, so dispatcher exceptions reach the calling
            // overload's catch rather than the token-update catch below.
            IDtoResponseEnvelop<T> response = dispatcherCommand.Invoke();
            try
            {
                // After a failed VistA call, the connection toast replaces later toasts: silent is
                // set to true, which suppresses the warning and exception toasts.
                if (is_vista_call_failed(response.Response) && !silent)
                {
                    _eventAggregator.GetEvent<AddToastMessageEvent>().Publish(new AddToastMessageEventPayload(new ErrorToastMessage(Guid.NewGuid(), "Error", "Requested operation requires VistALink connection", null, false)));
                    silent = true;
                }
            }
            catch (Exception ex)
            {
                // A token update failure is only logged, and it silences the later toasts for this
                // response.
                _logger.Log("Failed to update VistA token on client side. Error: " + ex.Message, Category.Exception, Priority.High);
                silent = true;
            }
            // Warnings need a non-silent call and an event aggregator. Only the Informational and
            // Warning types produce toasts; other types are skipped.
            if (!silent && _eventAggregator != null && response.Response.HasWarning)
                response.Response.BusinessWarnings.ForEach(x =>
                {
                    if (x.ExceptionType == BusinessWarningEnum.Informational)
                    {
                        InformToastMessage toast = new InformToastMessage(Guid.NewGuid(), "Warning", x.Message, 5000.0);
                        _eventAggregator.GetEvent<AddToastMessageEvent>().Publish(new AddToastMessageEventPayload(toast));
                    }

                    if (x.ExceptionType == BusinessWarningEnum.Warning)
                    {
                        WarningToastMessage toast = new WarningToastMessage(Guid.NewGuid(), "Warning", x.Message);
                        _eventAggregator.GetEvent<AddToastMessageEvent>().Publish(new AddToastMessageEventPayload(toast));
                    }
                });
            // Business exceptions are logged whenever a logger exists, whatever the value of
            // silent.
            if (response.Response.HasException && !ReferenceEquals(_logger, null))
            {
                string sep = "\n------------------------------------------------------------------------------------------------";
                _logger.Log("Exception Details: " + response.Response.BusinessException.Message + sep, Category.Exception, Priority.High);
            }
            // Without an event aggregator, the exception is shown in a message box even for silent
            // calls.
            if (response.Response.HasException && ReferenceEquals(_eventAggregator, null))
            {
                MessageBox.Show(response.Response.BusinessException.Message, "Error");
            }
            else if (response.Response.HasException && !silent)
            {
                // ConfirmationRequired is shown as an information toast. Any other type becomes an
                // error toast, and non-empty Details are wrapped in an ApplicationException
                // attached to it.
                var toast = response.Response.BusinessException.ExceptionType == BusinessExceptionEnum.ConfirmationRequired ? (ToastMessageBase)new InformToastMessage(Guid.NewGuid(), "Information", response.Response.BusinessException.Message) : new ErrorToastMessage(Guid.NewGuid(), "Error", response.Response.BusinessException.Message, null, false, string.IsNullOrEmpty(response.Response.BusinessException.Details) ? null : new ApplicationException(response.Response.BusinessException.Details));
                _eventAggregator?.GetEvent<AddToastMessageEvent>().Publish(new AddToastMessageEventPayload(toast));
            }
            // The envelope is returned unchanged; the notifications above are side effects only.
            return response;
        }
    }
}
