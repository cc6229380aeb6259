/*
 * Runs SQL text and stored procedures against MySQL behind the IOprationDAL interface. Each method
 * builds a new TransactionControl from _ServerType, takes its MyMySqlConnection, runs a
 * MySqlCommand, and calls ReleaseMySqlConnection in finally, so calls share no connection or
 * transaction. The single and array write methods begin a transaction before executing and commit
 * only after every statement reports a count of zero or more; an exception rolls back. Failures go
 * to TransactionControl.ConnError and come back as an empty table, "", -1 or false rather than
 * being thrown.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace PTLSystems.DAL 
{
    /// <summary>
    /// 数据库操作类
    /// </summary>
    public class OprationMySqlDAL : IOprationDAL
    {
        /// <summary>
        /// Passed unchanged to every TransactionControl this class creates; it is the only state an
        /// instance keeps.
        /// </summary>
        public string _ServerType;
        /// <summary>
        /// Only stores the server type; nothing connects until a method runs.
        /// </summary>
        public OprationMySqlDAL(string ServerType)
        {
            _ServerType = ServerType;
        }
       


        /// <summary>
        /// 执行Sql并返回为Table类型数据
        /// </summary>
        /// <param name="sql">sql</param>
        /// <returns>DataTable</returns>
        public DataTable Getsql(string sql)
        {
            // A fresh TransactionControl per call supplies the connection, and the finally block
            // releases it whether the query returns or throws.
            TransactionControl trans = new TransactionControl(_ServerType);
            // This table is returned even on failure, so an empty result cannot be told apart from
            // an error except in the log, which gets the error's message.
            DataTable dt = new DataTable();
            try
            {
                MySqlCommand myCommand = new MySqlCommand(sql);
                myCommand.Connection = trans.MyMySqlConnection;
                myCommand.CommandType = CommandType.Text;
                // DataTable.Load reads all rows from the reader and builds the table's columns
                // from the result set's layout.
                MySqlDataReader reader = myCommand.ExecuteReader();
                dt.Load(reader);
                return dt;

            }
            catch (Exception ex)
            {
                trans.ConnError(ex.Message);
                return dt;
            }
            finally
            {
                // Runs after either return above, so the connection is released before the caller
                // receives the table.
                trans.ReleaseMySqlConnection();
            }

        }
        
        /// <summary>
        /// 执行Sql返回第一行第一列的值
        /// </summary>
        /// <param name="sql">sql</param>
        /// <returns></returns>
        public string GetFirstData(string sql)
        {
            // Stays "" when the query fails or yields no row, and that empty string is what the
            // caller gets.
            TransactionControl trans = new TransactionControl(_ServerType);
            string resdata = "";

            try
            {
                MySqlCommand myCommand = new MySqlCommand(sql);
                myCommand.Connection = trans.MyMySqlConnection;
                myCommand.CommandType = CommandType.Text;
                // ExecuteScalar gives null when the result has no rows; a SQL NULL in the first
                // cell comes back as DBNull, whose ToString is empty, so both cases end as "".
                if (myCommand.ExecuteScalar() == null)
                {

                }
                else
                {
                    // Surrounding whitespace is trimmed, so a stored value of ' A1 ' is returned
                    // as 'A1'.
                    resdata = myCommand.ExecuteScalar().ToString().Trim();
                }                
               
                return resdata;
            }
            catch (Exception e)
            {
                trans.ConnError(e.Message);
                return resdata;
            }
            finally
            {
                trans.ReleaseMySqlConnection();
            }
        }//String return

        /// <summary>
        /// 执行一个单条的操作
        /// </summary>
        /// <param name="sql">单条SQL语句</param>
        /// <returns>true 成功</returns>
        public long UpdateSql(string sql)
        {
            //2017/05/02添加 sql务处理机制
            TransactionControl trans = new TransactionControl(_ServerType);
            
            // The command is created before the try; only the setup and execution below can fall
            // into the rollback path.
            MySqlCommand myCommand = new MySqlCommand(sql);
            try
            {
                
                myCommand.CommandType = CommandType.Text;             
                myCommand.Connection = trans.MyMySqlConnection;
                // The transaction begins after the connection is assigned and before
                // ExecuteNonQuery, and is attached to the command so the statement runs inside it.
                trans.BeginMySqlTransaction();
                myCommand.Transaction = trans.MyMySqlTransaction;
                int res = myCommand.ExecuteNonQuery();                
                // A negative count is handed back as is and the commit is skipped; otherwise the
                // commit runs and the count is returned, e.g. an UPDATE touching 3 rows returns 3.
                if (res < 0)
                {
                   
                    return res;

                }
                trans.CommitMySqlTransaction();
                return res;

            }
            catch (Exception e)
            {
                // Rolls back the transaction begun above, logs the message and reports -1.
                trans.RollbackMySqlTransaction();
                trans.ConnError(e.Message);
                return -1;
            }
            finally
            {
                trans.ReleaseMySqlConnection();
            }

        }

        /// <summary>
        /// 执行一组SQL语句
        /// </summary>
        /// <param name="sql">语句数组</param>
        /// <returns>true 成功</returns>
        public bool UpdateAllSql(string[] sql)
        {
            //2017/05/02添加 sql务处理机制
            TransactionControl trans = new TransactionControl(_ServerType);

            try
            {
                
                // One command is reused for every statement; only CommandText changes, so all
                // statements share the connection and the transaction attached below.
                MySqlCommand myCommand = new MySqlCommand();
                myCommand.CommandType = CommandType.Text;                
                myCommand.Connection = trans.MyMySqlConnection;
                trans.BeginMySqlTransaction();
                myCommand.Transaction = trans.MyMySqlTransaction;
                // Statements run in array order. An empty array commits nothing and returns true;
                // a null array throws here and takes the rollback path.
                for (int i = 0; i < sql.Length; i++)
                {
                    myCommand.CommandText = sql[i];
                    int res = myCommand.ExecuteNonQuery();
                    // The first negative count logs that statement with ' update wrong' and
                    // returns false before the commit line is reached.
                    if (res < 0)
                    {
                        trans.ConnError(sql[i] + " update wrong");
                        return false;
                    }
                }
                // Reached only when every statement returned zero or more; one commit covers all
                // of them.
                trans.CommitMySqlTransaction();
                return true;
            }
            catch (Exception e)
            {
                // Any exception, including one from a single statement partway through, rolls back
                // the whole batch before logging.
                trans.RollbackMySqlTransaction();
                trans.ConnError(e.Message);
                return false;
            }
            finally
            {
                trans.ReleaseMySqlConnection();
            }      
      
        }
        
        /// <summary>
        /// 执行插入单条语句
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int InsertSql(string sql)
        {
            //2017/05/02添加 sql务处理机制
            TransactionControl trans = new TransactionControl(_ServerType);
            MySqlCommand myCommand = new MySqlCommand(sql);
            // Starts at 0; -1 is returned only from a negative count or an exception.
            int res = 0;
            try
            {
                
                myCommand.CommandType = CommandType.Text;                
                myCommand.Connection = trans.MyMySqlConnection;
                trans.BeginMySqlTransaction();
                myCommand.Transaction = trans.MyMySqlTransaction;
                res = myCommand.ExecuteNonQuery();
                // Same handling as UpdateSql: a negative count is returned without commit,
                // otherwise the commit runs and the affected row count is returned.
                if (res < 0)
                {
                    
                    return res;
                }
                trans.CommitMySqlTransaction();
                return res;
            }
            catch (Exception e)
            {
                trans.RollbackMySqlTransaction();
                trans.ConnError(e.Message);
                return -1;
            }
            finally
            {
                trans.ReleaseMySqlConnection();
            }      
        }

        /// <summary>
        /// 插入多条语句
        /// </summary>
        /// <param name="sql">SQL语句数组</param>
        /// <returns></returns>
        public bool InsertAllSql(string[] sql)
        {
            //2017/05/02添加 sql务处理机制
            TransactionControl trans = new TransactionControl(_ServerType);
            try
            {
                
                MySqlCommand myCommand = new MySqlCommand();
                myCommand.CommandType = CommandType.Text;                
                myCommand.Connection = trans.MyMySqlConnection;
                trans.BeginMySqlTransaction();
                myCommand.Transaction = trans.MyMySqlTransaction;
                // Same sequence as UpdateAllSql, reusing one command inside one transaction; only
                // the logged suffix ' insert wrong' differs.
                for (int i = 0; i < sql.Length; i++)
                {
                    myCommand.CommandText = sql[i];
                    int res = myCommand.ExecuteNonQuery();
                    if (res < 0)
                    {
                        trans.ConnError(sql[i]+" insert wrong");                       
                        return false;
                    }
                }
                trans.CommitMySqlTransaction();
                return true;
            }
            catch (Exception e)
            {
                trans.RollbackMySqlTransaction();
                trans.ConnError(e.Message);
                return false;
            }
            finally
            {
                trans.ReleaseMySqlConnection();
            }         
        }

        /// <summary>
        /// 执行单条SQl语句Delete
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns></returns>
        public long DeleteSql(string sql)
        {
            //2017/05/02添加 sql务处理机制
            TransactionControl trans = new TransactionControl(_ServerType);
            MySqlCommand myCommand = new MySqlCommand(sql);
            // Held as long although ExecuteNonQuery returns int, matching the method's long return
            // type.
            long res = 0;
            try
            {
                
                myCommand.CommandType = CommandType.Text;                
                myCommand.Connection = trans.MyMySqlConnection;

                trans.BeginMySqlTransaction();
                myCommand.Transaction = trans.MyMySqlTransaction;
                res = myCommand.ExecuteNonQuery();
                // A DELETE matching no rows returns 0 and still commits; -1 comes only from a
                // negative count or an exception.
                if (res < 0)
                {
                   
                    return res;
                }
                trans.CommitMySqlTransaction();
                return res;
            }
            catch (Exception e)
            {
                trans.RollbackMySqlTransaction();
                trans.ConnError(e.Message);
                return -1;
            }
            finally
            {
                trans.ReleaseMySqlConnection();
            }      
           
        }

        /// <summary>
        /// 执行存储过程
        /// </summary>
        /// <param name="ProName">存储过程的名字</param>
        /// <param name="inputname">输入的参数名称</param>
        /// <param name="inputdata">输入的参数数据</param>
        /// <param name="inputtype">输入的参数类型</param>
        /// <param name="outputname">输出变量名称</param>
        /// <param name="outputdata">输出变量数据</param>
        /// <param name="outputtype">输出的类型</param>
        /// <param name="outputdatainfo">输出详细信息</param>
        /// <returns>true 成功</returns>
        public bool Process(string ProName, string[] inputname, string[] inputdata, object[] inputtype, string[] outputname, ref string[] outputdata, object[] outputtype, out string[] outputdatainfo)
        {
            TransactionControl trans = new TransactionControl(_ServerType);
            MySqlDataAdapter adapter = new MySqlDataAdapter();
            // Evaluated before the try, so a null outputdata throws to the caller instead of
            // returning false; outputdatainfo is sized to outputdata and its entries are not set
            // by this method.
            outputdatainfo = new string[outputdata.Length];
            try
            {
                // Only the adapter's SelectCommand is used, and it is executed directly below
                // rather than through Fill.
                adapter.SelectCommand = new MySqlCommand();
                adapter.SelectCommand.Connection = trans.MyMySqlConnection;
                adapter.SelectCommand.CommandText = ProName;
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

                //添加输入的变量
                for (int i = 0; i < inputname.Length; i++)
                {
                    // inputname, inputdata and inputtype are read at the same index, so the latter
                    // two must be at least as long as inputname, and each inputtype entry must be
                    // a boxed MySqlDbType or the cast throws. Names get a '?' prefix and values
                    // are passed as strings.
                    MySqlParameter dbMyParameter = new MySqlParameter("?" + inputname[i].ToString(), (MySqlDbType)inputtype[i]);
                    dbMyParameter.Direction = ParameterDirection.Input;
                    dbMyParameter.Value = inputdata[i].ToString();
                    adapter.SelectCommand.Parameters.Add(dbMyParameter);
                }

                //添加输出的变量
                for (int i = 0; i < outputname.Length; i++)
                {

                    // Output parameters get a size of 100 and are added after all inputs, which
                    // fixes where they sit in the Parameters collection.
                    MySqlParameter dbMyParameter = new MySqlParameter("?" + outputname[i].ToString(), (MySqlDbType)outputtype[i], 100);
                    dbMyParameter.Direction = ParameterDirection.Output;
                    adapter.SelectCommand.Parameters.Add(dbMyParameter);

                }
                // The procedure runs directly on the connection without a transaction being begun.
                adapter.SelectCommand.ExecuteNonQuery();

                for (int i = 0; i < outputdata.Length; i++)
                {
                    // Outputs follow the inputs, so output i is at i + inputname.Length: with 2
                    // inputs and 3 outputs, outputdata[0] reads Parameters[2] and outputdata[2]
                    // reads Parameters[4]. An outputdata longer than outputname runs past the
                    // collection and the call returns false.
                    outputdata[i] = adapter.SelectCommand.Parameters[i + inputname.Length].Value.ToString();
                }

                return true;
            }
            catch (Exception e)
            {
                trans.RollbackMySqlTransaction();             
                trans.ConnError(e.Message);
                return false;
            }
            finally
            {
                trans.ReleaseMySqlConnection();
            }
        }

        /// <summary>
        /// 更新数据(update insert delete)
        /// </summary>
        /// <param name="dsSet">用于填充更新数据表的dataset</param>
        /// <returns></returns>
        public bool UpdateData(string sql, DataSet dsSet, string tablename)
        {
            TransactionControl trans = new TransactionControl(_ServerType);
            try
            {
                
                // Receives the Fill below; only dsSet is written back to the database.
                DataSet dataSet = new DataSet();
                MySql.Data.MySqlClient.MySqlDataAdapter myAdapter = null;
                MySql.Data.MySqlClient.MySqlCommandBuilder myCommandBuilder = null;
                MySql.Data.MySqlClient.MySqlConnection objConn = trans.MyMySqlConnection;
                MySql.Data.MySqlClient.MySqlCommand objCommand = objConn.CreateCommand();
                objCommand.CommandText = sql;
                myAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter(objCommand);
                // Constructing the builder attaches it to the adapter, which lets Update generate
                // INSERT, UPDATE and DELETE commands from the select in sql; that select must
                // return a key column for updates and deletes to be generated.
                myCommandBuilder = new MySql.Data.MySqlClient.MySqlCommandBuilder(myAdapter);
                myAdapter.Fill(dataSet, tablename);
                // Sends each added, modified or deleted row of dsSet's tablename table to the
                // database; unchanged rows are skipped.
                myAdapter.Update(dsSet, tablename);
                return true;
            }
            catch (Exception ex)
            {
                trans.ConnError(ex.Message);
                return false;
            }
            finally
            {
                trans.ReleaseMySqlConnection();
            }
        }


        /// <summary>
        ///  查找数据(select)
        /// </summary>
        /// <param name="sql">要用的sql语句，实例化</param>
        /// <param name="dsSet">用于命令执行的查找条件</param>
        /// <param name="tablename">查找到结果所存放的表</param>
        /// <returns></returns>
        public bool SearchData(string sql, DataSet dsSet, string tablename)
        {
            TransactionControl trans = new TransactionControl(_ServerType);
            try
            {
                MySql.Data.MySqlClient.MySqlDataAdapter myAdapter = null;
                MySql.Data.MySqlClient.MySqlCommandBuilder myCommandBuilder = null;
                MySql.Data.MySqlClient.MySqlConnection objConn = trans.MyMySqlConnection;
                MySql.Data.MySqlClient.MySqlCommand objCommand = objConn.CreateCommand();
                objCommand.CommandText = sql;
                myAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter(objCommand);
                myCommandBuilder = new MySql.Data.MySqlClient.MySqlCommandBuilder(myAdapter);
                // Fill creates tablename in dsSet if it is absent and adds the selected rows to
                // it; the builder above plays no part in a Fill.
                myAdapter.Fill(dsSet, tablename);
                return true;
            }
            catch (Exception ex)
            {
                // The message is logged and false is returned; no exception reaches the caller.
                trans.ConnError(ex.Message);
                return false;
            }
            finally
            {
                trans.ReleaseMySqlConnection();
            }
        }       
    }
}
