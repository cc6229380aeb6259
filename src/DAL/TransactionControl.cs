/*
 * Holds one connection field and one transaction field each for Oracle, SQL Server and MySQL. All
 * of them are built from a single connection string that the constructor picks from the
 * application's configuration by a server-type name. The connection getters open lazily and
 * replace a closed connection with a new open one. The Begin, Commit, Rollback and Release methods
 * act on those same fields, so a caller reads the connection property first, then begins, commits
 * or rolls back, and releases last. ConnError appends an error message to a log file named after
 * the current day.
 */
using System;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Configuration;
using System.IO;
using MySql.Data.MySqlClient;

namespace PTLSystems.DAL
{
    /// <summary>
    /// 事务控制----作用：控制事务，使事务并行执行≈
    /// </summary>
    public class TransactionControl
    {
        /// <summary>
        /// 声明一个OraConnection变量及OraTransaction事务
        /// </summary>
        private OracleConnection _myOracleConnection = null;
        private OracleTransaction _myOracleTransaction = null;

        /// <summary>
        /// 声明一个sqlconnection变量及sqltransaction事务
        /// </summary>
        private SqlConnection _mySqlConnection = null;
        private SqlTransaction _mySqlTransaction = null;

        /// <summary>
        /// 声明一个mysqlconnection变量及mysqltransaction事务
        /// </summary>
        private MySqlConnection _myMySqlConnection = null;
        private MySqlTransaction _myMySqlTransaction = null;

        /// <summary>
        /// 从配置文件按顺序读取字符串
        /// 获取数据库连接字符串
        /// </summary>
        private string _strOraLocConnString = ConfigurationManager.ConnectionStrings["OraLocConnString"].ConnectionString;
        private string _strOraMidConnString = ConfigurationManager.ConnectionStrings["OraMidConnString"].ConnectionString;
        private string _strSqlLocConnString = ConfigurationManager.ConnectionStrings["SqlLocConnection"].ConnectionString;
        private string _strSqlMIDConnString = ConfigurationManager.ConnectionStrings["SqlMidConnection"].ConnectionString;
        private string _strMySqlConnString = ConfigurationManager.ConnectionStrings["MySqlLocConnection"].ConnectionString;
        private string _strMySqlMIDConnString = ConfigurationManager.ConnectionStrings["MySqlMidConnection"].ConnectionString;
        /// <summary>
        /// Set by the constructor and used by every getter, Begin method and reopen path, so all
        /// connections of one instance share this one string.
        /// </summary>
        private string _strConnString = "";

        /// <summary>
        /// 构造函数
        /// </summary>
        public TransactionControl(string ServerType)
        {
            // Names match case-sensitively. Any other value falls through every case and leaves
            // the string as initialized.
            switch (ServerType)
            {
                case "LocalSql":
                    _strConnString = _strSqlLocConnString;
                    break;
                case "MidSql":
                    _strConnString = _strSqlMIDConnString;
                    break;
                case "LocalOra":
                    _strConnString = _strOraLocConnString;
                    break;
                case "MidOra":
                    _strConnString = _strOraMidConnString;
                    break;
                case "LocalMysql":
                    _strConnString = _strMySqlConnString;
                    break;
                case "MidMysql":
                    _strConnString = _strMySqlMIDConnString;
                    break;
            }
        }

        #region 当前数据库 Oracle
        /// <summary>
        /// 建立连接-属性
        /// </summary>
        public OracleConnection MyOracleConnection
        {
            get
            {
                // Null or Closed both lead to a new, opened connection. Any other state, including
                // Broken, returns the existing object as it is.
                if (_myOracleConnection == null)
                {
                    _myOracleConnection = new OracleConnection(_strConnString);
                    _myOracleConnection.Open();
                }
                else
                {
                    if (_myOracleConnection.State == System.Data.ConnectionState.Closed)
                    {
                        _myOracleConnection = new OracleConnection(_strConnString);
                        _myOracleConnection.Open();
                    }
                }
                return _myOracleConnection;
            }
        }

