/*
 * Database connection providers identified by fixed numeric codes, with None as 0 for no provider.
 */
namespace Win.Common
{
    public enum ConnectionProviderType
    {
        /// <summary>
        /// Zero is also the default of an unset field of this type, so an uninitialized value reads
        /// as None.
        /// </summary>
        None = 0,
        AsaConnectionProvider = 1,
        AccessConnectionProvider = 2,
        AdvantageConnectionProvider = 3,
        DB2ConnectionProvider = 4,
        FirebirdConnectionProvider = 5,
        MSSqlCEConnectionProvider = 6,
        MSSqlConnectionProvider = 7,
        MySqlConnectionProvider = 8,
        NexusDBConnectionProvider = 9,
        ODPConnectionProvider = 10,
        ODPManagedConnectionProvider = 11,
        OleDBConnectionProvider = 12,
        OracleConnectionProvider = 13,
        PostgreSqlConnectionProvider = 14,
        SQLiteConnectionProvider = 15,
        VistaDB5ConnectionProvider = 16,
        InformixConnectionProvider = 17
    }
}
