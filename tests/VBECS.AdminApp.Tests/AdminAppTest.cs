/*
 * Exercises parts of the admin tool that run without WPF: the startup and single-user locks, logon
 * through the authentication service, the global settings reader, the shell view model's module
 * loading and the first-user dialog's button state. Services are replaced by small fakes. Adapter
 * runs each command directly on a given service object and wraps the result, while the fake
 * services record what they were asked. Tests that depend on events wait with a timeout, because
 * logon and shell updates are not awaited directly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NUnit.Framework;
using Prism.Events;
using Prism.Modularity;
using Prism.Unity;
using renrelio.vbecs.admin.GUI;
using renrelio.vbecs.AdminApp.ClientContext;
using renrelio.vbecs.AdminApp.Services;
using renrelio.vbecs.AdminApp.ViewModels;
using renrelio.vbecs.GUI.controls;
using renrelio.vbecs.Lock;
using Unity;
using VBECS.Common2.ClientContext;
using VBECS.Common2.Dto.ClientContext;
using VBECS.Common2.Dto.GlobalConfiguration;
using VBECS.Common2.Dto.User;
using VBECS.Common2.Message;
using VBECS.Common2.ServiceContract;
using VBECS.Contract;
using VBECS.Contract.Events;

namespace renrelio.vbecs.AdminApp.Tests
{
	/// <summary>
	/// The parts of the admin tool that run without WPF: its locks, the global settings reader,
	/// the shell's view model and the first-user dialog.
	/// </summary>
	[TestFixture]
	public class AdminAppTest
	{
		/// <summary>
		/// Settable IVbecsEnvironment for the tests; its name hides System.Environment inside this
		/// class, which is why the user name below is read through the full name.
		/// </summary>
		private class Environment : IVbecsEnvironment
		{
			public string RepositoryVbecsVersion { get; set; }
			public bool IsProduction { get; set; }
		}

		[Test]
		public void TheStartupLockRefusesASecondInstanceUntilTheFirstReleasesIt()
		{
			// Two managers of the same kind act as two instances of the tool; the lock is held
			// across objects, so the second one is refused until the first releases it.
			LockingManagerAdminAppStartup first = new LockingManagerAdminAppStartup();
			LockingManagerAdminAppStartup second = new LockingManagerAdminAppStartup();
			first.CreateLock();
			LockingException refusal = Assert.Throws<LockingException>(second.CreateLock);
			Assert.AreEqual("Another instance of VBECS Administrator is running on this server.", refusal.Message);

			first.ReleaseLock();
			second.CreateLock();
			second.ReleaseLock();
		}

		[Test]
		public void TheSingleUserLockOfTheEnvironmentIsRefusedWhileVbecsHoldsItsToken()
		{
			// The two contexts differ only in whether the environment is production; the
			// constructor gets null because these tests make no service calls.
			UserContextDto test = new UserContextDto(null) { VbecsEnvironment = new Environment { IsProduction = false } };
			UserContextDto production = new UserContextDto(null) { VbecsEnvironment = new Environment { IsProduction = true } };
			// While this global named mutex is held, the test environment's single-user lock is
			// refused and the production one is still granted; after disposal the test lock
			// succeeds.
			using (new SharedMutex(@"Global\renrelio.vbecs.GlobalTestVbecsSyncToken"))
			{
				LockingException refusal = Assert.Throws<LockingException>(new LockingManagerSingleUser(test).CreateLock);
				StringAssert.StartsWith("VBECS is running on the server.", refusal.Message);

				LockingManagerSingleUser productionLock = new LockingManagerSingleUser(production);
				productionLock.CreateLock();
				productionLock.ReleaseLock();
			}
			LockingManagerSingleUser testLock = new LockingManagerSingleUser(test);
			testLock.CreateLock();
			testLock.ReleaseLock();
		}

		/// <summary>
		/// The back-end's client library the adapter stands for: calls go to the service given.
		/// </summary>
		private class Adapter<TService> : IServiceAdapter<TService> where TService : class, IContract
		{
			private readonly TService _service;

			public Adapter(TService service)
			{
				_service = service;
			}

			/// <summary>
			/// Runs the command on the wrapped service at once and wraps its result; silent is
			/// ignored, and an exception from the command reaches the caller unchanged.
			/// </summary>
			public IDtoResponseEnvelop<TResult> Execute<TResult>(Func<TService, TResult> command, bool silent = false) where TResult : DtoBase
			{
				return new DtoResponse<TResult> { Result = command(_service) };
			}

			public Task<IDtoResponseEnvelop<TResult>> ExecuteAsync<TResult>(Func<TService, TResult> command, bool silent = false) where TResult : DtoBase
			{
				// Runs synchronously and returns an already completed task.
				return Task.FromResult(Execute(command, silent));
			}

			/// <summary>
			/// The batch and list overloads throw NotSupportedException, so any call to them fails
			/// the test.
			/// </summary>
			public Task<IDictionary<Guid, IDtoResponseEnvelop<TResult>>> ExecuteAsync<TResult>(IDictionary<Guid, Func<TService, TResult>> commands, bool silent = false) where TResult : DtoBase { throw new NotSupportedException(); }
			public Task<IDtoResponseEnvelop<IEnumerable<TResult>>> ExecuteAsync<TResult>(Func<TService, IEnumerable<TResult>> command, bool silent = false) where TResult : DtoBase { throw new NotSupportedException(); }
			public IDtoResponseEnvelop<IEnumerable<TResult>> Execute<TResult>(Func<TService, IEnumerable<TResult>> command, bool silent = false) where TResult : DtoBase { throw new NotSupportedException(); }
		}

		private class GlobalConfigurationService : IGlobalConfigurationService
		{
			/// <summary>
			/// Holds each application name requested, in order, so the test can count service round
			/// trips.
			/// </summary>
			public readonly List<string> Calls = new List<string>();

			public GlobalConfigurationDtos GetByApplicationName(string applicationName)
			{
				Calls.Add(applicationName);
				// LockTimeout differs per application so the tests can tell which application's
				// values came back; Printer has a null value.
				return new GlobalConfigurationDtos
				{
					GlobalConfigurations = new[]
					{
						new GlobalConfigurationDto { Key = "LockTimeout", Value = applicationName == "VBECS" ? "15" : "5" },
						new GlobalConfigurationDto { Key = "Threshold", Value = "1.5" },
						new GlobalConfigurationDto { Key = "Printer", Value = null }
					}
				};
			}
		}

		private class AuthenticationService : IVbecsAuthenticationService
		{
			public string RepositoryVbecsVersion;
			public string UserName;

			/// <summary>
			/// Keeps the user name sent and answers with a production environment carrying the
			/// repository version the test chose.
			/// </summary>
			public UserAuthenticationResultDto Authenticate(UserAuthenticationRequestDto request)
			{
				UserName = request.UserName;
				return new UserAuthenticationResultDto
				{
					Principal = new GenericPrincipal("MOSS,ANNA", new UserRoles[0]),
					VbecsEnvironment = new Environment { RepositoryVbecsVersion = RepositoryVbecsVersion, IsProduction = true }
				};
			}
		}

		[Test]
		public void TheWindowsUserIsLoggedOnOnlyWhenTheToolsBuildMatchesVbecs()
		{
			// Only the first version is expected to log on; the loop checks both outcomes with
			// fresh objects.
			foreach (string repositoryVersion in new[] { "1.0.0.0", "1.0.0.1" })
			{
				EventAggregator events = new EventAggregator();
				ManualResetEvent loggedOn = new ManualResetEvent(false);
				VbecsLoginEventPayload login = null;
				// The handler sets the event, so the test can wait for a logon that may arrive
				// after the constructor returns.
				events.GetEvent<VbecsLoginEvent>().Subscribe(payload => { login = payload; loggedOn.Set(); });
				AuthenticationService service = new AuthenticationService { RepositoryVbecsVersion = repositoryVersion };

				// Building the context is what starts authentication; nothing else is called on it
				// before the wait.
				UserContext context = new UserContext(events, new WindowsIdentity(), new Adapter<IVbecsAuthenticationService>(service));

				Assert.AreEqual(repositoryVersion == "1.0.0.0", loggedOn.WaitOne(2000), repositoryVersion);
				// Authentication is tried with the Windows user name in both cases, whether or not
				// the logon follows.
				Assert.AreEqual(System.Environment.UserName, service.UserName);
				if (login != null)
				{
					Assert.IsTrue(login.IsProd);
					Assert.AreEqual("MOSS,ANNA", context.Principal.DisplayName);
				}
			}
		}

		[Test]
		public void GlobalSettingsAreReadOncePerApplicationAndConvertedOrRefused()
		{
			GlobalConfigurationService service = new GlobalConfigurationService();
			// The fake adapter is registered in a Unity container and the common service locator
			// is pointed at that container before the reader is constructed.
			UnityContainer container = new UnityContainer();
			container.RegisterInstance<IServiceAdapter<IGlobalConfigurationService>>(new Adapter<IGlobalConfigurationService>(service));
			CommonServiceLocator.ServiceLocator.SetLocatorProvider(() => new UnityServiceLocatorAdapter(container));

			GlobalSettingsReaderService settings = new GlobalSettingsReaderService();
			Assert.AreEqual(15, settings.GetValue<int>("VBECS", "LockTimeout"));
			Assert.AreEqual(1.5m, settings.GetValue<decimal>("VBECS", "Threshold"));
			Assert.IsNull(settings.GetValue<string>("VBECS", "Printer"));
			Assert.AreEqual(5, settings.GetValue<int>("VBECS.AdminApp", "LockTimeout"));
			// Three reads for VBECS and one for VBECS.AdminApp make exactly two service calls, so
			// values are cached per application name.
			CollectionAssert.AreEqual(new[] { "VBECS", "VBECS.AdminApp" }, service.Calls);

			// A missing key throws ArgumentException, while a null value or one that does not
			// convert to the requested type, such as 1.5 to int, throws InvalidOperationException.
			Assert.Throws<ArgumentException>(delegate { settings.GetValue<int>("VBECS", "Missing"); });
			Assert.Throws<InvalidOperationException>(delegate { settings.GetValue<int>("VBECS", "Printer"); });
			Assert.Throws<InvalidOperationException>(delegate { settings.GetValue<int>("VBECS", "Threshold"); });
			// AppSettingsReader returns the value of the application named in AppName.
			Assert.AreEqual(5, new AppSettingsReader { AppName = "VBECS.AdminApp" }.GetValue<int>("LockTimeout"));
		}

		private class ModuleManager : IModuleManager
		{
			/// <summary>
			/// Holds the names of the modules loaded, in call order.
			/// </summary>
			public readonly List<string> Loaded = new List<string>();
			public void Run() { }
			public void LoadModule(string moduleName) { Loaded.Add(moduleName); }
		}

		[Test]
		public void TheShellLoadsTheAdminModulesInOrderWhenTheUserIsLoggedOn()
		{
			// No UI thread exists here, so a plain SynchronizationContext is installed on the test
			// thread before the view model is built.
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			EventAggregator events = new EventAggregator();
			ModuleManager modules = new ModuleManager();
			VbecsShellViewModel shell = new VbecsShellViewModel(events, modules);
			List<string> toasts = new List<string>();
			events.GetEvent<AddToastMessageEvent>().Subscribe(payload => toasts.Add(payload.ToastMessage.Message));
			List<string> changes = new List<string>();
			shell.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

			// The false argument marks a non-production logon, which the shell shows as TEST.
			events.GetEvent<VbecsLoginEvent>().Publish(new VbecsLoginEventPayload(null, false));
			// IsAuthenticated is polled at most 100 times every 50 ms, about 5 seconds.
			for (int wait = 0; wait < 100 && !shell.IsAuthenticated; wait++)
				Thread.Sleep(50);

			CollectionAssert.AreEqual(new[] { "VBECS.Module.VistALinkConnect", "VBECS.Module.Connect", "VBECS.Module.ConfigureUsers", "VBECS.Module.ConfigureInterfaces", "VBECS.Module.ConfigureDivisions" }, modules.Loaded);
			Assert.AreEqual("TEST", shell.Environment);
			CollectionAssert.AreEqual(new[] { "You are logged on to VBECS Administrator." }, toasts);
			// Environment must be raised before IsAuthenticated, and each only once.
			CollectionAssert.AreEqual(new[] { "Environment", "IsAuthenticated" }, changes);
		}

		[Test]
		public void TheFirstUserIsCreatedOnlyOnceItsDuzNameAndInitialsAreGiven()
		{
			using (DlgFirstUser dialog = new DlgFirstUser())
			{
				// The dialog's controls are private fields read by reflection; Create stays
				// disabled until the Duz, name and initials boxes are all filled, and clearing any
				// one of them disables it again.
				VbecsButton create = Field<VbecsButton>(dialog, "_btnOk");
				Assert.AreEqual("&Create", create.Text);
				Assert.IsFalse(create.EnabledButton);

				Field<TextBox>(dialog, "_txtDuz").Text = "53311";
				Field<TextBox>(dialog, "_txtName").Text = "MOSS,ANNA";
				Assert.IsFalse(create.EnabledButton);
				Field<TextBox>(dialog, "_txtInitials").Text = "AM";
				Assert.IsTrue(create.EnabledButton);
				Field<TextBox>(dialog, "_txtName").Text = "";
				Assert.IsFalse(create.EnabledButton);
			}
		}

		/// <summary>
		/// Reads a non-public instance field from the owner's runtime type; private fields declared
		/// in a base class are not found this way.
		/// </summary>
		private static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}
	}
}