        /// <summary>
        /// 声明连接事务-属性
        /// </summary>
        public OracleTransaction MyOracleTransaction
        {
            get
            {
                // Unlike the SQL Server and MySQL transaction getters, this one never reopens the
                // connection; it only returns the field.
                return _myOracleTransaction;
            }
        }

        /// <summary>
        /// 断开连接-方法
        /// </summary>
        public void ReleaseOraConnection()
        {
            // The field is read without a null check, so the connection getter must have run
            // first. Only an Open connection is disposed and closed; other states are left alone.
            if (_myOracleConnection.State == System.Data.ConnectionState.Open)
            {
                _myOracleConnection.Dispose();
                _myOracleConnection.Close();
            }
        }

        /// <summary>
        /// 定义事务
        /// </summary>
        public void BeginOraTransaction()
        {
            // Needs the connection created first. A closed connection is replaced before
            // BeginTransaction, and any earlier transaction object in the field is overwritten.
            if (_myOracleConnection.State == System.Data.ConnectionState.Closed)
            {
                _myOracleConnection = new OracleConnection(_strConnString);
                _myOracleConnection.Open();
            }
            _myOracleTransaction = _myOracleConnection.BeginTransaction();
        }

        /// <summary>
        /// 提交事务
        /// </summary>
        public void CommitOraTransaction()
        {
            // The null checks make commit and rollback do nothing when no transaction was begun.
            // The field keeps the finished transaction afterwards.
            if (_myOracleTransaction != null)
                _myOracleTransaction.Commit();
        }

        /// <summary>
        /// 回滚事务
        /// </summary>
        public void RollbackOraTransaction()
        {
            if (_myOracleTransaction != null)
                _myOracleTransaction.Rollback();
        }
        #endregion

        #region 当前数据库 sql

        /// <summary>
        /// 建立连接-属性
        /// </summary>
        public SqlConnection MySqlConnection
        {
            get
            {
                if (_mySqlConnection == null)
                {
                    _mySqlConnection = new SqlConnection(_strConnString);
                    _mySqlConnection.Open();
                }
                else
                {
                    // OprationSqlDAL relies on this getter to open the connection before any
                    // command is built on it.
                    if (_mySqlConnection.State == System.Data.ConnectionState.Closed)
                    {
                        _mySqlConnection = new SqlConnection(_strConnString);
                        _mySqlConnection.Open();
                    }
                }
                return _mySqlConnection;
            }
        }

        /// <summary>
        /// 声明连接事务-属性
        /// </summary>
        public SqlTransaction MySqlTransaction
        {
            get
            {
                // Reopening here replaces the connection object, and a transaction begun on the
                // closed connection is begun again on the new one.
                if (_mySqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    _mySqlConnection = new SqlConnection(_strConnString);
                    _mySqlConnection.Open();
                    if (_mySqlTransaction != null) _mySqlTransaction = _mySqlConnection.BeginTransaction();
                }
                return _mySqlTransaction;
            }
        }

        /// <summary>
        /// 断开连接-方法
        /// </summary>
        public void ReleaseSqlConnection()
        {
            // Called in every finally of OprationSqlDAL. Closing a SqlConnection also rolls back
            // any transaction still pending on it.
            if (_mySqlConnection.State == System.Data.ConnectionState.Open)
            {
                _mySqlConnection.Dispose();
                _mySqlConnection.Close();
            }
        }

        /// <summary>
        /// 定义事务
        /// </summary>
        public void BeginSqlTransaction()
        {
            // The connection is read without a null check, so callers fetch MySqlConnection first,
            // as UpdateAllSql does.
            if (_mySqlConnection.State == System.Data.ConnectionState.Closed)
            {
                _mySqlConnection = new SqlConnection(_strConnString);
                _mySqlConnection.Open();
            }
            // The new transaction replaces the field. Commands on this connection must then carry
            // it in their Transaction property.
            _mySqlTransaction = _mySqlConnection.BeginTransaction();
        }

        /// <summary>
        /// 提交事务
        /// </summary>
        public void CommitSqlTransaction()
        {
            if (_mySqlTransaction != null)
                _mySqlTransaction.Commit();
        }

