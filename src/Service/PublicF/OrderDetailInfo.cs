/*
 * Runs order SQL through the injected IOprationDAL and turns the answers into simple values. A
 * read gives back the table, or null when it has no rows. Update, insert and delete give true
 * unless the affected-row count is negative. Any exception has its message appended to the daily
 * OrderSqlLog file for this server type, then is rethrown unchanged.
 */
using System;
using System.Data;
using PTLSystems.DAL;

namespace PTLSystems.Service.PublicF
{
    public class OrderDetailInfo
    {
        /// <summary>
        /// Used only as the log file name prefix. A value of "A" writes to OrderSqlLog\A followed
        /// by today's date as yyyyMMdd and ".log" under the program folder.
        /// </summary>
        private readonly string _ServerType;
        private readonly IOprationDAL _oprationDAL;
        public OrderDetailInfo(string ServerType, IOprationDAL oprationDAL)
        {
            _ServerType = ServerType;
            _oprationDAL = oprationDAL;
        }

        public DataTable ReadOrderDatatable(string sql)
        {
            try
            {
                var dataTable = _oprationDAL.Getsql(sql);
                // Gives null rather than an empty table, so callers must check for null. If Getsql
                // itself returns null, reading Rows throws, and that exception is logged and
                // rethrown like any other.
                return dataTable.Rows.Count > 0 ? dataTable : null;
            }
            catch (Exception ex)
            {
                WriteLog.writeLog(@"\OrderSqlLog\", _ServerType, ex.Message);
                // A bare throw keeps the original stack trace for the caller; the log line holds
                // only the message.
                throw;
            }
        }

        public bool UpdateSql(string sql)
        {
            try
            {
                // Zero affected rows still counts as success; only a negative count from the DAL
                // gives false.
                return _oprationDAL.UpdateSql(sql) >= 0;
            }
            catch (Exception ex)
            {
                WriteLog.writeLog(@"\OrderSqlLog\", _ServerType, ex.Message);
                throw;
            }
        }

        public bool InsertSql(string sql)
        {
            try
            {
                return _oprationDAL.InsertSql(sql) >= 0;
            }
            catch (Exception ex)
            {
                WriteLog.writeLog(@"\OrderSqlLog\", _ServerType, ex.Message);
                throw;
            }
        }

        public bool DeleteSql(string sql)
        {
            try
            {
                return _oprationDAL.DeleteSql(sql) >= 0;
            }
            catch (Exception ex)
            {
                WriteLog.writeLog(@"\OrderSqlLog\", _ServerType, ex.Message);
                throw;
            }
        }

        public string GetFirstSql(string sql)
        {
            try
            {
                // Unlike ReadOrderDatatable, the DAL's value is returned as is, with no mapping of
                // empty results.
                return _oprationDAL.GetFirstData(sql);
            }
            catch (Exception ex)
            {
                WriteLog.writeLog(@"\OrderSqlLog\", _ServerType, ex.Message);
                throw;
            }
        }
    }
}
