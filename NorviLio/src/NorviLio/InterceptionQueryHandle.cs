/*
 * Declares a callback that receives the text of a SQL statement.
 */
namespace NorviLio
{
    public delegate void InterceptionQueryHandle(string sqlText);
}
