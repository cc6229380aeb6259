/*
 * Builds empty in-memory DataTable schemas: each public method creates a new table, adds a fixed
 * list of named, typed columns and, in most cases, sets a primary key before returning it with no
 * rows. The methods share no state, so every call yields an independent table that the caller owns
 * and fills. Several tables reuse column names such as location, state, type and index but give
 * them different types. This matters when rows are copied between them, for instance by
 * DtToModel.DatatableTransDatatable, which writes values as text and relies on each target column
 * to convert them.
 */
using System.Data;

namespace PTLSystems.Service.PublicF
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls. Calling a method twice gives
    /// two separate tables whose rows and constraints do not affect each other.
    /// </summary>
    public class CreatDataTable
    {
        /// <summary>
        /// 创建转出地址表
        /// </summary>
        /// <returns>返回全局转出地址表</returns>
        public DataTable CreatWorkAddress()
        {
            // Columns keep the order they are added in, and that order is also their ordinal
            // position in ItemArray or index-based access. Inserting a column in the middle shifts
            // every later ordinal.
            DataTable tempWorkAddress = new DataTable();
            tempWorkAddress.Columns.Add(new DataColumn("address", typeof(string)));
            tempWorkAddress.Columns.Add(new DataColumn("bkaddress", typeof(string)));
            tempWorkAddress.Columns.Add(new DataColumn("area", typeof(string)));
            tempWorkAddress.Columns.Add(new DataColumn("location", typeof(string)));
            // type is an int column here while lighttype and addresstype are strings. Text
            // assigned to it must parse as a whole number, so "2" is stored as 2 while "A" makes
            // the assignment throw.
            tempWorkAddress.Columns.Add(new DataColumn("type", typeof(int)));
            tempWorkAddress.Columns.Add(new DataColumn("ControlID", typeof(string)));
            tempWorkAddress.Columns.Add(new DataColumn("ControlIP", typeof(string)));
            tempWorkAddress.Columns.Add(new DataColumn("block", typeof(string)));
            tempWorkAddress.Columns.Add(new DataColumn("state", typeof(string)));
            tempWorkAddress.Columns.Add(new DataColumn("way", typeof(string)));
            tempWorkAddress.Columns.Add(new DataColumn("lighttype", typeof(string)));
            tempWorkAddress.Columns.Add(new DataColumn("addresstype", typeof(string)));
            //定义主键  
            DataColumn[] keys = new DataColumn[1];
            // Making location the primary key marks it unique and non-null. Adding a second row
            // with location "A01" throws ConstraintException, and a row with no location throws
            // NoNullAllowedException. Rows.Find("A01") returns the matching row or null.
            keys[0] = tempWorkAddress.Columns["location"];
            // The key is set while the table is still empty; assigning it after rows with
            // duplicate locations had been added would throw instead.
            tempWorkAddress.PrimaryKey = keys;
            return tempWorkAddress;
        }
        /// <summary>
        /// 创建箱号表
        /// </summary>
        /// <returns>返回箱号表</returns>
        public DataTable CreatBoxcodeList()
        {
            // Here the key is boxcode rather than location, so several rows may share a location
            // or order while each box code may appear only once.
            DataTable tempBoxcodeList = new DataTable();
            tempBoxcodeList.Columns.Add(new DataColumn("orderid", typeof(string)));
            tempBoxcodeList.Columns.Add(new DataColumn("shopid", typeof(string)));
            tempBoxcodeList.Columns.Add(new DataColumn("address", typeof(string)));
            tempBoxcodeList.Columns.Add(new DataColumn("ControlID", typeof(string)));
            tempBoxcodeList.Columns.Add(new DataColumn("area", typeof(string)));
            tempBoxcodeList.Columns.Add(new DataColumn("block", typeof(string)));
            tempBoxcodeList.Columns.Add(new DataColumn("showname", typeof(string)));
            tempBoxcodeList.Columns.Add(new DataColumn("location", typeof(string)));
            tempBoxcodeList.Columns.Add(new DataColumn("state", typeof(string)));
            tempBoxcodeList.Columns.Add(new DataColumn("boxcode", typeof(string)));
            tempBoxcodeList.Columns.Add(new DataColumn("workarea", typeof(string)));
            tempBoxcodeList.Columns.Add(new DataColumn("oldboxcode", typeof(string)));
            tempBoxcodeList.Columns.Add(new DataColumn("index", typeof(string)));
            //定义主键  
            DataColumn[] keys = new DataColumn[1];
            // With boxcode as the key, Rows.Find takes a box code string and a duplicate box code
            // on Rows.Add throws ConstraintException; oldboxcode carries no such rule.
            keys[0] = tempBoxcodeList.Columns["boxcode"];
            tempBoxcodeList.PrimaryKey = keys;
            return tempBoxcodeList;
        }
        /// <summary>
        /// 创建无播交接表
        /// </summary>
        /// <returns>返回无播交接表</returns>
        public DataTable CreatHandOrder()
        {
            // Holds the box-code table's columns minus shopid, workarea and oldboxcode, but keys
            // on location instead of boxcode. So here one location maps to at most one row while
            // box codes may repeat.
            DataTable tempHandOrder = new DataTable();
            tempHandOrder.Columns.Add(new DataColumn("orderid", typeof(string)));
            tempHandOrder.Columns.Add(new DataColumn("address", typeof(string)));
            tempHandOrder.Columns.Add(new DataColumn("ControlID", typeof(string)));
            tempHandOrder.Columns.Add(new DataColumn("area", typeof(string)));
            tempHandOrder.Columns.Add(new DataColumn("block", typeof(string)));
            tempHandOrder.Columns.Add(new DataColumn("showname", typeof(string)));
            tempHandOrder.Columns.Add(new DataColumn("location", typeof(string)));
            tempHandOrder.Columns.Add(new DataColumn("state", typeof(string)));
            tempHandOrder.Columns.Add(new DataColumn("boxcode", typeof(string)));
            tempHandOrder.Columns.Add(new DataColumn("index", typeof(string)));

            //定义主键  
            DataColumn[] keys = new DataColumn[1];
            keys[0] = tempHandOrder.Columns["location"];
            tempHandOrder.PrimaryKey = keys;

            return tempHandOrder;
        }
        /// <summary>
        /// 创建地址映射表
        /// </summary>
        /// <returns>返回地址映射表</returns>
        public DataTable CreatAreaShow()
        {
            // Address-mapping table keyed on location. Its eleven columns and types reappear in
            // the same order as the second half of the CreatChineseShow table, which has no key.
            DataTable DTTempAreaShow = new DataTable();
            DTTempAreaShow.Columns.Add(new DataColumn("showname", typeof(string)));
            DTTempAreaShow.Columns.Add(new DataColumn("location", typeof(string)));
            DTTempAreaShow.Columns.Add(new DataColumn("ControlID", typeof(string)));
            DTTempAreaShow.Columns.Add(new DataColumn("address", typeof(string)));
            DTTempAreaShow.Columns.Add(new DataColumn("bkaddress", typeof(string)));
            // quantity is a string, so sorting or comparing it through Select or a DataView is
            // textual, and "10" orders before "9".
            DTTempAreaShow.Columns.Add(new DataColumn("quantity", typeof(string)));
            // offon is a byte, so its values must lie between 0 and 255; a value such as 256 or -1
            // is rejected with an exception.
            DTTempAreaShow.Columns.Add(new DataColumn("offon", typeof(byte)));
            DTTempAreaShow.Columns.Add(new DataColumn("block", typeof(string)));
            // lighttype is int here but string in the CreatWorkAddress table, so copying between
            // the two works only when that text is a whole number.
            DTTempAreaShow.Columns.Add(new DataColumn("lighttype", typeof(int)));
            DTTempAreaShow.Columns.Add(new DataColumn("addresstype", typeof(string)));
            DTTempAreaShow.Columns.Add(new DataColumn("type", typeof(int)));
            //定义主键  
            DataColumn[] keys = new DataColumn[1];
            keys[0] = DTTempAreaShow.Columns["location"];
            DTTempAreaShow.PrimaryKey = keys;

            return DTTempAreaShow;
        }
        /// <summary>
        /// 创建复核扫描显示表
        /// </summary>
        /// <returns>返回复核扫描显示表</returns>
        public DataTable CreatRecData()
        {
            // Review-scan display table with no primary key, so duplicate rows are allowed.
            // Rows.Find throws MissingPrimaryKeyException here, and lookups have to use Select or
            // a loop.
            DataTable tempRecData = new DataTable();
            tempRecData.Columns.Add(new DataColumn("scandata", typeof(string)));
            tempRecData.Columns.Add(new DataColumn("address", typeof(string)));
            tempRecData.Columns.Add(new DataColumn("fnpress", typeof(string)));
            tempRecData.Columns.Add(new DataColumn("ControlID", typeof(string)));
            tempRecData.Columns.Add(new DataColumn("gateip", typeof(string)));
            tempRecData.Columns.Add(new DataColumn("quantity", typeof(string)));
            // returnbutton is a byte column limited to 0 to 255, while returntype and state next
            // to it are strings.
            tempRecData.Columns.Add(new DataColumn("returnbutton", typeof(byte)));
            tempRecData.Columns.Add(new DataColumn("returntype", typeof(string)));
            tempRecData.Columns.Add(new DataColumn("state", typeof(string)));
            tempRecData.Columns.Add(new DataColumn("contents", typeof(string)));
            return tempRecData;
        }
        /// <summary>
        /// 创建播种工作表
        /// </summary>
        /// <returns>返回播种工作表</returns>
        public DataTable CreatWorkTable()
        {
            // Seeding work table, the widest schema here with 44 columns, all strings. That
            // includes quantity, truequantity and the time columns, so any numeric or date
            // comparison needs the caller to parse the values first.
            DataTable tempWorkTable = new DataTable();
            tempWorkTable.Columns.Add(new DataColumn("matchid", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("orderid", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("location", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("sku", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("barcode", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("bkbarcode", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("lotno", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("goodsname", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("goodscode", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("goodstype", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("classes", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("quantity", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("truequantity", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("downdate", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("readtime", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("lighttime", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("oprationtime", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("oprationstate", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("oprationcode", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("state", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("prino", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("boxcode", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("wmsboxcode", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("tasktype", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("shopid", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("clientcode", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("block", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("area", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("way", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("address", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("bkaddress", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("ControlID", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("showname", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("LightNu", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("partcode", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("orderway", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("batchid", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("tolocation", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("fromlocation", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("remark", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("wmsorderid", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("shopname", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("index", typeof(string)));
            tempWorkTable.Columns.Add(new DataColumn("workblock", typeof(string)));
            //定义主键  
            DataColumn[] keys = new DataColumn[3];
            // The key is composite, in the order tolocation, shopid, matchid, and uniqueness
            // applies only to the combination. Two rows may share a matchid as long as tolocation
            // or shopid differs. Rows.Find needs an object array in the same order, for example
            // Find(new object[] { "T01", "S1", "M9" }), and all three columns become non-null.
            keys[0] = tempWorkTable.Columns["tolocation"];
            keys[1] = tempWorkTable.Columns["shopid"];
            keys[2] = tempWorkTable.Columns["matchid"];
            tempWorkTable.PrimaryKey = keys;

            return tempWorkTable;
        }
        /// <summary>
        /// 创建唯一分播表
        /// </summary>
        /// <returns>返回唯一分播表</returns>
        public DataTable CreatWorkList()
        {
            // Unique-sorting list without a key, so the same matchid can appear in several rows.
            // Here state is int, while the seeding work table stores state as a string.
            DataTable TempWorkList = new DataTable();
            TempWorkList.Columns.Add(new DataColumn("matchid", typeof(string)));
            TempWorkList.Columns.Add(new DataColumn("orderid", typeof(string)));
            TempWorkList.Columns.Add(new DataColumn("boxcode", typeof(string)));
            // Because state is int, text assigned to it must parse as a whole number.
            TempWorkList.Columns.Add(new DataColumn("state", typeof(int)));
            TempWorkList.Columns.Add(new DataColumn("location", typeof(string)));
            TempWorkList.Columns.Add(new DataColumn("area", typeof(string)));
            TempWorkList.Columns.Add(new DataColumn("block", typeof(string)));
            TempWorkList.Columns.Add(new DataColumn("sku", typeof(string)));
            TempWorkList.Columns.Add(new DataColumn("user", typeof(string)));
            TempWorkList.Columns.Add(new DataColumn("shopid", typeof(string)));
            // index is a string here but an int in CreatWorkUser, so sorting this table by index
            // is textual and "10" comes before "2".
            TempWorkList.Columns.Add(new DataColumn("index", typeof(string)));
            return TempWorkList; ;
        }
        /// <summary>
        /// 创建作业员表
        /// </summary>
        /// <returns>返回作业员表</returns>
        public DataTable CreatWorkUser()
        {
            // Operator table holding the CreatWorkList columns without boxcode and shopid, with
            // index typed int rather than string.
            DataTable TempWorkUser = new DataTable();
            TempWorkUser.Columns.Add(new DataColumn("matchid", typeof(string)));
            TempWorkUser.Columns.Add(new DataColumn("orderid", typeof(string)));
            TempWorkUser.Columns.Add(new DataColumn("state", typeof(int)));
            TempWorkUser.Columns.Add(new DataColumn("location", typeof(string)));
            TempWorkUser.Columns.Add(new DataColumn("area", typeof(string)));
            TempWorkUser.Columns.Add(new DataColumn("block", typeof(string)));
            TempWorkUser.Columns.Add(new DataColumn("sku", typeof(string)));
            TempWorkUser.Columns.Add(new DataColumn("user", typeof(string)));
            // Because index is int, a DataView sort on it here is numeric and puts 2 before 10,
            // unlike the string index columns in the other tables.
            TempWorkUser.Columns.Add(new DataColumn("index", typeof(int)));
            return TempWorkUser;
        }
        /// <summary>
        /// 创建灯控柜表
        /// </summary>
        /// <returns>返回灯控柜表</returns>
        public DataTable CreatLightControl()
        {
            // Light-control cabinet table keyed on id. port and type are strings, so a port number
            // arrives as text and must be parsed before it is used as a number.
            DataTable DTTempLightControl = new DataTable();
            DTTempLightControl.Columns.Add(new DataColumn("id", typeof(string)));
            DTTempLightControl.Columns.Add(new DataColumn("ip", typeof(string)));
            DTTempLightControl.Columns.Add(new DataColumn("port", typeof(string)));
            DTTempLightControl.Columns.Add(new DataColumn("type", typeof(string)));
            DataColumn[] keys = new DataColumn[1];
            // With id as the key, a duplicate id on Rows.Add throws ConstraintException and
            // Rows.Find(id) returns the single matching row or null.
            keys[0] = DTTempLightControl.Columns["id"];
            DTTempLightControl.PrimaryKey = keys;
            return DTTempLightControl;
        }
        /// <summary>
        /// 创建用户表
        /// </summary>
        /// <returns>返回用户表</returns>
        public DataTable CreatUserData()
        {
            // User table keyed on userid, so each userid may occur once; loginname carries no
            // uniqueness rule of its own.
            DataTable tempUserData = new DataTable();
            tempUserData.Columns.Add(new DataColumn("userid", typeof(string)));
            tempUserData.Columns.Add(new DataColumn("username", typeof(string)));
            tempUserData.Columns.Add(new DataColumn("loginname", typeof(string)));
            tempUserData.Columns.Add(new DataColumn("loginpwd", typeof(string)));
            tempUserData.Columns.Add(new DataColumn("type", typeof(string)));
            tempUserData.Columns.Add(new DataColumn("remark", typeof(string)));
            tempUserData.Columns.Add(new DataColumn("state", typeof(string)));

            DataColumn[] keys = new DataColumn[1];
            keys[0] = tempUserData.Columns["userid"];
            tempUserData.PrimaryKey = keys;
            return tempUserData;
        }
        /// <summary>
        /// 创建店铺表
        /// </summary>
        /// <returns>返回店铺表</returns>
        public DataTable CreatStore()
        {
            // Store table keyed on id. Here location is an ordinary column, so several stores may
            // share one location.
            DataTable tempStore = new DataTable();
            tempStore.Columns.Add(new DataColumn("id", typeof(string)));
            tempStore.Columns.Add(new DataColumn("name", typeof(string)));
            tempStore.Columns.Add(new DataColumn("location", typeof(string)));
            tempStore.Columns.Add(new DataColumn("sorgname", typeof(string)));
            tempStore.Columns.Add(new DataColumn("address", typeof(string)));
            tempStore.Columns.Add(new DataColumn("linktel", typeof(string)));
            tempStore.Columns.Add(new DataColumn("linkman", typeof(string)));
            tempStore.Columns.Add(new DataColumn("state", typeof(string)));
            tempStore.Columns.Add(new DataColumn("ControlID", typeof(string)));
            tempStore.Columns.Add(new DataColumn("area", typeof(string)));
            tempStore.Columns.Add(new DataColumn("block", typeof(string)));
            DataColumn[] keys = new DataColumn[1];
            keys[0] = tempStore.Columns["id"];
            tempStore.PrimaryKey = keys;
            return tempStore;
        }
        /// <summary>
        /// 创建快递单表
        /// </summary>
        /// <returns>返回快递单表</returns>
        public DataTable CreatTransOrder()
        {
            // Express-waybill table of 48 string columns and no primary key, so the same
            // shipment_id may be added more than once.
            DataTable DTTransOrder = new DataTable();
            DTTransOrder.Columns.Add(new DataColumn("company", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("warehouse", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("erp_order", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("shipment_id", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("remark", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("big_customer_remark", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("container_id", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("freight", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("total_amount", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("weight", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("weight_count", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("pay_way", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("container_num", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("total_container_qty", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("item_desc", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("account", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("courier", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("ship_to_address_code", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("ship_to_name", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("ship_to_address", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("ship_to_attention_to", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("ship_to_tel_num", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("ship_to_phone_num", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("send_company", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("send_address", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("send_name", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("send_tel_num", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("send_phone_num", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("send_address_code", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("send_city_code", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("carrier", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("carrier_service", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("transportation_mode", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("cod", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("post_date", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("third_area", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("shipment_back_num", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("actual_ship_time", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("pack_type", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("cart_num", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("cart_grid_num", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("is_show_waybill_fee", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("is_avoid", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("state", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("service_name", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("charge", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("user_def1", typeof(string)));
            DTTransOrder.Columns.Add(new DataColumn("user_def2", typeof(string)));
            return DTTransOrder;
        }
        /// <summary>
        /// 创建中文播种显示
        /// </summary>
        /// <returns>返回中文播种显示</returns>
        public DataTable CreatChineseShow()
        {
            // Display table holding ten grid-cabinet columns followed by the eleven columns of the
            // CreatAreaShow table. Unlike that table it sets no primary key, so duplicate
            // locations are allowed.
            DataTable tempAreaShow = new DataTable();
            //以下是格子柜参数
            tempAreaShow.Columns.Add(new DataColumn("nameInfo", typeof(string)));
            tempAreaShow.Columns.Add(new DataColumn("descriptionInfo", typeof(string)));
            tempAreaShow.Columns.Add(new DataColumn("unitInfo", typeof(string)));
            tempAreaShow.Columns.Add(new DataColumn("directionInfo", typeof(string)));
            tempAreaShow.Columns.Add(new DataColumn("skuInfo", typeof(string)));
            // quantities is int whereas the quantity column further down is a string; both exist
            // side by side and nothing here links their values.
            tempAreaShow.Columns.Add(new DataColumn("quantities", typeof(int)));
            // lightFlag, soundFlag and background are bytes, limited to values from 0 to 255.
            tempAreaShow.Columns.Add(new DataColumn("lightFlag", typeof(byte)));
            tempAreaShow.Columns.Add(new DataColumn("soundFlag", typeof(byte)));
            // allowF1 is bool, so text assigned to it converts only when it reads "True" or
            // "False", in any letter case.
            tempAreaShow.Columns.Add(new DataColumn("allowF1", typeof(bool)));
            tempAreaShow.Columns.Add(new DataColumn("background", typeof(byte)));
            //以下是原有参数
            tempAreaShow.Columns.Add(new DataColumn("showname", typeof(string)));
            tempAreaShow.Columns.Add(new DataColumn("location", typeof(string)));
            tempAreaShow.Columns.Add(new DataColumn("ControlID", typeof(string)));
            tempAreaShow.Columns.Add(new DataColumn("address", typeof(string)));
            tempAreaShow.Columns.Add(new DataColumn("bkaddress", typeof(string)));
            tempAreaShow.Columns.Add(new DataColumn("quantity", typeof(string)));
            tempAreaShow.Columns.Add(new DataColumn("offon", typeof(byte)));
            tempAreaShow.Columns.Add(new DataColumn("block", typeof(string)));
            tempAreaShow.Columns.Add(new DataColumn("lighttype", typeof(int)));
            tempAreaShow.Columns.Add(new DataColumn("addresstype", typeof(string)));
            tempAreaShow.Columns.Add(new DataColumn("type", typeof(int)));

            return tempAreaShow;
        }
        /// <summary>
        /// 创建控制盒表
        /// </summary>
        /// <returns>返回控制盒表</returns>
        public DataTable CreatControlTb()
        {
            // Control-box table with only id and ControlIP and no key, unlike CreatLightControl,
            // which keys its id column.
            DataTable tempStore = new DataTable();
            tempStore.Columns.Add(new DataColumn("id", typeof(string)));
            tempStore.Columns.Add(new DataColumn("ControlIP", typeof(string)));
            return tempStore;
        }
    }

}
