using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace renrelio.vbecs.Common.Configuration
{
	/// <summary>
	/// Reads the primary connection string from an XML settings file: the value of its
	/// &lt;add key="PrimaryDbConnectionString" value="..."/&gt; element, with the reader's database
	/// suffix added to the database name.
	/// </summary>
	internal class DbSettingsReaderXml : IDbSettingsReader
	{
		internal DbSettingsReaderXml()
		{ }

		/// <summary>
		/// The settings file; a relative name resolves against this assembly's folder.
		/// </summary>
		public string DataSourceString { get; internal set; }

		public string PrimaryDbConnectionString
		{
			get
			{
				XDocument root = XDocument.Load(Path.Combine(Path.GetDirectoryName(typeof(DbSettingsReaderXml).Assembly.Location) ?? ".", DataSourceString));
				XAttribute value = root.Descendants("add")
					.Where(e => (string)e.Attribute("key") == "PrimaryDbConnectionString")
					.Select(e => e.Attribute("value"))
					.FirstOrDefault();
				if (value == null)
				{
					throw new ConfigurationErrorsException(String.Format("PrimaryDbConnectionString is missing from the configuration file [{0}]", DataSourceString));
				}
				SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(value.Value);
				builder.InitialCatalog += getDataBaseSuffix();
				return builder.ConnectionString;
			}
		}

		/// <summary>
		/// Empty by default; the _TEST and _PROD subclasses override it.
		/// </summary>
		protected virtual string getDataBaseSuffix()
		{
			return String.Empty;
		}
	}
}
