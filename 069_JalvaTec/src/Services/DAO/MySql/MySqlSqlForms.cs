using System.Text.RegularExpressions;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// The MySQL form of the shared SQL's scalar subqueries written with T-SQL's TOP 1, for the MySQL DAOs whose shared
    /// (non-virtual) builders compose such text: "(SELECT TOP 1 ... )" becomes "(SELECT ... LIMIT 1)".
    /// </summary>
    internal static class MySqlSqlForms
    {
        private static readonly Regex SelectTop1 = new Regex(@"\(\s*select\s+top\s*(\(\s*1\s*\)|1\b)\s*", RegexOptions.IgnoreCase);

        /// <summary>
        /// Each "(SELECT TOP 1" loses its TOP, and LIMIT 1 closes the subquery before its closing parenthesis.
        /// </summary>
        internal static string LimitForTop(string sql)
        {
            for (Match m = SelectTop1.Match(sql); m.Success; m = SelectTop1.Match(sql))
            {
                int depth = 0, close = m.Index;
                for (; close < sql.Length; close++)
                {
                    if (sql[close] == '(') depth++;
                    else if (sql[close] == ')' && --depth == 0) break;
                }
                sql = sql.Substring(0, m.Index) + "(SELECT " + sql.Substring(m.Index + m.Length, close - m.Index - m.Length) + " LIMIT 1" + sql.Substring(close);
            }
            return sql;
        }
    }
}
