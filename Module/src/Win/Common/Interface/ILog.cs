/*
 * Read-only contract exposing two log path strings for SQL logging.
 */
namespace Win.Common.Interface
{
    public interface ILog
    {
        string PathLogSqlCriteriaOperator { get; }
        string PathLogSql { get; }
    }
}
