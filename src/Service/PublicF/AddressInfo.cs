/*
 * Runs caller-supplied SQL through an IOprationDAL: two methods return a DataTable and one runs an
 * update. Each writes the exception message to an AddressSqlLog log keyed by the server type, then
 * rethrows it, so callers still see the failure.
 */
using System;
using System.Data;
using PTLSystems.DAL;

namespace PTLSystems.Service.PublicF
{
    public class AddressInfo
    {
        private readonly string _ServerType;
        private string sql;
        private readonly IOprationDAL _oprationDAL;
        private DataTable _MyDataTable; //初始目的储位datatable 
        public AddressInfo(string ServerType, IOprationDAL oprationDAL)
        {
            _ServerType = ServerType;
            _oprationDAL = oprationDAL;
        }

        public DataTable ReadAddressDatatable(string sql)
        {
            try
            {
                var dataTable = _oprationDAL.Getsql(sql);
                // An empty result becomes null, so callers must check for null rather than test
                // Rows.Count.
                return dataTable.Rows.Count > 0 ? dataTable : null;
            }
            catch (Exception ex)
            {
                WriteLog.writeLog(@"\AddressSqlLog\", _ServerType, ex.Message);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }
        public bool UpdateSql(string sql)
        {
            try
            {
                // Any non-negative count, including zero rows affected, counts as success.
                return _oprationDAL.UpdateSql(sql) >= 0;
            }
            catch (Exception ex)
            {
                WriteLog.writeLog(@"\AddressSqlLog\", _ServerType, ex.Message);
                throw;
            }
        }


        public DataTable ReadDatatable(string sql)
        {
            try
            {
                // Unlike ReadAddressDatatable, an empty table is returned as is, not as null.
                return _oprationDAL.Getsql(sql);
            }
            catch (Exception ex)
            {
                WriteLog.writeLog(@"\AddressSqlLog\", _ServerType, ex.Message);
                throw;
            }
        }
    }
}
