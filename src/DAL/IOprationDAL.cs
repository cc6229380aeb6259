using System;
using System.Data;
using System.Data.SqlClient;

namespace PTLSystems.DAL
{
    /// <summary>
    /// 数据访问的接口
    /// </summary>
    public interface IOprationDAL
    {
        /// <summary>
        /// 得到返回数据集
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <returns>数据集</returns>
        DataTable Getsql(string sql);

        /// <summary>
        /// 得到第一个值
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <returns>第一列第一行</returns>
        string GetFirstData(string sql);

        /// <summary>
        /// 按照更改的次数返回值,出错返回-1
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <returns>受影响的行数</returns>
        Int64 UpdateSql(string sql);

        /// <summary>
        /// 更新所有事务
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <returns>是否成功</returns>
        bool UpdateAllSql(string[] sql);

        /// <summary>
        /// 用来插入语句，
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <returns>受到影响的行数,错误是返回-1</returns>
        int InsertSql(string sql);

        /// <summary>
        /// 插入多条语句
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        bool InsertAllSql(string[] sql);

        /// <summary>
        /// 删除单挑数据
        /// </summary>
        /// <param name="sql">删除的sql语句</param>
        /// <returns>返回影响行数</returns>
        Int64 DeleteSql(string sql);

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
        /// <param name="outputinfo">输出参数信息</param>
        /// <returns>布尔值</returns>
        bool Process(string ProName, string[] inputname, string[] inputdata, Object[] inputtype, string[] outputname, ref string[] outputdata, Object[] outputtype,out string[] outputinfo);

        /// <summary>
        /// 更新DataSet
        /// </summary>
        /// <param name="sql">要更新的sql语句</param>
        /// <returns>是否成功</returns>
        bool UpdateData(string sql, DataSet dsSet, string tablename);

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sql">要搜索的sql语句</param>
        /// <returns>是否成功</returns>
        bool SearchData(string sql, DataSet dsSet, string tablename);
    }
}
