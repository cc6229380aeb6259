/*
 * Reads user data through the injected IOprationDAL. ReadUserInfo returns the table, or null when
 * it has no rows. On any exception it appends the message to the daily UserSqlLog file named after
 * ServerType and rethrows.
 */
using System;
using System.Data;
using PTLSystems.DAL;

namespace PTLSystems.Service.PublicF
{
    public class UserInfo
    {
        private readonly string _ServerType;
        private readonly IOprationDAL _oprationDAL;
        public UserInfo(string ServerType, IOprationDAL oprationDAL)
        {
            _ServerType = ServerType;
            _oprationDAL = oprationDAL;
        }

        public DataTable ReadUserInfo(string sql)
        {
            try
            {
                var dataTable = _oprationDAL.Getsql(sql);
                return dataTable.Rows.Count > 0 ? dataTable : null;
            }
            catch (Exception ex)
            {
                WriteLog.writeLog(@"\UserSqlLog\", _ServerType, ex.Message);
                throw;
            }
        }
    }
}
