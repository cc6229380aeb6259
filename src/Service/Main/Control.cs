/*
 * Runs order picking on controller-driven light displays. StartWork loads the address and
 * controller tables into memory, initialises each controller, and starts a worker thread that
 * drains the shared recLCQ queue of received button and scan events. Each event is matched to a
 * WorkAddress row by controller IP and address, then dispatched by its Returnbutton code to scan
 * handling, pick confirmation or light-check bookkeeping. In-memory DataTables (WorkList per area
 * and block, WorkTable per order line, WorkUser, ChangBoxCode) mirror the orders, OrdersQueue and
 * users tables and are changed alongside SQL statements, while display helpers select WorkAddress
 * rows by area, block and type and send text, quantities and colour flags through LightArea.
 * StartWork must run first, because it creates the tables every other method reads.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Configuration;
using System.Collections;
using System.Threading;
using System.Linq;
using PTLSystems.Service.INface;
using System.Collections.Concurrent;
using PTLSystems.Service.Function;
using PTLSystems.Model;
using PTLSystems.DAL;
using PTLSystems.Service.PublicF;
using System.Windows.Forms;
using ComposerSDK;

namespace PTLSystems.Service.Main
{
    /// <summary>
    /// Keeps all working state in instance DataTables, plus statics for the receive queue, the
    /// controller map, the lock and data access. The worker thread and the public methods called
    /// from outside reach the same tables, and of all these methods only CaseRec and ShowInofo take
    /// lockobj.
    /// </summary>
    public class Control
    {
        #region --------------------      private    --------------------------------

        /// <summary>
        /// Scratch field for SQL text. Each method assigns it just before handing it to a data
        /// helper, so its content is only meaningful until the next assignment anywhere in the
        /// class.
        /// </summary>
        public string sql = "";
        /// <summary>
        /// Read once when the object is constructed; the indexer yields null for a missing
        /// "HttpUrl" entry, so construction then throws. CallHttpReturnInfo posts the light-check
        /// result to this address.
        /// </summary>
        private string _URL = ConfigurationManager.ConnectionStrings["HttpUrl"].ConnectionString;
        private CreatDataTable creatDataTable = new CreatDataTable();
        private ReadIpindex readIpindex = new ReadIpindex();
        private DtToModel DtTs = new DtToModel();
        public System.Windows.Forms.Timer RecTime = new System.Windows.Forms.Timer();
        public System.Windows.Forms.Timer StartTime = new System.Windows.Forms.Timer();
        public System.Windows.Forms.Timer AreaTime = new System.Windows.Forms.Timer();
        /// <summary>
        /// Set by BeganWork and used by FindWorkInfoByOrderid to restrict its orders update to that
        /// matchid; it stays empty until BeganWork runs.
        /// </summary>
        private string Gmatchid = string.Empty;

        /// <summary>
        /// Order lines loaded per box by FindWorkInfoByOrderid or FindWorkInfoByBoxCode through
        /// ImportRow. OrtherLight gives lines oprationstate '2' and a per-box index, and
        /// ConfirmWorkLight deletes a line once its database update succeeds.
        /// </summary>
        DataTable WorkTable = null;
        /// <summary>
        /// One task row per area and block, keyed in practice by area, block and boxcode.
        /// InsertWorkList and AreaWorkStart set state '1', OrtherLight sets '2' once the box is
        /// lit, ConfirmWorkLight or a failed load sets '3', and ConfirmBlockWorkLight deletes the
        /// '3' row.
        /// </summary>
        DataTable WorkList = null;   
        /// <summary>
        /// Filled in StartWork from Addressstorage. Its state column starts as '1' for every row,
        /// and serialize900UWrongInfo sets it to '3'; ShowLocationWork lights only rows still at
        /// '1'.
        /// </summary>
        DataTable WorkAddress = null;  //地址表
        DataTable areashow = null;
        DataTable DAScontrol = null;  //dascontrol
        DataTable HandOrder = null;
        /// <summary>
        /// Rows are added by Insertnewboxcode with a six-digit index, read by checkboxcode and
        /// removed per area and block by CancerOrder.
        /// </summary>
        DataTable ChangBoxCode = null; //更换箱码
        /// <summary>
        /// Holds one row per area and block with the id of the user last assigned there.
        /// ConfirmWorkLight reads it by block for the operator code, and ScanInfo needs a row here
        /// before it accepts a box scan.
        /// </summary>
        DataTable WorkUser = null;

        DataTable areachineseshow = null;
        DataTable zhongfenshow = null;
        DataTable Addboxcodetb = null;
        /// <summary>
        /// Created empty by CreatDT and then replaced in StartWork by the Controller table; each of
        /// its rows drives one startinitialize call.
        /// </summary>
        DataTable ControlTb = null;
        /// <summary>
        /// Non-null only between CheckLightOneByOne and either the moment no row is left at state
        /// '1' or ClearLight. While it has rows, every Returnbutton "1" event is routed to
        /// serialize900UWrongInfo instead of normal pick confirmation.
        /// </summary>
        DataTable CheckTb = null;


        #endregion

        #region --------------------      public    --------------------------------

        #region ------------- CommonClass ------------------

        /// <summary>
        /// Loop condition of CaseRec; setting it false lets the worker finish its current pass and
        /// exit. blshow plays the same role for ShowInofo.
        /// </summary>
        public bool blrec = false;
        public bool blshow = false;
        /// <summary>
        /// Shared by every instance: each AddressInfo, OrderDetailInfo and UserInfo helper here is
        /// built from this object and servertype.
        /// </summary>
        public static IOprationDAL oprationDAL = new OprationSqlDAL("LocalSql");
        public static string servertype = "Sql server";

        public IRecDataInfo recDataInfo = null; 
        public ILightPTL lightPtl = null; 

        public static XGate XGate;
        public static DataTable recDt = null;
        /// <summary>
        /// serializeRec treats the keys as controller ids and casts each value to XGate, comparing
        /// its IPAddress with the event's gate IP. StartWork replaces it with an empty table, and
        /// ClearAll, CloseAll and LightAll all receive it.
        /// </summary>
        public static Hashtable Hashcontrol = null; //控制器的IP


        public volatile static List<RecData> recL = new List<RecData>();
        public static ConcurrentBag<RecData> recLCB = new ConcurrentBag<RecData>();
        /// <summary>
        /// Producer side is outside this class; CaseRec is the consumer and takes one event per
        /// pass.
        /// </summary>
        public static ConcurrentQueue<RecData> recLCQ = new ConcurrentQueue<RecData>();
        /// <summary>
        /// CaseRec holds it while handling a single event and ShowInofo holds it for a whole pass
        /// over the blocks, so the two never change WorkList or WorkAddress at the same time.
        /// </summary>
        public static object lockobj = new object();



        #endregion

        List<DASControlModel> controlinfo = null;


        #endregion
        #region --------------------      线程处理   --------------------------------

        #region -----------CaseRec--------------
        /// <summary>
        /// 处理接收到的数据
        /// </summary>
        private void CaseRec()
        {
            // Polls every 20 ms and handles at most one event per pass, so a burst of N events
            // takes at least N×20 ms to drain. Any exception is logged and the loop keeps going
            // until blrec turns false.
            while (blrec)
            {
                Thread.Sleep(20);
                try
                {
                    // Cheap emptiness check before taking the lock, so an idle queue never blocks
                    // ShowInofo.
                    if (recLCQ.Count == 0) continue;
                    lock (lockobj)
                    {
                        RecData rec;
                        // TryDequeue can still find the queue empty if another consumer took the
                        // item after the Count check; continue then skips to the next sleep.
                        if (!recLCQ.TryDequeue(out rec)) continue; //数据弹出没有成功就继续执行
                        CaseRecData(rec);
                    }

                }
                catch (Exception ex)
                {
                    // Only exceptions escaping CaseRecData reach here; the thread survives and the
                    // event that caused it is dropped.
                    WriteLog.WriteLogEx(ex, "sqlerror", "", "");
                }
            }
        }
        #endregion

        /// <summary>
        /// Scheduler loop: for each distinct block and each area inside it, decides whether to
        /// start new work. An area with no WorkList rows asks FindWorkByAuto for a task, but only
        /// when the area is "01"; an area with any task in state '1', '2' or '3' is busy and left
        /// alone; otherwise the first state-'0' task by index is started. Example: area "01" of
        /// block "2" holding '0' tasks with index "0005" and "0002" starts "0002". The whole pass
        /// runs under lockobj, and the loop sleeps 30 ms between passes.
        /// </summary>
        private void ShowInofo()
        {
            try
            {
                while (blshow)
                {
                    lock (lockobj)
                    {
                        if (WorkAddress.Rows.Count > 0)
                        {
                            try
                            {
                                // ToTable with distinct set to true yields each block once; the
                                // next line yields each (area, block) pair once.
                                DataTable blocktableinfo = WorkAddress.DefaultView.ToTable(true, "block");
                                DataTable areatableinfo = WorkAddress.DefaultView.ToTable(true, "area", "block");
                                foreach (DataRow dr in blocktableinfo.Rows)
                                {
                                    DataRow[] row = areatableinfo.Select("block = '" + dr["block"].ToString() + "'");
                                    foreach (DataRow arearow in row)
                                    {
                                        // Sorting by the string index column matches numeric order
                                        // because InsertWorkList pads indexes to four digits.
                                        DataRow[] worklistrows = WorkList.Select("block = '" + arearow["block"].ToString() + "' and area = '" + arearow["area"].ToString() + "'", "index");
                                        if (worklistrows.Length == 0)
                                        {
                                            if (arearow["area"].ToString() == "01")
                                            {
                                                FindWorkByAuto(arearow["block"].ToString());
                                            }
                                            continue;
                                        }
                                        DataRow[] activerows = WorkList.Select("block = '" + arearow["block"].ToString() + "' and area = '" + arearow["area"].ToString() + "' and state in('1','2','3')", "index");
                                        if (activerows.Length != 0) continue;

                                        DataRow[] tablerow = WorkList.Select("block = '" + arearow["block"].ToString() + "' and area = '" + arearow["area"].ToString() + "' and state ='0'", "index");
                                        if (tablerow.Length != 0)
                                        {
                                            AreaWorkStart(tablerow[0]);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing pass is logged and the loop continues with the next
                                // pass; only an exception outside this block, handled below, ends
                                // the loop.
                                WriteLog.writeLog("\\log\\", "sqlerror", "showwrong:" + ex.Message);
                            }
                        }
                    }

                    Thread.Sleep(30);
                }
            }
            catch (Exception ex)
            {
                WriteLog.WriteLogEx(ex, "sqlerror", "", "");

            }
        }
        #endregion
        /// <summary>
        /// 启动
        /// </summary>
        /// <returns></returns>
        public bool StartWork()
        {
            // Order matters: the tables are recreated, both loop flags cleared and the controller
            // map emptied before anything is read, so no state from an earlier run remains.
            CreatDT();
            blrec = false;
            blshow = false;
            Hashcontrol = new Hashtable();



            AddressInfo addressInfo = new AddressInfo(servertype, oprationDAL);
            // Every address is reset to state '1' in the database before the copy is read, so the
            // in-memory table starts with all addresses active.
            sql = "update addressstorage set state = '1'";
            addressInfo.UpdateSql(sql);
            DataTable resultTable = addressInfo.ReadAddressDatatable("select * from Addressstorage ");
            // Startup stops with false here after the state reset has already been written; the
            // tables stay as freshly created and empty, and no thread is started.
            if (resultTable == null) return false;

            // Copy keeps WorkAddress independent of the table returned by the helper.
            WorkAddress = resultTable.Copy();

            ControlTb = addressInfo.ReadAddressDatatable("select * from Controller");

            recDataInfo = new RecLKVRPTLData();
            lightPtl = new LightLKVRPTL();

            #region --- 初始化控制器 ----
            // A null controller table also stops startup with false before any controller is
            // initialised or the worker is started.
            if (ControlTb == null) return false;
            foreach (DataRow row in ControlTb.Rows)
            {
                string tempcontrolid = row["id"].ToString();
                string tempcontrolip = row["ControlIP"].ToString();
                List<AddressStorage> addressstroagelist = new List<AddressStorage>();
                // Per controller, selects distinct addresses with addresstype below '6', filling
                // location, area, block and the other descriptive columns with blanks and state
                // with '1'. The rows become AddressStorage objects and are passed with the
                // controller's IP and id to startinitialize.
                DataTable addistable = addressInfo.ReadAddressDatatable("select distinct address,bkaddress,ControlID,type, '' as location,''as shelfid,''as area,''as block , '' as way,''as layer,'' as slist,addresstype,'1' as state  from Addressstorage where ControlID = '" + SqlValue(tempcontrolid) + "' and addresstype < '6'");
                if (addistable != null)
                {
                    DtTs.DatatableTransModel(addistable, ref addressstroagelist);
                    recDataInfo.startinitialize(tempcontrolip, tempcontrolid, addressstroagelist);
                }
            }
            #endregion

            // Clears every controller known in Hashcontrol before the worker begins processing
            // events.
            lightPtl.ClearAll(Hashcontrol);

            Thread t = new Thread(new ThreadStart(CaseRec));//添加一个线程用来处理接收到的数据
            // blrec is set true before Start so the new thread does not see false and exit at
            // once.
            blrec = true;
            t.Start();
            // Background threads do not keep the process alive on exit.
            t.IsBackground = true;
            return true;
        }
        /// <summary>
        /// 开始工作
        /// </summary>
        /// <returns></returns>
        public bool BeganWork(string matchid)
        {
            // Always returns true. With a queue table, every OrdersQueue row becomes a WorkList
            // row (TaskArea to area, TaskBlock to block, Sort to index), users with a block fill
            // WorkUser, and every task is lit through ShowWorking. Without one (null from the
            // helper), all user assignments are cleared in the database, all type '2' displays
            // show red, and the scanners are opened.
            Gmatchid = matchid;
            OrderDetailInfo orderdetailInfo = new OrderDetailInfo(servertype, oprationDAL);
            sql = "select * from OrdersQueue";
            DataTable resultTable = orderdetailInfo.ReadOrderDatatable(sql);
            if (resultTable != null)
            {
                foreach (DataRow row in resultTable.Rows)
                {
                    DataRow worklistrow = WorkList.NewRow();
                    worklistrow["orderid"] = row["orderid"];
                    worklistrow["boxcode"] = row["boxcode"];
                    worklistrow["area"] = row["TaskArea"];
                    worklistrow["block"] = row["TaskBlock"];
                    worklistrow["shopid"] = row["shopid"];
                    worklistrow["state"] = row["state"];
                    worklistrow["index"] = row["Sort"];
                    WorkList.Rows.Add(worklistrow);

                }

                // When two users hold the same area and block, the later row overwrites the user
                // column of the WorkUser row, so the last one read wins.
                sql = "select * from users where block is not null";
                DataTable usertable = orderdetailInfo.ReadOrderDatatable(sql);

                if (usertable != null)
                {
                    foreach (DataRow row in usertable.Rows)
                    {
                        DataRow[] rows = WorkUser.Select("area = '" + row["area"].ToString() + "' and block = '" + row["block"].ToString() + "'");
                        if (rows.Length == 0)
                        {
                            DataRow userrow = WorkUser.NewRow();
                            userrow["user"] = row["id"].ToString();
                            userrow["area"] = row["area"].ToString();
                            userrow["block"] = row["block"].ToString();
                            WorkUser.Rows.Add(userrow);
                        }
                        else
                        {
                            rows[0]["user"] = row["id"].ToString();
                        }
                    }
                }
                // Runs after WorkUser is filled so the lit tasks and the user map describe the
                // same run.
                ShowWorking(WorkList);
            }
            else
            {
                sql = " update users set block = null,area = null";
                orderdetailInfo.UpdateSql(sql);
                BlockLight();
                OpernScanBar();
            }
            return true;

        }

        /// <summary>
        /// OrtherLight per row; a row with an empty boxcode is only given "000000" as boxcode and
        /// lights nothing.
        /// </summary>
        private void ShowWorking(DataTable worklist)
        {
            foreach (DataRow row in worklist.Rows)
            {
                OrtherLight(row);
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public bool CloseWork()
        {
            // Only stops the loops after their current pass; no lights are changed and the
            // controllers stay open. Always returns true.
            blrec = false;
            blshow = false;
            return true;
        }
        /// <summary>
        /// 关闭
        /// </summary>
        public bool EndWork()
        {
            // Without lightPtl, StartWork never got as far as the controllers, and there are none
            // to clear or close.
            if (lightPtl != null)
            {
                // The flags are cleared first so the worker stops taking events before the
                // controllers are cleared.
                blrec = false;
                blshow = false;

                lightPtl.ClearAll(Hashcontrol);
                // The one-second pause separates the clear command from the close command sent to
                // the same controllers.
                Thread.Sleep(1000);
                lightPtl.CloseAll(Hashcontrol);
            }
            return true;
        }

        /// <summary>
        /// For each WorkAddress row with type '5', '6' or '7' and addresstype other than '4', in
        /// address order, sends OpenBarCodeScan with single-entry blank display lists and on/off
        /// value "1". Any exception goes back to the caller, BeganWork.
        /// </summary>
        private void OpernScanBar()
        {
            try
            {
                DataRow[] rows = WorkAddress.Select("type in ('5','6','7') and addresstype <> '4'", "address");
                foreach (DataRow row in rows)
                {
                    List<string> Nameinfo = new List<string>();
                    List<string> Descriptioninfo = new List<string>();
                    List<string> Unitinfo = new List<string>();
                    List<int> Directioninfo = new List<int>();
                    List<string> Skuinfo = new List<string>();
                    List<int> Quantities = new List<int>();
                    Nameinfo.Add(string.Empty);
                    Descriptioninfo.Add(string.Empty);
                    Unitinfo.Add(string.Empty);
                    Directioninfo.Add(0);
                    Skuinfo.Add(string.Empty);
                    Quantities.Add(0);

                    List<AddressStorage> stroagelist = new List<AddressStorage>();
                    List<ChineseInfo> chineseinfolist = new List<ChineseInfo>();

                    CreatLightAddressInfo(row, "1", out stroagelist);

                    CreatAddressLightInfo(Nameinfo, Descriptioninfo, Unitinfo, Directioninfo, Skuinfo, Quantities, out chineseinfolist, 0, 0, false, 0);
                    LightArea Lightarea = new LightArea();
                    Lightarea.OpenBarCodeScan(chineseinfolist, stroagelist);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #region ------------- CaseData -----------

        /// <summary>
        /// Maps the event to at most one address, then dispatches on Returnbutton: "0" to
        /// serialize600U, "1" to the check handler or pick confirmation, "4" to scanner events;
        /// other codes do nothing. rec.State becomes "1" after handling, except on the
        /// check-handler return and on exceptions.
        /// </summary>
        private void CaseRecData(RecData rec)
        {
            try
            {
                List<AddressStorage> addressstroarlist;
                serializeRec(rec, out addressstroarlist);
                if (addressstroarlist == null) return;
                switch (rec.Returnbutton)
                {
                    case "0":
                        serialize600U(addressstroarlist, rec);
                        break;
                    case "1":
                        // An event already marked State "1", or any event while a light check is
                        // running, goes to the check handler instead of pick confirmation.
                        if (rec.State == "1" || (CheckTb != null && CheckTb.Rows.Count > 0))
                        {
                            serialize900UWrongInfo(addressstroarlist, rec);
                            return;
                        }
                        serialize900U(addressstroarlist, rec);
                        break;
                    case "4":
                        // If serializeRec found no address the list is empty, so indexing [0]
                        // throws and the catch below logs it.
                        serializeMXP1O5(addressstroarlist[0], rec);
                        break;
                    default:
                        break;
                }
                rec.State = "1";
            }
            catch (Exception ex)
            {
                WriteLog.WriteLogEx(ex, "sqlerror", "", "");
            }
        }

        /// <summary>
        /// Handles presses in two modes. With no check running, a press carrying State "1" marks
        /// that address state '3' in the database and in WorkAddress. During a check, the matching
        /// unanswered check row is marked '3' with the controller IP (and the same database and
        /// WorkAddress update) when State is "1", and is deleted otherwise. Once no check row
        /// remains at '1', the result is posted and the check ends. Example: three check rows, two
        /// presses with State "1" and one without leave two rows at '3', so the report is "false"
        /// with two details.
        /// </summary>
        private void serialize900UWrongInfo(List<AddressStorage> addressStorageList, RecData rec)
        {
            AddressInfo addressInfo = new AddressInfo(servertype, oprationDAL);
            foreach (AddressStorage add in addressStorageList)
            {
                if(CheckTb == null)
                {
                    if (rec.State == "1")
                    {
                        DataRow[] newrow = WorkAddress.Select("ControlID = '" + add.Gateid + "' and address = '" + add.Address + "' and state <> '3'");
                        if (newrow.Length != 0)
                        {
                            sql = "update addressstorage set state = '3' where ControlID = '" + SqlValue(add.Gateid) + "' and address = '" + SqlValue(add.Address) + "'";
                            addressInfo.UpdateSql(sql);
                            foreach (DataRow dr in newrow)
                            {
                                dr["state"] = "3";
                            }
                        }
                    }
                }
                else
                {
                    // Rows already at '3' are excluded, so a second press on the same address
                    // changes nothing.
                    DataRow[] checkrow = CheckTb.Select("ControlID = '" + add.Gateid + "' and address = '" + add.Address + "' and state <> '3'");
                    if (checkrow.Length != 0)
                    {
                        if (rec.State == "1")
                        {
                            checkrow[0]["state"] = "3";
                            checkrow[0]["ControlIP"] = add.IP;
                            sql = "update addressstorage set state = '3' where ControlID = '" + SqlValue(add.Gateid) + "' and address = '" + SqlValue(add.Address) + "'";
                            addressInfo.UpdateSql(sql);

                            DataRow[] newrow = WorkAddress.Select("ControlID = '" + add.Gateid + "' and address = '" + add.Address + "' and state <> '3'");
                            if (newrow.Length != 0)
                            {
                                foreach (DataRow dr in newrow)
                                {
                                    dr["state"] = "3";
                                }
                            }
                        }
                        else
                        {
                            // The check rows are added and never accepted, so Delete removes them
                            // from the table at once and they no longer count in Rows.Count.
                            checkrow[0].Delete();
                        }
                    }

                    // Counted after every press; after CheckTb becomes null, further items in the
                    // list fall into the no-check branch above.
                    if (CheckTb.Select("state = '1'").Length == 0)
                    {
                        CallHttpReturnInfo(CheckTb);
                        CheckTb = null;
                    }
                }


            }
        }

        /// <summary>
        /// Builds the report from CheckTb: Result "true" with no details when it has no rows,
        /// otherwise "false" with address and ControlIP for each remaining row. The JSON is logged
        /// under "InterFace", posted to _URL, and true is returned only when the response's Result
        /// is "0"; any exception, including a null response, is logged and gives false.
        /// </summary>
        private bool CallHttpReturnInfo(DataTable checkTb)
        {
            try
            {
                HttpCheckModel result = new HttpCheckModel();
                if (CheckTb.Rows.Count == 0)
                {
                    result.Result = "true";
                    result.Detail = new List<detail>();
                }
                else
                {
                    result.Result = "false";
                    result.Detail = new List<detail>();
                    foreach (DataRow dr in CheckTb.Rows)
                    {
                        detail temp = new detail();
                        temp.Address = dr["address"].ToString();
                        temp.ControlIP = dr["ControlIP"].ToString();
                        result.Detail.Add(temp);
                    }
                }
                string json = JsonHelper.SerializeObject(result);
                WriteLog.writeLog("\\log\\", "InterFace", json);
                string responsejson = HttpHelper.HttpPost(_URL, json);
                HttpResultModel resultinfo = JsonHelper.DeserializeObject<HttpResultModel>(responsejson);

                if (resultinfo.Result.Equals("0")) return true;
                else return false;
            }
            catch (Exception e)
            {
                WriteLog.WriteLogEx(e, "Process", "", "");
                return false;
            }
        }

        //解析串口数据库
        private void serializeRec(RecData rec, out List<AddressStorage> addressStorageList)
        {
            // Always hands back a list, which holds one AddressStorage when a WorkAddress row
            // matches and stays empty otherwise.
            addressStorageList = new List<AddressStorage>();

            AddressStorage addressStorage = new AddressStorage();
            string address = rec.Address.ToString();
            string inip = rec.Gateip.ToString();
            string inid = string.Empty;
            string layer = rec.Contents;
            string slistch = string.Empty;
            string pickbutton = string.Empty;
            if (layer != null)
            {
                // Needs Contents of at least two characters when it is not null; a shorter value
                // throws from Substring, and CaseRecData logs it.
                slistch = rec.Contents.Substring(0, 1);  //获取第一个字母  最终层类似 B32
                pickbutton = rec.Contents.Substring(1, 1); //获取第二个字母
            }

            // Reverse lookup from the gate IP to the controller id. With no matching XGate, inid
            // stays empty and the filter below looks for ControlID ''.
            foreach (DictionaryEntry d in Hashcontrol)
            {
                XGate temp = (XGate)d.Value;
                if (temp.IPAddress == inip)
                {
                    inid = d.Key.ToString();
                    break;
                }
            }

            // Rows of type '4' or addresstype '4' are excluded, so events from those addresses are
            // ignored.
            DataRow[] rows = WorkAddress.Select("ControlID = '" + inid + "' and address = '" + address + "' and type <> '4' and addresstype <> '4'");
            if (rows.Length != 0)
            {
                // Only the first matching row is used; the loop always breaks after adding it.
                foreach (DataRow row in rows)
                {
                    addressStorage.Location = rows[0]["location"].ToString();
                    addressStorage.Area = rows[0]["area"].ToString();
                    addressStorage.Block = rows[0]["block"].ToString();
                    addressStorage.Gateid = inid;
                    addressStorage.Way = rows[0]["way"].ToString();
                    addressStorage.Type = rows[0]["type"].ToString();
                    addressStorage.Addresstype = rows[0]["addresstype"].ToString();
                    addressStorage.Address = rows[0]["address"].ToString();
                    addressStorage.IP = inip;
                    addressStorageList.Add(addressStorage);
                    break;
                }
            }
            else
            {
                // Only the local object is cleared; the returned list is already empty in this
                // case.
                addressStorage = null;
            }
        }

        //处理600U事件
        private void serialize600U(List<AddressStorage> addressStorageList, RecData rec)
        {
        }
        //处理900U 事件
        private void serialize900U(List<AddressStorage> addressStorageList, RecData rec)
        {
            // Only the first address in the list is checked, and only type "1" addresses act. A
            // task in state '2' for the area and block takes precedence and confirms one pick;
            // otherwise a task in state '3' closes the finished box.
            try
            {
                foreach (AddressStorage addressStorage in addressStorageList)
                {
                    DataRow[] finshrow = WorkList.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "' and state in ('2')", "index");
                    DataRow[] pakagefinshrow = WorkList.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "' and state in ('3')", "index");
                    switch (addressStorage.Type)
                    {
                        case "1":
                            if (finshrow.Length != 0)
                            {
                                ConfirmWorkLight(addressStorage, rec);
                                return;
                            }
                            if (pakagefinshrow.Length != 0)
                            {
                                ConfirmBlockWorkLight(addressStorage, rec);
                                return;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                }
            }
            catch (Exception e)
            {
                WriteLog.WriteLogEx(e, "sqlerror", "", "");
            }
        }
        //处理 MXP1O5事件
        private void serializeMXP1O5(AddressStorage addressStorage, RecData rec)
        {
            // Among scanner-style events, only addresses of type "6" are acted on.
            switch (addressStorage.Type)
            {
                case "6":
                    ScanInfo(addressStorage, rec);
                    break;
                default:
                    break;
            }
        }
        //处理扫码事件
        private void ScanInfo(AddressStorage addressStorage, RecData rec)
        {
            // Scans starting with "Y" are user badges: the user must exist in the users table, and
            // is then bound to this area and block in WorkUser and the database, with the badge
            // shown in yellow on the type '2' displays. Any other scan is a box code, accepted
            // only when the area and block have a user and no current task. An empty Scandata
            // throws from Substring here.
            if (rec.Scandata.Substring(0, 1) == "Y")
            {
                User userinfomodel;
                bool result = FindUserBarCode(rec.Scandata, out userinfomodel);
                if (!result) return;

                DataRow[] userrow = WorkUser.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "'");
                UserInfo userinfo = new UserInfo(servertype, oprationDAL);
                if (userrow.Length == 0)
                {
                    DataRow newuserrow = WorkUser.NewRow();
                    // The badge text itself is stored as the user; FindUserBarCode looked the user
                    // up by id equal to that text, so the same value serves as users.id in the
                    // update.
                    newuserrow["user"] = rec.Scandata;
                    newuserrow["area"] = addressStorage.Area;
                    newuserrow["block"] = addressStorage.Block;
                    WorkUser.Rows.Add(newuserrow);
                    sql = "update users set block = '" + SqlValue(addressStorage.Block) + "', area = '" + SqlValue(addressStorage.Area) + "' where id = '" + SqlValue(rec.Scandata) + "'";
                    // ReadUserInfo is the helper used here to run the UPDATE statements.
                    userinfo.ReadUserInfo(sql);
                }
                else
                {
                    userrow[0]["user"] = rec.Scandata;
                    // The block is first cleared from every user so that only one user in the
                    // database holds it. Then the scanning user is set to it, with its area.
                    sql = "update users set block = null where block = '" + SqlValue(addressStorage.Block) + "'";
                    userinfo.ReadUserInfo(sql);
                    sql = "update users set block = '" + SqlValue(addressStorage.Block) + "', area = '" + SqlValue(addressStorage.Area) + "' where id = '" + SqlValue(rec.Scandata) + "'";
                    userinfo.ReadUserInfo(sql);
                }
                ShowInfo(addressStorage, rec, "3", (byte)AddressStorage.LightFlag.YellowOnAlways);
            }
            else if (WorkList.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "'").Length == 0 && WorkUser.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "'").Length != 0)
            {
                // A nine-character scan is cut to its first eight: "123456789" becomes "12345678".
                // Other lengths pass unchanged.
                if (rec.Scandata.Length == 9) rec.Scandata = rec.Scandata.Substring(0, 8);
                string orderid = checkorderid(addressStorage, rec);

                if (orderid == string.Empty)
                {
                    // No open order for this box in the area and block: the type '2' displays show
                    // "EEEEEE" in blue and no task is created.
                    rec.Scandata = "EEEEEE";
                    ShowInfo(addressStorage, rec, "3", (byte)AddressStorage.LightFlag.BlueOnAlways);
                }
                else
                {
                    // The scanner is closed before the task is inserted; if InsertWorkList then
                    // refuses, it stays closed and nothing is lit.
                    CloseScanBarcode(addressStorage, rec);
                    bool result = InsertWorkList(string.Empty, rec.Scandata, string.Empty, addressStorage.Area, addressStorage.Block);
                    if (!result) return;
                    // InsertWorkList allows only one row per area and block, so [0] is the row
                    // just added.
                    OrtherLight(WorkList.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "'")[0]);
                }
            }
        }
        //区域闪灯
        private void BlockLight()
        {
            // Each type '2' address triggers ShowInfo for its whole area and block, showing empty
            // scan data (padded to "000000") in red.
            DataRow[] rows = WorkAddress.Select("type = '2'");
            foreach (DataRow row in rows)
            {
                AddressStorage addressstorage = new AddressStorage();
                addressstorage.Area = row["area"].ToString();
                addressstorage.Block = row["block"].ToString();

                RecData rec = new RecData();
                rec.Scandata = string.Empty;
                ShowInfo(addressstorage, rec, "3", (byte)AddressStorage.LightFlag.RedOnAlways);
            }
        }
        //有订单完成
        private void CancerOrder(AddressStorage addressStorage, RecData rec)
        {
            // Does nothing when the area and block have no replacement box rows; otherwise removes
            // them all and switches the way light for addressStorage.Way to on/off value "0".
            DataRow[] rows = ChangBoxCode.Select("block = '" + addressStorage.Block + "' and area = '" + addressStorage.Area + "'");
            if (rows.Length == 0)
            {
                return;
            }
            foreach (DataRow dr in rows)
            {
                dr.Delete();
            }

            addressStorage.LigthOffOn = "0";
            ShowWayLight(addressStorage);
        }
        //开始工作
        private void StartWorkByBarcode(AddressStorage addressStorage, RecData rec)
        {

        }
        #endregion

        #region -------------- 创建新表 ---------

        /// <summary>
        /// Replaces each working table with a new empty one; ChangBoxCode and Addboxcodetb get the
        /// same layout. CheckTb is not touched here.
        /// </summary>
        private void CreatDT()
        {
            WorkUser = creatDataTable.CreatWorkUser();
            ChangBoxCode = creatDataTable.CreatBoxcodeList();
            Addboxcodetb = creatDataTable.CreatBoxcodeList();
            HandOrder = creatDataTable.CreatHandOrder();
            WorkTable = creatDataTable.CreatWorkTable();
            WorkList = creatDataTable.CreatWorkList();
            WorkAddress = creatDataTable.CreatWorkAddress();
            areashow = creatDataTable.CreatAreaShow();
            areachineseshow = creatDataTable.CreatChineseShow();
            recDt = creatDataTable.CreatRecData();
            ControlTb = creatDataTable.CreatControlTb();
        }

        /// <summary>
        /// Copies one WorkAddress-shaped row into a one-element list with the given on/off value.
        /// The row must have every column read here, or DataRow throws ArgumentException.
        /// </summary>
        private static void CreatLightAddressInfo(DataRow item, string lightOffOn, out List<AddressStorage> WorkLightAddressList)
        {
            WorkLightAddressList = new List<AddressStorage>();
            AddressStorage addressStorage = new AddressStorage();
            addressStorage.Address = item["address"].ToString();
            addressStorage.Bkaddress = item["bkaddress"].ToString();
            addressStorage.Addresstype = item["addresstype"].ToString();
            addressStorage.Area = item["area"].ToString();
            addressStorage.Block = item["block"].ToString();
            addressStorage.Gateid = item["ControlID"].ToString();
            addressStorage.Layer = item["layer"].ToString();
            addressStorage.LigthOffOn = lightOffOn;
            addressStorage.Location = item["location"].ToString();
            addressStorage.Shelfid = item["shelfid"].ToString();
            addressStorage.Slist = item["slist"].ToString();
            addressStorage.State = item["state"].ToString();
            addressStorage.Type = item["type"].ToString();
            addressStorage.Way = item["way"].ToString();

            WorkLightAddressList.Add(addressStorage);
        }

        /// <summary>
        /// Wraps the six lists and flags into a single ChineseInfo inside a one-element list. The
        /// lists are stored by reference, and callers usually overwrite LightFlag on the result
        /// afterwards.
        /// </summary>
        private static void CreatAddressLightInfo(List<string> nameInfo, List<string> descriptionInfo, List<string> unitInfo, List<int> directionInfo, List<string> skuInfo, List<int> quantities, out List<ChineseInfo> WorkLightInfoList, byte lightFlag = 0
            , byte soundFlag = 0, bool allowF1 = false, byte background = 0, List<string> longskuinfo = null)
        {
            WorkLightInfoList = new List<ChineseInfo>();
            ChineseInfo chineseinfo = new ChineseInfo();
            chineseinfo.NameInfo = nameInfo;
            chineseinfo.DescriptionInfo = descriptionInfo;
            chineseinfo.UnitInfo = unitInfo;
            chineseinfo.DirectionInfo = directionInfo;
            chineseinfo.SkuInfo = skuInfo;
            chineseinfo.Quantities = quantities;
            chineseinfo.LightFlag = lightFlag;
            chineseinfo.SoundFlag = soundFlag;
            chineseinfo.AllowF1 = allowF1;
            chineseinfo.Background = background;
            chineseinfo.LongSkuInfo = longskuinfo;
            WorkLightInfoList.Add(chineseinfo);

        }

        /// <summary>
        /// Same field copy as CreatLightAddressInfo but returns the object directly, with
        /// LigthOffOn fixed at "1".
        /// </summary>
        private static AddressStorage AddressModel(DataRow addressrow)
        {
            AddressStorage addressStorage = new AddressStorage();
            addressStorage.Address = addressrow["address"].ToString();
            addressStorage.Addresstype = addressrow["addresstype"].ToString();
            addressStorage.Area = addressrow["area"].ToString();
            addressStorage.Bkaddress = addressrow["bkaddress"].ToString();
            addressStorage.Block = addressrow["block"].ToString();
            addressStorage.Gateid = addressrow["ControlID"].ToString();
            addressStorage.Layer = addressrow["layer"].ToString();
            addressStorage.LigthOffOn = "1";
            addressStorage.Location = addressrow["location"].ToString();
            addressStorage.Shelfid = addressrow["shelfid"].ToString();
            addressStorage.Slist = addressrow["slist"].ToString();
            addressStorage.State = addressrow["state"].ToString();
            addressStorage.Type = addressrow["type"].ToString();
            addressStorage.Way = addressrow["way"].ToString();
            return addressStorage;
        }

        #endregion

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' SQL literal: a'b becomes a''b.
        /// Null stays null, which string concatenation then writes as nothing.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region -------------- 数据处理 ---------

        /// <summary>
        /// A null table gives false with a null model. A table with no rows makes Rows[0] throw,
        /// and the exception reaches CaseRecData's handler.
        /// </summary>
        private bool FindUserBarCode(string barcode, out User userinfomodel)
        {
            userinfomodel = new User();
            UserInfo userinfo = new UserInfo(servertype, oprationDAL);
            DataTable usertable = userinfo.ReadUserInfo("select * from users where id = '" + SqlValue(barcode) + "'");
            if (usertable == null)
            {
                userinfomodel = null;
                return false;
            }
            DataRow userrow = usertable.Rows[0];
            userinfomodel.LoginName = userrow["loginname"].ToString();
            userinfomodel.LoginPwd = userrow["PassWord"].ToString();
            userinfomodel.UserId = barcode;
            userinfomodel.UserName = userrow["username"].ToString();
            return true;
        }

        /// <summary>
        /// Type "1" puts every address in block '1'; type "2" uses the last character of shelfid,
        /// so shelfid "S03" gives block "3". Any other type runs nothing and returns false. Only
        /// the database changes; WorkAddress keeps the old blocks until StartWork reloads it.
        /// </summary>
        public bool ChangBlock(string type)
        {
            OrderDetailInfo orderdetailInfo = new OrderDetailInfo(servertype, oprationDAL);
            bool result = false;
            switch (type)
            {
                case "1":
                    sql = "update Addressstorage  set block = '1'";
                    result = orderdetailInfo.UpdateSql(sql);
                    break;
                case "2":
                    sql = "update Addressstorage  set block = RIGHT(shelfid,1 )";
                    result = orderdetailInfo.UpdateSql(sql);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Maps "01", "02" and "03" to fixed labels; any other block gives an empty string.
        /// </summary>
        private string changeblockinfo(string block)
        {
            string blockinfo = string.Empty;
            switch (block)
            {
                case "01":
                    blockinfo = "A1";
                    break;
                case "02":
                    blockinfo = "A2";
                    break;
                case "03":
                    blockinfo = "BC";
                    break;
            }
            return blockinfo;
        }

        /// <summary>
        /// Picks the open order (state '0') with the lowest prino among locations in this block and
        /// creates a task in area "01" for its shopid. The shopid goes into InsertWorkList's first,
        /// orderid, position, with boxcode and shopid empty. The new task has state '1', so
        /// ShowInofo then treats the area as busy.
        /// </summary>
        private void FindWorkByAuto(string block)
        {
            OrderDetailInfo orderdetailInfo = new OrderDetailInfo(servertype, oprationDAL);
            sql = "select distinct  orderid,shopid,prino from orders o, addressstorage ad where o.state = '0' and o.tolocation = ad.location  and ad.block = '" + SqlValue(block) + "' order by  prino";
            DataTable ordertable = orderdetailInfo.ReadOrderDatatable(sql);
            if (ordertable != null && ordertable.Rows.Count > 0)
            {
                string shopid = ordertable.Rows[0]["shopid"].ToString();
                AddressStorage addressStorage = new AddressStorage();
                addressStorage.Block = block;
                addressStorage.Area = "01";
                InsertWorkList(shopid, string.Empty, string.Empty, addressStorage.Area, addressStorage.Block);
            }
        }

        /// <summary>
        /// Imports the grouped order lines of the scanned box for this area and block into
        /// WorkTable (columns matched by name), then sets WorkList tasks in state '0' with an empty
        /// boxcode to '1'. Returns true even when no task matched; only a null read gives false.
        /// </summary>
        private bool FindWorkInfoByBoxCode(AddressStorage addressStorage, RecData rec)
        {
            OrderDetailInfo orderdetailInfo = new OrderDetailInfo(servertype, oprationDAL);
            sql = "select orderid,boxcode,tolocation,o.state,oprationstate,sum (quantity) as quantity,'0' as truequantity,ad.location,ad.area,ad.block,ad.bkaddress,ad.ControlID,ad.address,ad.addresstype,ad.type,ad.way from orders o, Addressstorage ad where o.tolocation = ad.location and boxcode = '" + SqlValue(rec.Scandata) + "'and ad.area = '" + SqlValue(addressStorage.Area) + "' and ad.block = '" + SqlValue(addressStorage.Block) + "' and oprationstate in ('0','1','2') group by orderid,boxcode,tolocation,o.state,oprationstate,ad.location,ad.area,ad.block,ad.bkaddress,ad.ControlID,ad.address,ad.addresstype,ad.type,ad.way ";
            DataTable ordertable = orderdetailInfo.ReadOrderDatatable(sql);
            if (ordertable == null) return false;

            foreach (DataRow row in ordertable.Rows)
            {
                WorkTable.ImportRow(row);
            }
            UpdateWorkListByOrderid(addressStorage.Area, addressStorage.Block, string.Empty, rec.Scandata, string.Empty, rec.Scandata, "0", "1");
            return true;
        }

        /// <summary>
        /// First writes the box code and state '1' onto the unstarted orders of the current matchid
        /// and shopid at this block's locations, then reads back the box's grouped lines with
        /// oprationstate '0' to '2' into WorkTable. Tasks with an empty boxcode in state '2' move
        /// to '1'. A null read gives false, which OrtherLight treats as a failed box.
        /// </summary>
        private bool FindWorkInfoByOrderid(AddressStorage addressStorage, string shopid, string boxcode)
        {
            OrderDetailInfo orderdetailInfo = new OrderDetailInfo(servertype, oprationDAL);
            sql = " update orders set boxcode = '" + SqlValue(boxcode) + "', orders.state = '1' from orders o,addressstorage ad where o.tolocation = ad.location and oprationstate = '0' and matchid = '" + SqlValue(Gmatchid) + "' and shopid = '" + SqlValue(shopid) + "' and  ad.block = '" + SqlValue(addressStorage.Block) + "'";
            orderdetailInfo.UpdateSql(sql);
            sql = "select matchid, shopid,boxcode,tolocation,o.state,oprationstate,sum(quantity) as quantity ,sum(truequantity) as truequantity ,ad.address,ad.bkaddress,ad.block,ad.area,ad.ControlID,ad.type,ad.addresstype,ad.way,ad.location,ad.way,ad.layer,ad.slist from orders o, Addressstorage ad where o.tolocation = ad.location and boxcode = '" + SqlValue(boxcode) + "' and ad.block = '" + SqlValue(addressStorage.Block) + "' and ad.area = '" + SqlValue(addressStorage.Area) + "' and oprationstate in ('0','1','2') group by matchid,shopid,boxcode,tolocation,o.state,oprationstate,ad.address,ad.bkaddress,ad.block,ad.area,ad.ControlID,ad.type,ad.addresstype,ad.way,ad.location,ad.way,ad.layer,ad.slist";
            DataTable ordertable = orderdetailInfo.ReadOrderDatatable(sql);
            if (ordertable == null) return false;

            foreach (DataRow row in ordertable.Rows)
            {
                WorkTable.ImportRow(row);
            }
            UpdateWorkListByOrderid(addressStorage.Area, addressStorage.Block, shopid, shopid, string.Empty, boxcode, "2", "1");
            return true;
        }

        /// <summary>
        /// Refuses when the area and block already have a task, keeping one task per area and
        /// block. The new index is the highest existing index plus one over the whole table, padded
        /// to four digits: with "0003" and "0007" present it becomes "0008"; an empty table gives
        /// "0000".
        /// </summary>
        private bool InsertWorkList(string orderid, string boxcode, string shopid, string area, string block)
        {
            if (WorkList.Select("area = '" + area + "' and block = '" + block + "'").Length != 0) return false;

            DataRow worklistrow = WorkList.NewRow();
            worklistrow["area"] = area;
            worklistrow["block"] = block;
            worklistrow["user"] = string.Empty;
            worklistrow["state"] = "1";
            worklistrow["orderid"] = orderid;
            worklistrow["boxcode"] = boxcode;
            worklistrow["shopid"] = shopid;
            long index = 0;
            if (WorkList.Rows.Count > 0)
            {
                index = Convert.ToInt64(WorkList.Select("1=1", "index desc")[0]["index"].ToString()) + 1;
            }
            string sort = index.ToString().PadLeft(4, '0');
            worklistrow["index"] = sort;
            WorkList.Rows.Add(worklistrow);

            OrderDetailInfo orderdetailInfo = new OrderDetailInfo(servertype, oprationDAL);
            sql = " select * from OrdersQueue where boxcode = '" + SqlValue(boxcode) + "' and taskblock = '" + SqlValue(block) + "'";
            // If OrdersQueue already holds this box for the block, the queue row is not written
            // again. Then, as when the insert fails, the in-memory WorkList row added above is
            // removed again and false is returned.
            if (orderdetailInfo.GetFirstSql(sql) != string.Empty) { WorkList.Rows.Remove(worklistrow); return false; }

            // The queue row gets state '1' and the same padded Sort value as the in-memory index,
            // so a later BeganWork reload keeps the order.
            sql = string.Format(" insert into OrdersQueue(boxcode,taskarea,taskblock,state,Sort) values('{0}','{1}','{2}','{3}','{4}')", SqlValue(boxcode), SqlValue(area), SqlValue(block), "1", sort);
            if (orderdetailInfo.InsertSql(sql)) return true;
            WorkList.Rows.Remove(worklistrow);
            return false;
        }

        /// <summary>
        /// Refuses a box already listed for this block or one missing from boxpick (null table); a
        /// non-null table with no rows throws at Rows[0]. The new row takes the first boxpick
        /// orderid and a six-digit index: after "000004" the next is "000005".
        /// </summary>
        private bool Insertnewboxcode(AddressStorage addressStorage, RecData rec)
        {
            if (ChangBoxCode.Select("block = '" + addressStorage.Block + "' and boxcode = '" + rec.Scandata + "'").Length != 0) return false;

            sql = " select orderid,block,wmsboxcode from boxpick where wmsboxcode = '" + SqlValue(rec.Scandata) + "'";
            OrderDetailInfo orderdetailInfo = new OrderDetailInfo(servertype, oprationDAL);
            DataTable boxtable = orderdetailInfo.ReadOrderDatatable(sql);
            if (boxtable == null) return false;

            string orderid = boxtable.Rows[0]["orderid"].ToString();
            long index = 0;
            DataRow boxrow = ChangBoxCode.NewRow();
            boxrow["block"] = addressStorage.Block;
            boxrow["area"] = addressStorage.Area;
            boxrow["boxcode"] = rec.Scandata;
            boxrow["orderid"] = orderid;
            if (ChangBoxCode.Rows.Count > 0)
            {
                index = Convert.ToInt64(ChangBoxCode.Select("1=1", "index desc")[0]["index"].ToString()) + 1;
            }
            boxrow["index"] = index.ToString().PadLeft(6, '0');
            ChangBoxCode.Rows.Add(boxrow);
            return true;
        }

        /// <summary>
        /// With no replacement row for the area and block, any scan passes. Otherwise the scanned
        /// box must appear in boxpick under the stored row's orderid.
        /// </summary>
        private bool checkboxcode(AddressStorage addressStorage, RecData rec)
        {
            DataRow[] rows = ChangBoxCode.Select("block = '" + addressStorage.Block + "' and area = '" + addressStorage.Area + "'");
            if (rows.Length != 0)
            {
                string orderid = rows[0]["orderid"].ToString();
                sql = "select wmsboxcode from boxpick where orderid = '" + SqlValue(orderid) + "' and wmsboxcode = '" + SqlValue(rec.Scandata) + "'";
                OrderDetailInfo orderdetailInfo = new OrderDetailInfo(servertype, oprationDAL);
                if (orderdetailInfo.GetFirstSql(sql) == string.Empty) return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the first matching boxcode for this area and block among orders whose
        /// oprationstate is not '3' or '4'; ScanInfo treats string.Empty as no such box.
        /// </summary>
        private string checkorderid(AddressStorage addressStorage, RecData rec)
        {
            sql = "select distinct boxcode from orders o, addressstorage ad where o.tolocation = ad.location and ad.block = '" + SqlValue(addressStorage.Block) + "' and ad.area = '" + SqlValue(addressStorage.Area) + "' and boxcode = '" + SqlValue(rec.Scandata) + "' and oprationstate not in ('3','4')";
            OrderDetailInfo orderdetailInfo = new OrderDetailInfo(servertype, oprationDAL);
            return orderdetailInfo.GetFirstSql(sql);
        }

        /// <summary>
        /// Sets state to setstate on every row matching area, block, boxcode and the current state;
        /// false when no row matches.
        /// </summary>
        private bool UpdateWorkListByOrderid(string area, string block, string shopid, string setshopid, string boxcode, string setboxcode, string state, string setstate)
        {
            DataRow[] rows = WorkList.Select("area = '" + area + "' and block = '" + block + "' and boxcode = '" + boxcode + "' and state = '" + state + "'");
            if (rows.Length == 0) return false;

            foreach (DataRow row in rows)
            {
                row["state"] = setstate;
            }
            return true;
        }

        #endregion

        #region -------------- 亮灯显示 ---------

        /// <summary>
        /// For every type '2' address in the area and block, shows the last six characters of
        /// Scandata, left-padded with '0': "1234" becomes "001234" and "ABCDEFGH" becomes "CDEFGH".
        /// The SKU line is that address's layer followed by slist. A null Scandata throws at
        /// PadLeft.
        /// </summary>
        private void ShowInfo(AddressStorage addressStorage, RecData rec, string lightOffOn, byte lightflage)
        {
            DataRow[] rows = WorkAddress.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "' and type = '2'");
            foreach (DataRow row in rows)
            {
                List<ChineseInfo> chineseinfolist;
                List<AddressStorage> stroagelist;
                string showdata = rec.Scandata.PadLeft(6, '0');
                string skuinfo = row["Layer"].ToString() + row["Slist"].ToString();

                List<string> Nameinfo = new List<string> { showdata.Substring(showdata.Length - 6, 6) };
                List<string> Descriptioninfo = new List<string> { string.Empty };
                List<string> Unitinfo = new List<string> { string.Empty };
                List<int> Directioninfo = new List<int> { 0 };
                List<string> Skuinfo = new List<string> { skuinfo };
                List<int> Quantities = new List<int> { 0 };

                CreatLightAddressInfo(row, lightOffOn, out stroagelist);
                CreatAddressLightInfo(Nameinfo, Descriptioninfo, Unitinfo, Directioninfo, Skuinfo, Quantities, out chineseinfolist, 0, 0, false, 0);
                LightArea Lightarea = new LightArea();
                chineseinfolist[0].LightFlag = lightflage;
                Lightarea.LightWork(chineseinfolist, stroagelist);
            }
        }

        /// <summary>
        /// Targets type '3' addresses and sends through LightChineseInfo. The int flag is converted
        /// with Convert.ToByte, which throws OverflowException outside 0 to 255.
        /// </summary>
        private void ShowBoxCode(AddressStorage addressStorage, string shownameinfo, string showdescinfo, int LightFlag, string skuinfo, int tempint, string offon)
        {
            DataRow[] rows = WorkAddress.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "' and type = '3'");
            foreach (DataRow row in rows)
            {
                List<ChineseInfo> chineseinfolist;
                List<AddressStorage> stroagelist;

                List<string> Nameinfo = new List<string> { shownameinfo };
                List<string> Descriptioninfo = new List<string> { showdescinfo };
                List<string> Unitinfo = new List<string> { string.Empty };
                List<int> Directioninfo = new List<int> { 0 };
                List<string> Skuinfo = new List<string> { skuinfo };
                List<int> Quantities = new List<int> { tempint };

                CreatLightAddressInfo(row, offon, out stroagelist);
                CreatAddressLightInfo(Nameinfo, Descriptioninfo, Unitinfo, Directioninfo, Skuinfo, Quantities, out chineseinfolist, 0, 0, false, 0);
                LightArea Lightarea = new LightArea();
                chineseinfolist[0].LightFlag = Convert.ToByte(LightFlag);
                Lightarea.LightChineseInfo(chineseinfolist, stroagelist);
            }
        }

        /// <summary>
        /// Sends the same prepared info list to every address at the location whose state is still
        /// '1', so addresses marked '3' by a light check are skipped.
        /// </summary>
        private void ShowLocationWork(AddressStorage addressStorage, List<ChineseInfo> ShowInfoList)
        {
            DataRow[] rows = WorkAddress.Select("location = '" + addressStorage.Location + "' and state = '1'");
            foreach (DataRow row in rows)
            {
                List<AddressStorage> stroagelist;
                CreatLightAddressInfo(row, "1", out stroagelist);
                LightArea Lightarea = new LightArea();
                Lightarea.LightWork(ShowInfoList, stroagelist);
            }
        }

        /// <summary>
        /// Shows the given text on the area and block's type '1' addresses with the given flag.
        /// </summary>
        private void ShowFinish(AddressStorage addressStorage, string showinfo, byte LightFlag)
        {
            DataRow[] rows = WorkAddress.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "' and type = '1'");
            foreach (DataRow row in rows)
            {
                List<ChineseInfo> chineseinfolist;
                List<AddressStorage> stroagelist;

                List<string> Nameinfo = new List<string> { showinfo };
                List<string> Descriptioninfo = new List<string> { string.Empty };
                List<string> Unitinfo = new List<string> { string.Empty };
                List<int> Directioninfo = new List<int> { 0 };
                List<string> Skuinfo = new List<string> { string.Empty };
                List<int> Quantities = new List<int> { 0 };

                CreatLightAddressInfo(row, "1", out stroagelist);
                CreatAddressLightInfo(Nameinfo, Descriptioninfo, Unitinfo, Directioninfo, Skuinfo, Quantities, out chineseinfolist, 0, 0, false, 0);
                LightArea Lightarea = new LightArea();
                chineseinfolist[0].LightFlag = LightFlag;
                Lightarea.LightWork(chineseinfolist, stroagelist);
            }
        }

        /// <summary>
        /// Blanks all type '1', '2' and '3' addresses of the area and block with on/off value "2"
        /// and the green flag.
        /// </summary>
        private void ShowClear(AddressStorage addressStorage)
        {
            DataRow[] rows = WorkAddress.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "' and type in('1','2', '3')");
            foreach (DataRow row in rows)
            {
                List<ChineseInfo> chineseinfolist;
                List<AddressStorage> stroagelist;

                List<string> Nameinfo = new List<string> { string.Empty };
                List<string> Descriptioninfo = new List<string> { string.Empty };
                List<string> Unitinfo = new List<string> { string.Empty };
                List<int> Directioninfo = new List<int> { 0 };
                List<string> Skuinfo = new List<string> { string.Empty };
                List<int> Quantities = new List<int> { 0 };

                CreatLightAddressInfo(row, "2", out stroagelist);
                CreatAddressLightInfo(Nameinfo, Descriptioninfo, Unitinfo, Directioninfo, Skuinfo, Quantities, out chineseinfolist, 0, 0, false, 0);
                LightArea Lightarea = new LightArea();
                chineseinfolist[0].LightFlag = (byte)AddressStorage.LightFlag.GreenOnAlways;
                Lightarea.LightWork(chineseinfolist, stroagelist);
            }
        }

        /// <summary>
        /// Drives the type '4' addresses for one way of an area and block, using the on/off value
        /// already set on addressStorage: "3" when a box is lit, "2" when its last line on the way
        /// is confirmed, "0" from CancerOrder. Addresstype "1" goes through LightWork, any other
        /// through LightWorkSignal.
        /// </summary>
        private void ShowWayLight(AddressStorage addressStorage)
        {
            DataRow[] rows = WorkAddress.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "' and way = '" + addressStorage.Way + "' and type = '4'");
            foreach (DataRow row in rows)
            {
                List<ChineseInfo> chineseinfolist;
                List<AddressStorage> stroagelist;

                List<string> Nameinfo = new List<string> { string.Empty };
                List<string> Descriptioninfo = new List<string> { string.Empty };
                List<string> Unitinfo = new List<string> { string.Empty };
                List<int> Directioninfo = new List<int> { 0 };
                List<string> Skuinfo = new List<string> { string.Empty };
                List<int> Quantities = new List<int> { 0 };

                CreatLightAddressInfo(row, addressStorage.LigthOffOn, out stroagelist);
                CreatAddressLightInfo(Nameinfo, Descriptioninfo, Unitinfo, Directioninfo, Skuinfo, Quantities, out chineseinfolist, 0, 0, false, 0);
                LightArea Lightarea = new LightArea();
                chineseinfolist[0].LightFlag = (byte)AddressStorage.LightFlag.GreenOnAlways;
                if (row["addresstype"].ToString() == "1")
                {
                    Lightarea.LightWork(chineseinfolist, stroagelist);
                }
                else
                {
                    Lightarea.LightWorkSignal(chineseinfolist, stroagelist);
                }
            }
        }

        private void CloseScanBarcode(AddressStorage addressStorage, RecData rec)
        {
            SwitchScanBarcode(addressStorage, rec, "0");
        }

        private void OpenScanBarcode(AddressStorage addressStorage, RecData rec)
        {
            SwitchScanBarcode(addressStorage, rec, "1");
        }

        /// <summary>
        /// Sends the scan text with the given on/off value to every type '6' address of the area
        /// and block through OpenBarCodeScan; Close passes "0" and Open passes "1".
        /// </summary>
        private void SwitchScanBarcode(AddressStorage addressStorage, RecData rec, string lightOffOn)
        {
            DataRow[] rows = WorkAddress.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "' and type = '6'");
            foreach (DataRow row in rows)
            {
                List<ChineseInfo> chineseinfolist;
                List<AddressStorage> stroagelist;

                List<string> Nameinfo = new List<string> { rec.Scandata };
                List<string> Descriptioninfo = new List<string> { string.Empty };
                List<string> Unitinfo = new List<string> { string.Empty };
                List<int> Directioninfo = new List<int> { 0 };
                List<string> Skuinfo = new List<string> { string.Empty };
                List<int> Quantities = new List<int> { 0 };

                CreatLightAddressInfo(row, lightOffOn, out stroagelist);
                CreatAddressLightInfo(Nameinfo, Descriptioninfo, Unitinfo, Directioninfo, Skuinfo, Quantities, out chineseinfolist, 0, 0, false, 0);
                LightArea Lightarea = new LightArea();
                chineseinfolist[0].LightFlag = (byte)AddressStorage.LightFlag.GreenOnAlways;
                Lightarea.OpenBarCodeScan(chineseinfolist, stroagelist);
            }
        }

        /// <summary>
        /// Confirms the lowest-index lit line (oprationstate '2') at the pressed address. Scandata
        /// is written as the picked quantity, with the time and the block's user, or "DPS" when the
        /// block has none. The line leaves WorkTable only if the update succeeds; a failed update
        /// is logged and the line still counts below. When the way has no lines left its light goes
        /// to "2"; when the box has none left its queue row is deleted, the type '1' displays show
        /// "0" in red and the task moves to '3'.
        /// </summary>
        private void ConfirmWorkLight(AddressStorage addressStorage, RecData rec)
        {
            try
            {
                // The index column here is the per-box sequence OrtherLight assigned, so lines are
                // confirmed in that order.
                DataRow[] rows = WorkTable.Select("ControlID = '" + addressStorage.Gateid + "' and address = '" + addressStorage.Address + "' and oprationstate = '2'", "index");
                OrderDetailInfo orderdetailInfo = new OrderDetailInfo(servertype, oprationDAL);
                if (rows.Length == 0) return;

                DataRow workrow = rows[0];
                string boxcode = workrow["boxcode"].ToString();
                string location = workrow["location"].ToString();
                DataRow[] userrows = WorkUser.Select(" block = '" + addressStorage.Block + "'");
                string operatorcode = "DPS";
                if (userrows.Length != 0)
                {
                    operatorcode = userrows[0]["user"].ToString();
                }
                string truequantity = rec.Scandata;
                sql = " update orders set oprationstate = '3',state = '3',truequantity = '" + SqlValue(truequantity) + "' ,oprationtime = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',oprationcode = '" + SqlValue(operatorcode) + "' where boxcode = '" + SqlValue(boxcode) + "' and tolocation = '" + SqlValue(location) + "' and oprationstate <> '3'";
                if (orderdetailInfo.UpdateSql(sql))
                {
                    workrow.Delete();
                }
                else
                {
                    WriteLog.writeLog("\\log\\", "sqlerror", sql);
                }

                // Example: a box with two lines on way "1" keeps the way lit after the first press
                // and switches it off after the second.
                if (WorkTable.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "' and way = '" + addressStorage.Way + "'").Length == 0)
                {
                    addressStorage.LigthOffOn = "2";
                    ShowWayLight(addressStorage);
                }

                if (WorkTable.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "' and boxcode = '" + boxcode + "'").Length == 0)
                {
                    sql = "delete OrdersQueue  where boxcode = '" + SqlValue(boxcode) + "' and taskblock = '" + SqlValue(addressStorage.Block) + "'";
                    orderdetailInfo.DeleteSql(sql);
                    ShowFinish(addressStorage, "0", (byte)AddressStorage.LightFlag.RedOnAlways);
                    // Throws if no WorkList row holds this box; the catch below logs it after the
                    // queue row was already deleted.
                    WorkList.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "' and boxcode ='" + boxcode + "'")[0]["state"] = "3";
                }
            }
            catch (Exception e)
            {
                WriteLog.WriteLogEx(e, "sqlerror", "", "");
            }
        }

        /// <summary>
        /// After a box is finished (task state '3'), the next press clears the area and block's
        /// displays, reopens its scanners and deletes the task. With no task left, ScanInfo accepts
        /// the next box scan there.
        /// </summary>
        private void ConfirmBlockWorkLight(AddressStorage addressStorage, RecData rec)
        {
            try
            {
                DataRow[] rows = WorkList.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "' and state = '3'");
                if (rows.Length != 0)
                {
                    ShowClear(addressStorage);
                    OpenScanBarcode(addressStorage, rec);
                    rows[0].Delete();
                }
            }
            catch (Exception e)
            {
                WriteLog.WriteLogEx(e, "sqlerror", "", "");
            }
        }

        /// <summary>
        /// Shows the task's shopid in red on the type '2' displays with on/off value "1", then
        /// marks the first WorkList row with the same area, block and shopid as state '1'.
        /// </summary>
        private void AreaWorkStart(DataRow WorkListRow)
        {
            string area = WorkListRow["area"].ToString();
            string block = WorkListRow["block"].ToString();
            string shopid = WorkListRow["shopid"].ToString();
            AddressStorage addressStorage = new AddressStorage();
            addressStorage.Block = block;
            addressStorage.Area = area;
            RecData rec = new RecData();
            rec.Scandata = shopid;
            ShowInfo(addressStorage, rec, "1", (byte)AddressStorage.LightFlag.RedOnAlways);
            WorkList.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "' and shopid = '" + shopid + "'")[0]["state"] = "1";
        }

        /// <summary>
        /// Lights one task. An empty boxcode only becomes "000000". Otherwise the box's lines are
        /// loaded; on failure the task is set to '3' and the type '1' displays show "EEEEEE" in
        /// blue. Each line is shown at its location with the remaining quantity (quantity 5,
        /// truequantity 2 shows 3), marked oprationstate '2' in memory and the database, and
        /// numbered "0000", "0001" and so on. Then the task moves to '2', every way of the box
        /// lights with "3", and the type '2' displays show the box in blue.
        /// </summary>
        private void OrtherLight(DataRow WorkListRow)
        {
            try
            {
                if (WorkListRow == null) return;

                string area = WorkListRow["area"].ToString();
                string block = WorkListRow["block"].ToString();
                string boxcode = WorkListRow["boxcode"].ToString();
                string shopid = WorkListRow["shopid"].ToString();
                OrderDetailInfo orderdetailInfo = new OrderDetailInfo(servertype, oprationDAL);
                if (boxcode == string.Empty)
                {
                    WorkListRow["boxcode"] = "000000";
                    return;
                }

                AddressStorage addressStorage = new AddressStorage();
                addressStorage.Area = area;
                addressStorage.Block = block;
                if (!FindWorkInfoByOrderid(addressStorage, shopid, boxcode))
                {
                    WorkList.Select("area = '" + addressStorage.Area + "' and block = '" + addressStorage.Block + "' and boxcode = '" + boxcode + "'")[0]["state"] = "3";
                    ShowFinish(addressStorage, "EEEEEE", (byte)AddressStorage.LightFlag.BlueOnAlways);
                    return;
                }

                DataRow[] workrows = WorkTable.Select("area = '" + area + "' and block = '" + block + "' and boxcode = '" + boxcode + "'");
                if (workrows.Length == 0) return;

                long index = 0;
                foreach (DataRow workrow in workrows)
                {
                    DataRow[] addressrows = WorkAddress.Select("location = '" + workrow["location"].ToString() + "'");
                    // A location without an address ends the whole method, so earlier lines stay
                    // lit but the task state and the way lights are not updated.
                    if (addressrows.Length == 0) return;

                    AddressStorage locationaddress = AddressModel(addressrows[0]);
                    List<ChineseInfo> chineseinfolist = new List<ChineseInfo>();
                    ChineseInfo chineseinfo = new ChineseInfo();
                    int quantity = Convert.ToInt32(workrow["quantity"].ToString()) - Convert.ToInt32(workrow["truequantity"].ToString());
                    string showlocation = locationaddress.Layer + locationaddress.Slist;
                    chineseinfo.NameInfo = new List<string> { showlocation };
                    chineseinfo.SkuInfo = new List<string> { showlocation };
                    chineseinfo.Quantities = new List<int> { quantity };
                    chineseinfo.LightFlag = (byte)AddressStorage.LightFlag.GreenOnAlways;
                    chineseinfolist.Add(chineseinfo);
                    ShowLocationWork(locationaddress, chineseinfolist);

                    workrow["oprationstate"] = "2";
                    workrow["index"] = index.ToString().PadLeft(4, '0');
                    index++;
                    sql = " update orders set oprationstate = '2' where  boxcode = '" + SqlValue(boxcode) + "' and tolocation = '" + SqlValue(workrow["location"].ToString()) + "'";
                    orderdetailInfo.UpdateSql(sql);
                }
                WorkListRow["state"] = "2";

                // Distinct way, area, block and boxcode combinations; the filter below keeps those
                // of this box, so each way lights once.
                DataTable waytable = WorkTable.DefaultView.ToTable(true, "way", "area", "block", "boxcode");
                foreach (DataRow row in waytable.Select("boxcode = '" + boxcode + "'"))
                {
                    AddressStorage wayaddress = new AddressStorage();
                    wayaddress.Area = row["area"].ToString();
                    wayaddress.Block = row["block"].ToString();
                    wayaddress.Way = row["way"].ToString();
                    wayaddress.LigthOffOn = "3";
                    ShowWayLight(wayaddress);
                }

                RecData rec = new RecData();
                rec.Scandata = boxcode;
                ShowInfo(addressStorage, rec, "3", (byte)AddressStorage.LightFlag.BlueOnAlways);
            }
            catch (Exception e)
            {
                WriteLog.WriteLogEx(e, "sqlerror", "", "");
            }
        }

        /// <summary>
        /// Relights every still-open line (oprationstate '2') of the area and block with the text
        /// "FF" and its remaining quantity. With none open, the type '1' displays show "    Go" in
        /// green. A location without an address stops the loop at that point.
        /// </summary>
        public void ShowAgainLight(string area, string block)
        {
            DataRow[] rows = WorkTable.Select("area = '" + area + "' and block = '" + block + "' and oprationstate = '2'", "index");
            if (rows.Length == 0)
            {
                AddressStorage addressStorage = new AddressStorage();
                addressStorage.Area = area;
                addressStorage.Block = block;
                ShowFinish(addressStorage, "    Go", (byte)AddressStorage.LightFlag.GreenOnAlways);
                return;
            }

            foreach (DataRow row in rows)
            {
                DataRow[] addressrows = WorkAddress.Select("location = '" + row["location"].ToString() + "'");
                if (addressrows.Length == 0) return;

                AddressStorage locationaddress = AddressModel(addressrows[0]);
                List<ChineseInfo> chineseinfolist = new List<ChineseInfo>();
                ChineseInfo chineseinfo = new ChineseInfo();
                int quantity = Convert.ToInt32(row["quantity"].ToString()) - Convert.ToInt32(row["truequantity"].ToString());
                string showinfo = "FF";
                chineseinfo.NameInfo = new List<string> { showinfo };
                chineseinfo.SkuInfo = new List<string> { showinfo };
                chineseinfo.Quantities = new List<int> { quantity };
                chineseinfo.LightFlag = (byte)AddressStorage.LightFlag.GreenOnAlways;
                chineseinfolist.Add(chineseinfo);
                ShowLocationWork(locationaddress, chineseinfolist);
            }
        }

        /// <summary>
        /// Order matters: the workinginfo delete selects from orders and the copy into ordershis
        /// reads orders, so both must run before orders is emptied. The return values are not
        /// checked, so the final delete runs whatever the earlier statements did.
        /// </summary>
        public void MatchidFinish(string matchid)
        {
            OrderDetailInfo orderdetailInfo = new OrderDetailInfo(servertype, oprationDAL);
            sql = "delete workinginfo where orderid in ( select orderid from orders where matchid = '" + SqlValue(matchid) + "')";
            orderdetailInfo.DeleteSql(sql);
            sql = " insert into ordershis select * from orders where matchid = '" + SqlValue(matchid) + "'";
            orderdetailInfo.InsertSql(sql);
            sql = " delete orders where matchid = '" + SqlValue(matchid) + "'";
            orderdetailInfo.DeleteSql(sql);
        }

        #endregion


        /// <summary>
        /// Lights everything on every controller in Hashcontrol; before StartWork lightPtl is null
        /// and this throws.
        /// </summary>
        public bool CheckLigth() //一次性检测
        {
            lightPtl.LightAll(Hashcontrol);

            return true;
        }

        /// <summary>
        /// Starts a light check. Every distinct address of type '1' or '2' with addresstype below
        /// '6' shows "8888" in red and gets a CheckTb row with state '1', with location formed as
        /// ControlID followed by address ("3" and "017" give "3017"). Presses are then matched
        /// against these rows until none is left at '1'. If the read returns null, CheckTb is
        /// unchanged and true is still returned; an exception gives false and may leave CheckTb
        /// partly filled.
        /// </summary>
        public bool CheckLightOneByOne()  //逐一检测
        {
            try
            {
                AddressInfo addressinfo = new AddressInfo(servertype, oprationDAL);
                DataTable dt = addressinfo.ReadAddressDatatable("select distinct address,bkaddress,ControlID,type, '' as location,''as shelfid,''as area,''as block , '' as way,''as layer,'' as slist,addresstype,'1' as state  from Addressstorage where type in ('1','2') and addresstype < '6' order by controlid");
                if (dt != null)
                {
                    // CheckTb is created before the loop, so CaseRecData already routes presses to
                    // the check handler while addresses are still being lit.
                    CheckTb = creatDataTable.CreatWorkAddress();
                    foreach(DataRow dr in dt.Rows)
                    {
                        List<ChineseInfo> chineseinfolist;
                        List<AddressStorage> stroagelist;

                        List<string> Nameinfo = new List<string>();
                        List<string> Descriptioninfo = new List<string>();
                        List<string> Unitinfo = new List<string>();
                        List<int> Directioninfo = new List<int>();
                        List<string> Skuinfo = new List<string>();
                        List<int> Quantities = new List<int>();
                        Nameinfo.Add("8888");
                        Descriptioninfo.Add(string.Empty);
                        Unitinfo.Add(string.Empty);
                        Directioninfo.Add(0);
                        Skuinfo.Add(string.Empty);
                        Quantities.Add(0);

                        CreatLightAddressInfo(dr, "1", out stroagelist);

                        CreatAddressLightInfo(Nameinfo, Descriptioninfo, Unitinfo, Directioninfo, Skuinfo, Quantities, out chineseinfolist, 0, 0, false, 0);
                        LightArea Lightarea = new LightArea();
                        chineseinfolist[0].LightFlag = (byte)AddressStorage.LightFlag.RedOnAlways;
                        Lightarea.LightWork(chineseinfolist, stroagelist);
                        DataRow testRow = CheckTb.NewRow();
                        testRow["address"] = dr["address"].ToString();
                        testRow["ControlID"] = dr["ControlID"].ToString();
                        testRow["state"] = dr["state"].ToString();
                        testRow["location"] = dr["ControlID"].ToString() + dr["address"].ToString();
                        CheckTb.Rows.Add(testRow);
                    }

                }
                return true;
            }
            catch(Exception e)
            {
                WriteLog.WriteLogEx(e, "Process", "", "");
                return false;
            }
        }

        /// <summary>
        /// Clears every controller and drops CheckTb, which ends a running check without posting
        /// any result.
        /// </summary>
        public bool ClearLight()
        {
            lightPtl.ClearAll(Hashcontrol);

            if(CheckTb != null)
            {
                CheckTb = null;
            }

            return true;
        }





    }
}
