/*
 * Database settings readers in test and production variants. The Xml and Release subclasses differ
 * only in the suffix they report, _TEST or _PROD. The Release path resolves nothing: asking it for
 * the primary connection string always throws ConfigurationErrorsException, so configuration has
 * to come through the XML-based readers.
 */
using System;
using System.Configuration;

namespace renrelio.vbecs.Common.Configuration
{
    internal class DbSettingsReaderXmlTest : DbSettingsReaderXml
    {
        protected override string getDataBaseSuffix()
        {
            return "_TEST";
        }
    }

    internal class DbSettingsReaderXmlProd : DbSettingsReaderXml
    {
        protected override string getDataBaseSuffix()
        {
            return "_PROD";
        }
    }

    internal class DbSettingsReaderReleaseTest : DbSettingsReaderRelease
    {
        protected override string getDataBaseSuffix()
        {
            return "_TEST";
        }
    }

    internal class DbSettingsReaderReleaseProd : DbSettingsReaderRelease
    {
        protected override string getDataBaseSuffix()
        {
            return "_PROD";
        }
    }

    internal class DbSettingsReaderRelease : IDbSettingsReader
    {
        #region Methods

        internal DbSettingsReaderRelease()
        { }

        /// <summary>
        /// Throws on every access rather than returning null.
        /// </summary>
        public string PrimaryDbConnectionString
        {
            get
            {
                throw new ConfigurationErrorsException("Auto Detection Logic has been temporarily deprecated. You must use a XML configuration file.");
            }
        }

        private void read_db_settings()
        {
            throw new ConfigurationErrorsException("Auto Detection Logic has been temporarily deprecated. You must use a XML configuration file.");
        }

        /// <summary>
        /// The default suffix is empty; the Test and Prod subclasses override it.
        /// </summary>
        protected virtual string getDataBaseSuffix()
        {
            return String.Empty;
        }
        #endregion
    }
}
