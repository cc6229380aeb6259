/*
 * Copies DataTable rows either into another DataTable by column name or into a list of
 * AddressStorage objects. Both methods return false and leave the target untouched when the source
 * has no rows, and return true after copying every row. On an error they log the message under
 * DtToModelLog and rethrow. Rows appended before a failing row stay in the target.
 */
using PTLSystems.Model;
using System;
using System.Collections.Generic;
using System.Data;

namespace PTLSystems.Service.PublicF
{
    public class DtToModel
    {
        /// <summary>
        /// datatable 对象按同名列复制到目标datatable对象
        /// </summary>
        /// <param name="Dt">来源datatable</param>
        /// <param name="TsDatattable">目标datatable</param>
        /// <returns></returns>
        public bool DatatableTransDatatable(DataTable Dt, ref DataTable TsDatattable)
        {
            if (Dt.Rows.Count > 0)
            {
                try
                {
                    foreach (DataRow tempDR in Dt.Rows)
                    {
                        // NewRow takes the target's schema and defaults. Target columns missing
                        // from the source stay DBNull unless they define a DefaultValue, and
                        // source columns missing from the target are skipped.
                        DataRow tempRow = TsDatattable.NewRow();
                        foreach (DataColumn tempC in Dt.Columns)
                        {
                            if(TsDatattable.Columns.Contains(tempC.ColumnName))
                            {
                                // Values are copied as text, so the target column's type must
                                // accept a conversion from string, for example "3" into an int
                                // column. DBNull stays DBNull, which every column type accepts.
                                tempRow[tempC.ColumnName] = tempDR.IsNull(tempC.ColumnName) ? (object)DBNull.Value : tempDR[tempC.ColumnName].ToString();
                            }
                        }
                        // Rows.Add enforces the target's constraints. Copying two rows with
                        // location "A01" into a CreatWorkAddress table throws ConstraintException
                        // on the second; this is logged and rethrown with the first row already
                        // added.
                        TsDatattable.Rows.Add(tempRow);
                    }
                    return true;
                }
                catch(Exception e)
                {
                    WriteLog.writeLog(@"\DtToModelLog\", "Trans", e.Message);
                    throw;
                }
            }
            return false;
        }
        /// <summary>
        /// datatable对象转换成addressstorage对象列表
        /// </summary>
        /// <param name="Dt">来源datatable</param>
        /// <param name="TsModelList">转换后模型列表</param>
        /// <returns></returns>
        public bool DatatableTransModel(DataTable Dt, ref List<AddressStorage> TsModelList)
        {
            if (Dt.Rows.Count > 0)
            {
                try
                {
                    foreach (DataRow tempDR in Dt.Rows)
                    {
                        AddressStorage temp = new AddressStorage();
                        // Each of the thirteen named columns must exist in the source, including
                        // layer, shelfid and slist, which no schema from CreatDataTable has; a
                        // missing one throws on the first row. DBNull cells become empty strings
                        // through ToString.
                        temp.Address = tempDR["address"].ToString();
                        temp.Addresstype = tempDR["addresstype"].ToString();
                        temp.Area = tempDR["area"].ToString();
                        temp.Bkaddress = tempDR["bkaddress"].ToString();
                        temp.Block = tempDR["block"].ToString();
                        temp.Gateid = tempDR["ControlID"].ToString();
                        temp.Layer = tempDR["layer"].ToString();
                        temp.Location = tempDR["location"].ToString();
                        temp.Shelfid = tempDR["shelfid"].ToString();
                        temp.Slist = tempDR["slist"].ToString();
                        temp.State = tempDR["state"].ToString();
                        temp.Type = tempDR["type"].ToString();
                        temp.Way = tempDR["way"].ToString();
                        TsModelList.Add(temp);
                    }
                    return true;
                }
                catch (Exception e)
                {
                    WriteLog.writeLog(@"\DtToModelLog\", "Trans", e.Message);
                    throw;
                }
            }
            return false;
        }
    }
}
