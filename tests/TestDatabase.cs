using System;
using System.Collections.Generic;
using System.IO;
using iAnywhere.Data.SQLAnywhere;
using QBSearchUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QBSearchUI.Tests
{
    /// <summary>
    /// Writes the company records a test searches into the stand-in database that the host
    /// stand-in names (QBSEARCH_DB), and reads what the host stand-in was handed.
    /// </summary>
    public static class TestDatabase
    {
        public static readonly string CommandLog = Environment.GetEnvironmentVariable("QBSEARCH_COMMAND_LOG");

        /// <summary>
        /// A small company: fields joined by '^', each after a space. Invoice and bill fields:
        /// 1 number, 2 memo, 3 amount, 4-8 address, 9 due date, 10 paid, 11 customer or vendor.
        /// </summary>
        public static void Company()
        {
            Reset((1, EntityTypes.CUSTOMER, "2026-01-10", "0^ Acme Trading^ ^ Retail", 0m),
                  (2, EntityTypes.VENDOR, "2026-01-11", " Zenith Supplies^ Zenith Supplies Ltd", 0m),
                  (10, EntityTypes.INVOICE, "2026-03-05", " Invoice^ 1001^ acme trading order^ 250.00^ 12 High Street^ Leeds^ ^ ^ ^ 20260320^ 0^ 1", 250m),
                  (11, EntityTypes.INVOICE, "2026-03-06", " Invoice^ 1002^ acme trading 20261225^ 1250.00^ ^ ^ ^ ^ ^ 20260320^ 1^ 1", 1250m),
                  (20, EntityTypes.BILL, "2026-03-07", " Bill^ B-7^ zenith supplies^ 80.00^ 1 Mill Lane^ ^ ^ ^ ^ 20260301^ 0^ 2", 80m),
                  (30, EntityTypes.ATTACHED_DOC, "2026-02-01", "doc^@contract.pdf^@ 77^ signed contract", 0m));
        }

        /// <summary>
        /// Empties the records, the searched terms and the index state, then adds the rows given
        /// as (id, kind, ISO date, search_data, amount).
        /// </summary>
        public static void Reset(params (int id, EntityTypes kind, string date, string data, decimal amount)[] rows)
        {
            Execute("delete from mv_search_data");
            Execute("delete from abmc_last_searched_terms");
            Execute("update sa_materialized_view_info set ViewLastRefreshed = null");
            Execute("update sysevent set enabled = 'Y', condition = 'event_condition(''IdleTime'') >= 600 AND event_condition(''Interval'') >= 3600'");
            foreach (var row in rows)
            {
                Execute("insert into mv_search_data values (?, ?, ?, ?, ?)", row.id, (int)row.kind, row.date, row.data, row.amount);
            }
            File.Delete(CommandLog);
        }

        public static List<object> Query(string sql)
        {
            List<object> values = new List<object>();
            Run(command =>
            {
                command.CommandText = sql;
                using (SADataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        values.Add(reader.GetValue(0));
                    }
                }
            });
            return values;
        }

        public static string[] HostCommands()
        {
            return File.Exists(CommandLog) ? File.ReadAllLines(CommandLog) : new string[0];
        }

        private static void Execute(string sql, params object[] values)
        {
            Run(command =>
            {
                command.CommandText = sql;
                foreach (object value in values)
                {
                    command.Parameters.Add(new SAParameter("", value));
                }
                command.ExecuteNonQuery();
            });
        }

        private static void Run(Action<SACommand> action)
        {
            using (SAConnection connection = new SAConnection("DBF=" + Environment.GetEnvironmentVariable("QBSEARCH_DB")))
            {
                connection.Open();
                using (SACommand command = connection.CreateCommand())
                {
                    action(command);
                }
            }
        }
    }
}
