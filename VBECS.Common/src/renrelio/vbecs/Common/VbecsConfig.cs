using System;
using System.Configuration;
using System.Globalization;

namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Settings of the running program, read from the appSettings of its config file
	/// (&lt;exe&gt;.config), where the installers write PrimaryDbConnectionString.
	/// </summary>
	public sealed class VbecsConfig
	{
		/// <summary>
		/// Command timeout used when the config names none.
		/// </summary>
		private const int DEFAULT_DB_QUERY_TIMEOUT_SECONDS = 90;

		private static readonly VbecsConfig _current = new VbecsConfig();

		private VbecsConfig()
		{
		}

		/// <summary>
		/// The settings of this process.
		/// </summary>
		public static VbecsConfig Current
		{
			get
			{
				return _current;
			}
		}

		/// <summary>
		/// Connection string of the VBECS database.
		/// </summary>
		public string PrimaryDbConnectionString
		{
			get
			{
				string value = ConfigurationManager.AppSettings["PrimaryDbConnectionString"];
				if (value == null)
				{
					throw new ConfigurationErrorsException("PrimaryDbConnectionString is missing from the appSettings of " + AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
				}
				return value;
			}
		}

		/// <summary>
		/// Command timeout of VBECS database queries: the DbQueryTimeoutSeconds setting, 90 seconds
		/// where it is absent.
		/// </summary>
		public int DbQueryTimeoutSeconds
		{
			get
			{
				string value = ConfigurationManager.AppSettings["DbQueryTimeoutSeconds"];
				return value == null ? DEFAULT_DB_QUERY_TIMEOUT_SECONDS : Int32.Parse(value, CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Windows group whose members may use VBECS.
		/// </summary>
		public string VbecsUserDomainGroupName
		{
			get
			{
				return ConfigurationManager.AppSettings["VbecsUserDomainGroupName"];
			}
		}

		/// <summary>
		/// Windows group whose members administer VBECS.
		/// </summary>
		public string VbecsAdminDomainGroupName
		{
			get
			{
				return ConfigurationManager.AppSettings["VbecsAdminDomainGroupName"];
			}
		}

		/// <summary>
		/// Where the VBECS user guide (the forms' help) is.
		/// </summary>
		public string VBECSUserGuideURL
		{
			get
			{
				return ConfigurationManager.AppSettings["VBECSUserGuideURL"];
			}
		}
	}
}