        /// <summary>
        /// 回滚事务
        /// </summary>
        public void RollbackSqlTransaction()
        {
            // Used in the catch blocks of OprationSqlDAL, where a failure before
            // BeginSqlTransaction leaves the field null and makes this do nothing.
            if (_mySqlTransaction != null)
                _mySqlTransaction.Rollback();
        }
        #endregion

        #region 当前数据库 mysql

        /// <summary>
        /// 建立连接-属性
        /// </summary>
        public MySqlConnection MyMySqlConnection
        {
            get
            {
                if (_myMySqlConnection == null)
                {
                    // This getter uses the string chosen by ServerType, like the other getters.
                    _myMySqlConnection = new MySqlConnection(_strConnString);
                    _myMySqlConnection.Open();
                }
                else
                {
                    if (_myMySqlConnection.State == System.Data.ConnectionState.Closed)
                    {
                        _myMySqlConnection = new MySqlConnection(_strConnString);
                        _myMySqlConnection.Open();
                    }
                }
                return _myMySqlConnection;
            }
        }

        /// <summary>
        /// 声明连接事务-属性
        /// </summary>
        public MySqlTransaction MyMySqlTransaction
        {
            get
            {
                if (_myMySqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    // Like the getter above, this reopens with the string chosen by ServerType. A
                    // transaction begun on the closed connection is begun again on the new one.
                    _myMySqlConnection = new MySqlConnection(_strConnString);
                    _myMySqlConnection.Open();
                    if (_myMySqlTransaction != null) _myMySqlTransaction = _myMySqlConnection.BeginTransaction();
                }
                return _myMySqlTransaction;
            }
        }

        /// <summary>
        /// 断开连接-方法
        /// </summary>
        public void ReleaseMySqlConnection()
        {
            // Same rule as the other Release methods: the getter must have created the connection,
            // and only an Open one is closed.
            if (_myMySqlConnection.State == System.Data.ConnectionState.Open)
            {
                _myMySqlConnection.Dispose();
                _myMySqlConnection.Close();
            }
        }

        /// <summary>
        /// 定义事务
        /// </summary>
        public void BeginMySqlTransaction()
        {
            // Like BeginSqlTransaction, this needs the connection created first and overwrites any
            // earlier transaction in the field.
            if (_myMySqlConnection.State == System.Data.ConnectionState.Closed)
            {
                _myMySqlConnection = new MySqlConnection(_strConnString);
                _myMySqlConnection.Open();
            }
            _myMySqlTransaction = _myMySqlConnection.BeginTransaction();
        }

        /// <summary>
        /// 提交事务
        /// </summary>
        public void CommitMySqlTransaction()
        {
            if (_myMySqlTransaction != null)
                _myMySqlTransaction.Commit();
        }

        /// <summary>
        /// 回滚事务
        /// </summary>
        public void RollbackMySqlTransaction()
        {
            if (_myMySqlTransaction != null)
                _myMySqlTransaction.Rollback();
        }
        #endregion

        /// <summary>
        /// 数据库操作出错，写入当天的日志文件
        /// </summary>
        /// <param name="ex"></param>
        public void ConnError(string ex)
        {
            StreamWriter SW;
            // The path is relative, so the file lands in the process's current directory, named
            // with today's year, month and day digits plus .log.
            if (File.Exists(DateTime.Today.ToString("yyyyMMdd") + ".log"))
            {
                SW = new StreamWriter(DateTime.Today.ToString("yyyyMMdd") + ".log", true);
                // Each entry is a separator line, a timestamp line ending in a colon, then the
                // message.
                SW.WriteLine("============================================================================");
                SW.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":");
                SW.WriteLine(ex);
                SW.Close();
            }
            else
            {
                // Opening with append set creates the file when it is absent, so this branch
                // writes the same entry as the one above.
                SW = new StreamWriter(DateTime.Today.ToString("yyyyMMdd") + ".log", true);
                SW.WriteLine("============================================================================");
                SW.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ":");
                SW.WriteLine(ex);
                SW.Close();
            }
        }
    }
}
