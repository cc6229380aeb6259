/*
 * Runs SQL text, statement batches and stored procedures against SQL Server through SqlClient.
 * Each call builds a fresh TransactionControl from the stored server type and reads
 * con.MySqlConnection, which opens the connection. It then does its work, and in finally calls
 * ReleaseSqlConnection, which closes the connection if it is still open. Exceptions raised inside
 * the try blocks are caught rather than thrown. Most methods pass the message to ConnError, which
 * appends it to the day's log file, and return an empty table, an empty string, -1 or false. Only
 * UpdateAllSql and InsertAllSql run their statements inside one transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using System.Windows.Forms;

namespace PTLSystems.DAL
{
    /// <summary>
    /// 访问sql数据库
    /// </summary>
    public class OprationSqlDAL : IOprationDAL
    {
        /// <summary>
        /// 服务器类型
        /// </summary>
        public string _ServerType;

        /// <summary>
        /// 构造函数
        /// </summary>
        public OprationSqlDAL(string ServerType)
        {
            // Kept as given and handed to every new TransactionControl. Its constructor maps names
            // such as LocalSql or MidSql to a configured connection string, and a value it does
            // not list matches no case.
            _ServerType = ServerType;
        }

        /// <summary>
        /// 得到返回数据集
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <returns>数据集</returns>
        public DataTable Getsql(string sql)
        {
            // A new TransactionControl per call means every query opens its own connection through
            // the MySqlConnection getter. The table is created before the try so that the catch
            // can still return it.
            TransactionControl con = new TransactionControl(_ServerType);
            System.Data.DataTable dt = new DataTable();
            try
            {
                SqlCommand com = new SqlCommand(sql);
                com.Connection = con.MySqlConnection;
                com.CommandType = CommandType.Text;
                SqlDataReader dr = com.ExecuteReader();
                dt.Load(dr);
                return dt;
            }
            catch (Exception ex)
            {
                // On failure the message goes to the dated log and dt is returned as it stood,
                // empty when the failure came before Load, so callers cannot tell an error from a
                // query with no rows.
                con.ConnError(ex.Message);
                return dt;
            }
            finally
            {
                con.ReleaseSqlConnection();
            }
        }

        /// <summary>
        /// 得到第一列第一个值
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <returns>第一列第一行</returns>
        public string GetFirstData(string sql)
        {
            TransactionControl con = new TransactionControl(_ServerType);
            string result = "";
            try
            {
                SqlCommand com = new SqlCommand(sql);
                com.Connection = con.MySqlConnection;
                com.CommandType = CommandType.Text;
                // ExecuteScalar gives the first column of the first row, and the statement is
                // executed twice: once for this test and once to read the value. With no rows the
                // test fails and result stays empty. A NULL in that cell comes back as DBNull,
                // which passes the test, and its ToString is also an empty string.
                if (com.ExecuteScalar() != null)
                {
                    result = com.ExecuteScalar().ToString();
                }
                return result;
            }
            catch (Exception ex)
            {
                con.ConnError(ex.Message);
                return result;
            }
            finally
            {
                con.ReleaseSqlConnection();
            }
        }

        /// <summary>
        /// 按照更改的次数返回值,出错返回-1
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <returns>受影响的行数</returns>
        public Int64 UpdateSql(string sql)
        {
            // Returns ExecuteNonQuery's count widened to Int64; an UPDATE matching 3 rows gives 3.
            // Errors are logged and give -1, which SqlClient also reports for statements with no
            // row count, so -1 alone does not prove a failure.
            TransactionControl con = new TransactionControl(_ServerType);
            SqlCommand com = new SqlCommand(sql);
            try
            {
                com.CommandType = CommandType.Text;
                com.Connection = con.MySqlConnection;
                return com.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                con.ConnError(ex.Message);
                return -1;
            }
            finally
            {
                con.ReleaseSqlConnection();
            }
        }

        /// <summary>
        /// 更新所有事务,出错返回false
        /// </summary>
        /// <param name="sql">更新的语句数组</param>
        /// <returns>是否成功</returns>
        public bool UpdateAllSql(string[] sql)
        {
            // A null array fails at sql.Length inside the try, so it is logged and reported as
            // false rather than thrown.
            TransactionControl con = new TransactionControl(_ServerType);

            try
            {
                SqlCommand com = new SqlCommand();
                com.CommandType = CommandType.Text;
                // The connection must be fetched before BeginSqlTransaction, which reads the
                // connection field without a null check. The command then has to carry the
                // transaction, because SqlClient refuses to run a command on a connection with a
                // pending transaction unless its Transaction is set.
                com.Connection = con.MySqlConnection;

                //开启事务
                con.BeginSqlTransaction();

                //关联事务
                com.Transaction = con.MySqlTransaction;

                //更新所有语句
                for (int i = 0; i < sql.Length; i++)
                {
                    // Statements run in array order on one command; an empty array commits an
                    // empty transaction and returns true. A count of -1 also comes from a
                    // statement that reports no row count, such as DDL, so it is a failure only
                    // when the statement rolled the transaction back as well.
                    com.CommandText = sql[i];
                    int ret = com.ExecuteNonQuery();
                    if (ret < 0 && com.Transaction.Connection == null)
                    {
                        con.ConnError("wrong" + sql[i].ToString());
                        // This path calls neither commit nor rollback. The transaction has already
                        // lost its connection, so it is finished, and the connection is closed in
                        // finally.
                        return false;
                    }
                }

                //提交事务
                con.CommitSqlTransaction();

                return true;
            }
            catch (Exception ex)
            {
                // Rollback does nothing when the failure came before a transaction existed.
                // Otherwise it undoes the statements of the batch already run, so a failing
                // statement leaves none of the earlier ones applied.
                con.RollbackSqlTransaction();
                con.ConnError(ex.Message);
                return false;
            }
            finally
            {
                //关闭数据库库
                con.ReleaseSqlConnection();
            }

        }

        /// <summary>
        /// 用来插入语句
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <returns>受到影响的行数,错误是返回-1</returns>
        public int InsertSql(string sql)
        {
            // Same pattern as UpdateSql, with an int result: the affected row count, or -1 after a
            // logged error.
            TransactionControl con = new TransactionControl(_ServerType);

            SqlCommand com = new SqlCommand(sql);
            try
            {
                com.CommandType = CommandType.Text;
                com.Connection = con.MySqlConnection;
                return com.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                con.ConnError(ex.Message);
                return -1;
            }
            finally
            {
                con.ReleaseSqlConnection();
            }
        }

        /// <summary>
        /// 插入多条语句
        /// </summary>
        /// <param name="sql">sql集合</param>
        /// <returns>是否成功</returns>
        public bool InsertAllSql(string[] sql)
        {
            // Nothing here checks that the statements are inserts, so this runs exactly the same
            // steps as UpdateAllSql, in the same order, with the same commit and rollback rules.
            TransactionControl con = new TransactionControl(_ServerType);

            try
            {
                SqlCommand com = new SqlCommand();
                com.CommandType = CommandType.Text;
                com.Connection = con.MySqlConnection;

                //开启事务
                con.BeginSqlTransaction();
                //关联事务
                com.Transaction = con.MySqlTransaction;
                //更新所有语句
                for (int i = 0; i < sql.Length; i++)
                {
                    // Same order rule as UpdateAllSql: statements run in array order inside one
                    // transaction, and a count of -1 fails only with the transaction rolled back.
                    com.CommandText = sql[i];
                    int ret = com.ExecuteNonQuery();
                    if (ret < 0 && com.Transaction.Connection == null)
                    {
                        con.ConnError("wrong" + sql[i].ToString());
                        return false;
                    }
                }

                //提交事务
                con.CommitSqlTransaction();
                return true;
            }
            catch (Exception ex)
            {
                //事务回滚
                con.RollbackSqlTransaction();
                //输出异常信息
                con.ConnError(ex.Message);
                return false;
            }
            finally
            {
                //关闭数据库连接
                con.ReleaseSqlConnection();
            }
        }

        /// <summary>
        /// 删除单挑数据
        /// </summary>
        /// <param name="sql">删除数据的sql</param>
        /// <returns>返回影响行数</returns>
        public Int64 DeleteSql(string sql)
        {
            // Same pattern as UpdateSql; the statement kind is not checked, and errors give -1.
            TransactionControl con = new TransactionControl(_ServerType);
            SqlCommand com = new SqlCommand(sql);
            try
            {
                com.CommandType = CommandType.Text;
                com.Connection = con.MySqlConnection;
                return com.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                con.ConnError(ex.Message);
                return -1;
            }
            finally
            {
                con.ReleaseSqlConnection();
            }
        }

        /// <summary>
        /// 执行存储过程
        /// </summary>
        /// <param name="ProName">存储过程名字</param>
        /// <param name="inputname">输入参数名字</param>
        /// <param name="inputdata">输入参数值</param>
        /// <param name="inputtype">输入参数类型</param>
        /// <param name="outputname">输出参数名字</param>
        /// <param name="outputdata">输出参数值</param>
        /// <param name="outputtype">输出参数类型</param>
        /// <param name="outputdatainfo">输出参数信息</param>
        /// <returns>布尔值</returns>
        public bool Process(string ProName, string[] inputname, string[] inputdata, Object[] inputtype ,string[] outputname, ref string[] outputdata, Object[] outputtype,out string[] outputdatainfo)
        {
            // Parameters are added inputs first, in array order, then outputs. That layout is what
            // lets the results be read back by index after the call.
            TransactionControl con = new TransactionControl(_ServerType);
            SqlDataAdapter adapter = new SqlDataAdapter();

            // Sized from outputdata before the try, so outputdata must not be null. Its entries
            // are never filled and stay null.
            outputdatainfo = new string[outputdata.Length];
            try
            {
                adapter.SelectCommand = new SqlCommand();
                adapter.SelectCommand.Connection = con.MySqlConnection;
                adapter.SelectCommand.CommandText = ProName;
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                for (int i = 0; i < inputname.Length; i++)
                {
                    // Each inputtype entry must be a boxed SqlDbType for this cast to succeed.
                    // inputdata and inputtype must be at least as long as inputname. Each name
                    // gets an @ prefix, and each value is passed as its string form under the
                    // declared type.
                    SqlParameter parameter =
                      new SqlParameter("@" + inputname[i].ToString(),
                       (System.Data.SqlDbType)inputtype[i]);
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = inputdata[i].ToString();
                    adapter.SelectCommand.Parameters.Add(parameter);
                }
                for (int i = 0; i < outputname.Length; i++)
                {

                    SqlParameter parameter =
                      new SqlParameter("@" + outputname[i].ToString(),
                       (System.Data.SqlDbType)outputtype[i],100);
                    parameter.Direction = ParameterDirection.Output;
                    adapter.SelectCommand.Parameters.Add(parameter);
                }
                // The procedure runs through ExecuteNonQuery, so any result set it returns is
                // discarded. The adapter only holds the command.
                adapter.SelectCommand.ExecuteNonQuery();
                for (int i = 0; i < outputdata.Length; i++)
                {
                    // Output i sits after every input; with 2 inputs and 1 output, outputdata[0]
                    // comes from Parameters[2]. A NULL output gives DBNull, whose string is empty.
                    // An outputdata longer than outputname runs past the parameter list and ends
                    // in the catch.
                    outputdata[i] = adapter.SelectCommand.Parameters[i + inputname.Length].Value.ToString();
                }
                return true;

            }
            catch (Exception ex)
            {
                // No transaction is begun in this method, so the rollback finds none and does
                // nothing. The error is logged and false returned.
                con.RollbackSqlTransaction();
                con.ConnError(ex.Message);
                return false;
            }
            finally
            {
                //关闭数据库库
                con.ReleaseSqlConnection();
            }
        }

        /// <summary>
        /// 更新DataSet
        /// </summary>
        /// <param name="sql">要更新的sql语句</param>
        /// <returns>是否成功</returns>
        public bool UpdateData(string sql, DataSet dsSet, string tablename)
        {
            TransactionControl con = new TransactionControl(_ServerType);
            try
            {
                DataSet dsinfo = new DataSet();
                SqlDataAdapter comAdapter = null;
                SqlCommandBuilder cmBuilder = null;
                SqlConnection cnn = con.MySqlConnection;
                SqlCommand cmd = cnn.CreateCommand();
                cmd.CommandText = sql;
                // The select in sql becomes the adapter's SelectCommand. The SqlCommandBuilder
                // created on the adapter attaches itself and generates INSERT, UPDATE and DELETE
                // commands when Update runs, so it needs no later reference. For updates and
                // deletes, the select must return a primary or unique key.
                comAdapter = new SqlDataAdapter(cmd);
                cmBuilder = new SqlCommandBuilder(comAdapter);
                // The fill goes into a throwaway DataSet. The rows written back come from the
                // table named tablename in dsSet: its added, changed and deleted rows are applied
                // and then accepted.
                comAdapter.Fill(dsinfo, tablename);
                comAdapter.Update(dsSet, tablename);
                return true;
            }
            catch (Exception)
            {
                // Errors are neither logged nor rethrown; false is the only sign of failure.
                return false;
            }
            finally
            {
                //关闭数据库库
                con.ReleaseSqlConnection();
            }
        }

        /// <summary>
        /// 是否成功
        /// </summary>
        /// <param name="sql">要查找的语句</param>
        /// <param name="dsSet">要更新的DataSet</param>
        /// <param name="tablename">表名</param>
        /// <returns></returns>
        public bool SearchData(string sql, DataSet dsSet, string tablename)
        {
            TransactionControl con = new TransactionControl(_ServerType);
            try
            {
                SqlDataAdapter comAdapter = null;
                SqlCommandBuilder cmBuilder = null;
                SqlConnection cnn = con.MySqlConnection;
                SqlCommand cmd = cnn.CreateCommand();
                cmd.CommandText = sql;
                comAdapter = new SqlDataAdapter(cmd);
                cmBuilder = new SqlCommandBuilder(comAdapter);
                // Fill adds the rows to the table named tablename in dsSet, creating the table
                // when it is absent. Where that table has a primary key, matching rows are
                // refreshed instead of appended; on a keyless table, repeated calls add the rows
                // again.
                comAdapter.Fill(dsSet, tablename);
                return true;
            }
            catch (Exception)
            {
                // As in UpdateData, a failure returns false with no log entry.
                return false;
            }
            finally
            {
                //关闭数据库库
                con.ReleaseSqlConnection();
            }
        }

    }
}
