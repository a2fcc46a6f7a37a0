/*
 * Maps each ProviderType value to a newly built extraction provider, with one private creator per
 * case, so every call returns a separate instance. Most providers are constructed directly.
 * SqlServerCE4 is obtained by name through ExternalProvider.CreateExtractor, and SqlServerCE is
 * served by SqlServerCe35Extractor. A value with no case throws ArgumentOutOfRangeException,
 * naming the value in a message formatted from resources.
 */
using Mindscape.LightSpeed.Generator.Extraction.Properties;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    using System;

    /// <summary>
    /// A helper class to create an instance of a provider.
    /// </summary>
    internal static class ProviderFactory
    {
        /// <summary>
        /// Create a provider of the specified type.
        /// </summary>
        /// <param name="provider">
        /// The type of the provider.
        /// </param>
        /// <returns>
        /// The provider.
        /// </returns>
        public static Provider CreateProvider(ProviderType provider)
        {
            // Each case hands off to its own creator method, which keeps the choice of concrete
            // type per database in one place.
            switch (provider)
            {
                case ProviderType.AmazonSimpleDB:
                    return CreateAmazonSimpleDBProvider();

                case ProviderType.DB2:
                    return CreateDB2Provider();

                case ProviderType.MySql5:
                    return CreateMySql5Provider();

                case ProviderType.Oracle9:
                    return CreateOracle9Provider();

                case ProviderType.PostgreSql8:
                    return CreatePostgreSql8Provider();

                case ProviderType.PostgreSql9:
                    return CreatePostgreSql9Provider();

                case ProviderType.Sqlite3:
                    return CreateSqlite3Provider();

                case ProviderType.SqlServer2000:
                    return CreateSqlServer2000Provider();

                case ProviderType.SqlServer2005:
                    return CreateSqlServer2005Provider();

                case ProviderType.SqlServer2008:
                    return CreateSqlServer2008Provider();

                case ProviderType.SqlServer2012:
                    return CreateSqlServer2012Provider();

                case ProviderType.SqlServerCE:
                    return CreateSqlServerCEProvider();

                case ProviderType.SqlServerCE4:
                    return CreateSqlServerCE4Provider();

                case ProviderType.VistaDB4:
                    return CreateVistaDB4Provider();

                // Covers any value without a case, including a number cast to ProviderType that
                // matches no named member; the message is formatted from the value's ToString.
                default:
                    throw new ArgumentOutOfRangeException("provider", 
                        StringUtils.FormatInvariant(Resources.NoAvailableProvider, provider.ToString()));
            }
        }

        private static Provider CreateAmazonSimpleDBProvider()
        {
            return new AmazonSimpleDBProvider();
        }

        private static Provider CreateDB2Provider()
        {
            return new DB2Provider();
        }

        private static Provider CreateMySql5Provider()
        {
            return new MySql5();
        }

        private static Provider CreateOracle9Provider()
        {
            return new Oracle9();
        }

        private static Provider CreatePostgreSql8Provider()
        {
            return new PostgreSql8();
        }

        /// <summary>
        /// PostgreSql9 inherits all extraction from PostgreSql8 and differs only in Name.
        /// </summary>
        private static Provider CreatePostgreSql9Provider()
        {
            return new PostgreSql9();
        }

        private static Provider CreateSqlite3Provider()
        {
            return new Sqlite3();
        }

        private static Provider CreateSqlServer2000Provider()
        {
            return new SqlServer2000();
        }

        private static Provider CreateSqlServer2005Provider()
        {
            return new SqlServer2005();
        }

        private static Provider CreateSqlServer2008Provider()
        {
            return new SqlServer2008();
        }

        private static Provider CreateSqlServer2012Provider()
        {
            return new SqlServer2012();
        }

        private static Provider CreateSqlServerCEProvider()
        {
            // The SqlServerCE value is served by this extractor type, not by a class named after
            // the enum member.
            return new SqlServerCe35Extractor();
        }

        private static Provider CreateSqlServerCE4Provider()
        {
            // Created from the name "SqlServerCe4" through ExternalProvider rather than by a
            // direct constructor call.
            return ExternalProvider.CreateExtractor("SqlServerCe4");
        }

        private static Provider CreateVistaDB4Provider()
        {
            return new VistaDB4();
        }
    }
}
