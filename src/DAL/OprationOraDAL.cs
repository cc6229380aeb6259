/*
 * Implements the same IOprationDAL operations against Oracle through System.Data.OracleClient,
 * taking MyOracleConnection from a new TransactionControl per call and calling
 * ReleaseOraConnection in every finally block. Each call builds its own TransactionControl from
 * _ServerType, so nothing is shared between calls. Only UpdateAllSql and InsertAllSql begin,
 * commit and roll back a transaction; the single-statement update, insert and delete methods run
 * their command without one. Errors become an empty table, "", -1 or false; most are reported
 * through ConnError, Process writes to its own log, and UpdateData and SearchData report nothing.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using PTLSystems.Service.PublicF;

namespace PTLSystems.DAL 
{
    /// <summary>
    /// 操作数据库的类
    /// </summary>
    public class OprationOraDAL : IOprationDAL
    {
        /// <summary>
        /// Forwarded to every TransactionControl this class creates; the only per-instance state.
        /// </summary>
        public string _ServerType;
        public OprationOraDAL(string ServerType)
        {
            _ServerType = ServerType;
        }

        /// <summary>
        /// 执行Sql并将查询结果返回到DataTale中
        /// </summary>
        /// <param name="sql">查询sql语句</param>
        /// <returns> 查询结果返回到DataTale中</returns>        
        public DataTable Getsql(string sql)
        {
            // Fresh connection holder per call, released in finally after either return.
            TransactionControl trans = new TransactionControl(_ServerType);
            
            DataTable dt = new DataTable();
            try
            {
                
                OracleCommand myCommand = new OracleCommand(sql);
                myCommand.Connection = trans.MyOracleConnection;
                myCommand.CommandType = CommandType.Text;
                // DataTable.Load reads every row and builds columns from the result set; on an
                // exception the caller gets the empty table and ConnError gets the message.
                OracleDataReader reader = myCommand.ExecuteReader();                
                dt.Load(reader);
                return dt;
            }
            catch (Exception e)
            {
                trans.ConnError(e.Message);
                return dt;
            }
            finally
            {
                trans.ReleaseOraConnection();
            }
        }

        /// <summary>
        /// 执行Sql返回第一行第一列的值
        /// </summary>
        /// <param name="sql">sql</param>
        /// <returns></returns>
        public string GetFirstData(string sql)
        {
            TransactionControl trans = new TransactionControl(_ServerType);
            string resdata = "";
            try
            {
                OracleCommand myCommand = new OracleCommand(sql);
                myCommand.CommandType = CommandType.Text;
                myCommand.Connection = trans.MyOracleConnection;
                // Null (no rows) leaves resdata empty, and a SQL NULL arrives as DBNull whose
                // ToString is "". Unlike OprationMySqlDAL.GetFirstData, the value is not trimmed.
                if (myCommand.ExecuteScalar() != null)
                {
                    resdata = myCommand.ExecuteScalar().ToString();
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
                trans.ReleaseOraConnection();
            }
        }

        /// <summary>
        /// 更新操作
        /// </summary>
        /// <param name="sql">包含命令sql语句的字符串</param>
        /// <returns></returns>
        public long UpdateSql(string sql)
        {
           
            TransactionControl trans = new TransactionControl(_ServerType);
            try
            {
                
                OracleCommand myCommand = new OracleCommand(sql);           
                myCommand.CommandType = CommandType.Text;                
                myCommand.Connection = trans.MyOracleConnection;
                // Runs on the connection with no transaction begun by this method.
                int res = myCommand.ExecuteNonQuery();
                // Only a positive count is returned: an UPDATE touching 0 rows gives -1, the same
                // value an exception gives.
                if (res > 0)
                {
                    return res;
                }
                else
                {
                    return -1;                  
                }

            }
            catch (Exception e)
            {
                trans.ConnError(e.Message);
                return -1;
            }
            finally
            {
                trans.ReleaseOraConnection();
            }
        }

        /// <summary>
        /// 更新所有sql
        /// </summary>
        /// <param name="sql">包含命令sql语句的字符串</param>
        /// <returns></returns>
        public bool UpdateAllSql(string[] sql)
        {           
            TransactionControl trans = new TransactionControl(_ServerType);
            try
            {
                
                // One command is reused for every statement, sharing the transaction begun below.
                OracleCommand myCommand = new OracleCommand();
                myCommand.CommandType = CommandType.Text;              
                myCommand.Connection = trans.MyOracleConnection;
                trans.BeginOraTransaction();
                myCommand.Transaction = trans.MyOracleTransaction;
                // Statements run in array order; an empty array commits nothing and returns true,
                // and a null array throws here and is rolled back.
                for (int i = 0; i < sql.Length; i++)
                {
                    myCommand.CommandText = sql[i];
                    int res = myCommand.ExecuteNonQuery();
                    // The first negative count logs 'wrong' followed by that statement and returns
                    // false, skipping the commit.
                    if (res < 0)
                    {
                        
                        trans.ConnError("wrong" + sql[i].ToString());
                        return false;
                    }
                }
                // Reached only when every statement returned zero or more; one commit covers all
                // of them.
                trans.CommitOraTransaction();
                return true;
            }
            catch (Exception e)
            {
                // Any exception rolls back the whole batch before the message is logged.
                trans.RollbackOraTransaction();               
                trans.ConnError(e.Message);
                return false;
            }
            finally
            {
                trans.ReleaseOraConnection();
            }
        }

        /// <summary>
        ///  执行单个sql语句
        /// </summary>
        /// <param name="sql">sql</param>
        /// <returns></returns>
        public int InsertSql(string sql)
        {

            TransactionControl trans = new TransactionControl(_ServerType);
            try
            {
                
                OracleCommand myCommand = new OracleCommand(sql);
                myCommand.CommandType = CommandType.Text;
                myCommand.Connection = trans.MyOracleConnection;
                // No transaction is used; zero rows affected returns 0 here, whereas UpdateSql
                // maps 0 to -1.
                int res = myCommand.ExecuteNonQuery();
                if (res < 0)
                {
                   
                    return -1;
                }
                
                return res;
            }
            catch (Exception e)
            {
                trans.ConnError(e.Message);
                return -1;
            }
            finally
            {
                trans.ReleaseOraConnection();
            }
        }

        /// <summary>
        /// 执行多个sql语句
        /// </summary>
        /// <param name="sql">包含多个sql字符数组</param>
        /// <returns></returns>
        public bool InsertAllSql(string[] sql)
        {
            TransactionControl trans = new TransactionControl(_ServerType);
            try
            {
                
                OracleCommand myCommand = new OracleCommand();
                myCommand.CommandType = CommandType.Text;
                myCommand.Connection = trans.MyOracleConnection;
                trans.BeginOraTransaction();
                myCommand.Transaction = trans.MyOracleTransaction;
                // Same sequence as UpdateAllSql, including the 'wrong' prefix in the log.
                for (int i = 0; i < sql.Length; i++)
                {
                    myCommand.CommandText = sql[i];
                    int res = myCommand.ExecuteNonQuery();
                    if (res < 0)
                    {                       
                        trans.ConnError("wrong" + sql[i].ToString());
                        return false;
                    }
                }
                trans.CommitOraTransaction();
                return true;
            }
            catch (Exception e)
            {
                trans.RollbackOraTransaction();             
                trans.ConnError(e.Message);
                return false;
            }
            finally
            {
                trans.ReleaseOraConnection();
            }
        }
        /// <summary>
        /// 执行一个delete的SQL语句
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public long DeleteSql(string sql)
        {
            
            TransactionControl trans = new TransactionControl(_ServerType);
            try
            {
                
                OracleCommand myCommand = new OracleCommand(sql);
                myCommand.CommandType = CommandType.Text;
                myCommand.Connection = trans.MyOracleConnection;                
                // No transaction is used; a DELETE matching no rows returns 0, and -1 comes only
                // from a negative count or an exception.
                int res = myCommand.ExecuteNonQuery();
                if (res < 0)
                {                   
                    return -1;                 

                }
              
                return res;

            }
            catch (Exception e)
            {
                trans.ConnError(e.Message);
                return -1;
            }
            finally
            {
                trans.ReleaseOraConnection();
            }
        }

        /// <summary>
        /// 执行存储过程
        /// </summary>
        /// <param name="ProName">存储过程名字</param>
        /// <param name="inputname">输入参数字符数组</param>
        /// <param name="inputdata">输入参数数据字符数组</param>
        /// <param name="inputtype">输入参数类型</param>
        /// <param name="outputname">返回参数名字数组</param>
        /// <param name="outputdata">返回参数数据数组</param>
        /// <param name="outputtype">返回参数类型</param>
        /// <param name="outputdatainfo">输出参数信息</param>
        /// <returns></returns>
        public bool Process(string ProName, string[] inputname, string[] inputdata, object[] inputtype, string[] outputname, ref string[] outputdata, object[] outputtype, out string[] outputdatainfo)
        {
            // Runs before the try, so a null outputdata throws to the caller; outputdatainfo is
            // sized to outputdata and its entries are not set here.
            outputdatainfo = new string[outputdata.Length];
            TransactionControl trans = new TransactionControl(_ServerType);
            try
            {
                OracleDataAdapter adapter = new OracleDataAdapter();
                adapter.SelectCommand = new OracleCommand();
                adapter.SelectCommand.Connection = trans.MyOracleConnection;
                adapter.SelectCommand.CommandText = ProName;
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                //添加输入参数到流程
                for (int i = 0; i < inputname.Length; i++)
                {
                    // Names are used without a prefix, values are passed as strings, and each
                    // inputtype entry must be a boxed OracleType; inputdata and inputtype must be
                    // at least as long as inputname.
                    OracleParameter dbMyParameter = new OracleParameter(inputname[i].ToString(), (OracleType)inputtype[i]);
                    dbMyParameter.Direction = ParameterDirection.Input;
                    dbMyParameter.Value = inputdata[i].ToString();
                    adapter.SelectCommand.Parameters.Add(dbMyParameter);
                }
                //添加输出参数到流程
                for (int i = 0; i < outputname.Length; i++)
                {
                    // Outputs are declared InputOutput with size 50 and appended after every
                    // input; no value is given to them before execution.
                    OracleParameter dbMyParameter = new OracleParameter(outputname[i].ToString(), (OracleType)outputtype[i], 50);
                    dbMyParameter.Direction = ParameterDirection.InputOutput;
                    adapter.SelectCommand.Parameters.Add(dbMyParameter);
                }
                // The procedure runs directly on the command, outside any transaction.
                adapter.SelectCommand.ExecuteNonQuery();

                for (int i = 0; i < outputdata.Length; i++)
                {
                    // Output i sits at index i + inputname.Length: with 1 input and 2 outputs,
                    // outputdata[1] reads Parameters[2]. An outputdata longer than outputname runs
                    // past the collection and the call returns false.
                    outputdata[i] = adapter.SelectCommand.Parameters[i + inputname.Length].Value.ToString();
                }
                return true;
            }
            catch (Exception e)
             {
                // Errors here go to the log through WriteLog rather than ConnError, with the input
                // and output counts before the message, e.g. '2/3/' followed by the exception
                // text.
                Service.PublicF.WriteLog.writeLog("\\log\\", "Process", inputname.Length + "/" + outputname.Length+"/" +e.Message);
                return false;
            }
            finally
            {
                trans.ReleaseOraConnection();
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="sql">SQL</param>
        /// <param name="dsSet">数据集合</param>
        /// <param name="tablename">表名</param>
        /// <returns></returns>
        public bool UpdateData(string sql, DataSet dsSet, string tablename)
        {
           
            TransactionControl trans = new TransactionControl(_ServerType);
            try
            {
                OracleDataAdapter myAdapter = null;
                OracleCommandBuilder myCommandBuilder = null;
                OracleConnection objConn = trans.MyOracleConnection;
                OracleCommand objCommand = objConn.CreateCommand();
                objCommand.CommandText = sql;
                myAdapter = new OracleDataAdapter(objCommand);
                // Creating the builder attaches it to the adapter so Update can derive insert,
                // update and delete commands from the select in sql.
                myCommandBuilder = new OracleCommandBuilder(myAdapter);
                // Writes the pending row changes of dsSet's tablename table; unlike
                // OprationMySqlDAL.UpdateData there is no Fill beforehand.
                myAdapter.Update(dsSet, tablename);
                return true;
            }
            catch (Exception ex)
            {
                // The exception is discarded without logging; false is the only sign of failure.
                return false;
            }
            finally
            {
                trans.ReleaseOraConnection();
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
                OracleDataAdapter myAdapter = null;
                OracleCommandBuilder myCommandBuilder = null;
                OracleConnection objConn = trans.MyOracleConnection;
                OracleCommand objCommand = objConn.CreateCommand();
                objCommand.CommandText = sql;
                myAdapter = new OracleDataAdapter(objCommand);
                myCommandBuilder = new OracleCommandBuilder(myAdapter);
                // Fill creates tablename in dsSet if it is absent and adds the selected rows to
                // it.
                myAdapter.Fill(dsSet, tablename);
                return true;
            }
            catch (Exception ex)
            {
                // Nothing is logged; false is the only signal of failure.
                return false;
            }
            finally
            {
                trans.ReleaseOraConnection();
            }
        }
    }
}
