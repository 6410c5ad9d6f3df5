/*
 * Holds the signed-in user's state for the admin app, filled in asynchronously and kept current
 * through Prism events. The constructor starts authenticating the OS logon name without waiting
 * for it. When that finishes without an exception, the continuation sets Principal and
 * VbecsEnvironment, compares the server's repository version with this assembly's version, and
 * publishes VbecsLoginEvent only if they match. VistA identity is tracked separately: a VistALink
 * login event sets it and a connection-lost event clears it.
 */
using Prism.Events;
using System;
using System.Reflection;
using System.Threading.Tasks;
using renrelio.vbecs.AdminApp.Exceptions;
using VBECS.Common2.ClientContext;
using VBECS.Common2.Dto.User;
using VBECS.Common2.ServiceContract;
using VBECS.Contract.Events;
using renrelio.vbecs.UI.Resources;

namespace renrelio.vbecs.AdminApp.ClientContext
{
    public class UserContext : IUserContext
    {
        public UserContext( IEventAggregator eventAggregator,
                            IOSIdentity osIdentity,
                            IServiceAdapter<IVbecsAuthenticationService> authService)
        {
            OSIdentity = osIdentity;

            // The call is not awaited, so the constructor returns before authentication completes,
            // and Principal and VbecsEnvironment stay null until the continuation runs.
            authService.ExecuteAsync( s => s.Authenticate(new UserAuthenticationRequestDto(true, OSIdentity.LogonUserName)), false).
                ContinueWith(t =>
                             {
                                 // On a failed response nothing is set and no login event is
                                 // published, so Principal and VbecsEnvironment remain null.
                                 if (t.Result.Response.HasException)
                                 {
                                     return;
                                 }

                                 Principal = new GenericPrincipal(t.Result.Result.Principal.DisplayName,
                                                                  t.Result.Result.Principal.Roles);

                                 VbecsEnvironment = t.Result.Result.VbecsEnvironment;

                                 var currentBuildVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

                                 if (!string.Equals(VbecsEnvironment.RepositoryVbecsVersion, currentBuildVersion))
                                 {
                                     Task.Factory.StartNew(() =>
                                                  {
                                                      System.Threading.Thread.Sleep(1000);
                                                      GC.Collect();
                                                  });

                                     throw new UnrecoverableException(
                                          string.Format(ResourceManagerHelper.GetProperty("CommonMismatchedBuild"),
                                                        currentBuildVersion,
                                                        VbecsEnvironment.RepositoryVbecsVersion));
                                 }
                                 // Reached only when the versions match; subscribers receive the
                                 // new principal and whether the environment is production.
                                 eventAggregator.GetEvent<VbecsLoginEvent>().Publish(new VbecsLoginEventPayload(Principal, VbecsEnvironment.IsProduction));
                             });

            // These subscriptions are made in the constructor, so only VistALink events published
            // after construction update VistAUserIdentity.
            eventAggregator.GetEvent<VistALinkLoginEvent>().Subscribe(on_vistalink_login_event);
            eventAggregator.GetEvent<VistALinkConnectionLostEvent>().Subscribe(on_vistalink_connection_lost_event);


        }

        private void on_vistalink_connection_lost_event(VistALinkConnectionLostEventPayload obj)
        {
            VistAUserIdentity = null;
        }

        private void on_vistalink_login_event(VistALinkLoginEventPayload payload)
        {
            VistAUserIdentity = payload.UserIdentity;
        }

        public IOSIdentity OSIdentity { get; }

        public IVistAUserIdentity VistAUserIdentity { get; private set; }

        public IVbecsEnvironment VbecsEnvironment { get; private set; }

        /// <summary>
        /// This has a public setter and is never assigned within this class.
        /// </summary>
        public string CurrentDivisionCode { get; set; }

        public IPrincipal Principal { get; private set; }
    }
}
