/*
 * Declares the WOracleDbType class, internal to its assembly and holding no members.
 */
namespace Zentanex.Unity.Communication.DbClient
{
    class WOracleDbType
    {
    }
}
