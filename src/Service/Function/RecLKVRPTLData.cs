/*
 * Each startinitialize call connects to one gate, registers that gate's devices by address type,
 * attaches four SDK callbacks and starts it. It then stores the gate in Control.Hashcontrol under
 * the given id, where LightLKVRPTL finds it. The callbacks turn device events into Model.RecData
 * records pushed onto Control.recLCQ, using string codes. State is "1" for a device error and "0"
 * otherwise; Returnbutton is "0" for PTL600U, "1" for PTL900U and "4" for PTLXMXP1O5; Returntype
 * is "1" in every case. RcvMsg returns the Control.recL list, which these callbacks do not fill.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Collections;
using PTLSystems.Service.Main;
using PTLSystems.Service.INface;

namespace PTLSystems.Service.Function
{
    public class RecLKVRPTLData : IRecDataInfo           
    {
        /// <summary>
        /// Replaced by a new gate on every startinitialize call, so after several calls it refers
        /// to the last one. The callbacks use their xgate argument instead of this field.
        /// </summary>
        private ComposerSDK.XGate xGate = Control.XGate;
        /// <summary>
        /// Shared list that RcvMsg returns as-is.
        /// </summary>
        public List<Model.RecData> _recDataL = Control.recL;//全局的
        private ConcurrentBag<Model.RecData> _recCB = Control.recLCB;
        /// <summary>
        /// Every callback in this class enqueues its record here.
        /// </summary>
        private ConcurrentQueue<Model.RecData> _recCQ = Control.recLCQ;
        private DataTable _recDT = Control.recDt;
        public  List<Model.RecData> temprec = new List<Model.RecData>();
        private Hashtable dtcontrol = Control.Hashcontrol;
        private byte _lightFlag = 0;
        private byte _soundFlag = 0;
        private bool _allowF1 = false;
        private byte _background = 0;
        private List<string> _nameInfo;
        private List<string> _descriptionInfo;
        private List<string> _unitInfo;
        private List<int> _directionInfo;
        private List<string> _skuInfo;
        private List<int> _quantities;
        private string _bkaddress;
        private string _state;
        private string _type; //类型
        private string _location;
        private string _gateid;
        private string _shelfid;
        private string _area;
        private string _way;
        private string _layer;
        private string _slist;
        private string _block;
        private string _addresstype;
        private string _ligthOffOn;
        private byte _BusIndex;
        private byte _address;
        /// <summary>
        /// 启动程序初始化
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="id"></param>
        /// <param name="addresslist"></param>
        /// <returns></returns>
        public bool startinitialize(string ip,string id, List<Model.AddressStorage> addresslist)
        {
            // An exception before Start, such as a non-numeric Address, leaves the gate unstarted
            // and unregistered and returns false. A repeated id makes Hashtable.Add throw after
            // Start has run, so the method returns false with that gate started but absent from
            // the table.
            try
            {         
                xGate = new ComposerSDK.XGate(ip, 4, 350); 
                foreach (Model.AddressStorage item in addresslist)
                {                   
                    _addresstype = item.Addresstype;
                    _BusIndex = Convert.ToByte(item.Bkaddress);
                    _address = Convert.ToByte(item.Address);
                    _ligthOffOn = item.LigthOffOn;
                    _type = item.Type;
                    // Addresses whose type is not "0" to "4" are skipped and never added to the
                    // gate.
                    switch (_addresstype) //获得灯架类型
                    {
                        case "0": //小车灯带设备类型
                            // Each module must be added before Start, because the callback
                            // wiring and the start come after this loop.
                            xGate.Add600U(_address, _BusIndex, ComposerSDK.PTL600UType.P1102); 
                            // Applies only to 600U modules: "1" enables the OK collector and any
                            // other value disables it.
                            if (_ligthOffOn == "1")//扫描模式
                            {
                                xGate.EnableOKColector(_address);//扫描使能
                            }
                            else
                            {
                                xGate.DesableOKColector(_address);//扫描禁止                                
                            }
                            break;                       
                        case "1"://实时设备类型
                            // Type "1" registers the module as P21; any other Type, including
                            // null, registers P04.
                            if (_type == "1")
                            {
                                xGate.Add900U(_address, _BusIndex, ComposerSDK.PTL900UType.P21);
                            }
                            else
                            {
                                xGate.Add900U(_address, _BusIndex, ComposerSDK.PTL900UType.P04);
                            }
                            break;
                        case "2":
                            xGate.Add900U(_address, _BusIndex, ComposerSDK.PTL900UType.P05);
                            break;
                        case "3":
                            xGate.AddXMatrixPort(_address, _BusIndex);
                            break;
                        case "4":
                            xGate.AddXMXP1O5(_address, _BusIndex);
                            break;
                        default:
                            break;
                    }
                }
                //事件callback
                xGate.PickedInforCallback += new ComposerSDK.XGate.PickedInforCallbackHandler(this.XGate_PickedInforCallback);
                xGate.PTL600UPressedCallback += new ComposerSDK.XGate.PTL600UPressedCallbackHandler(this.XGate_PTL600UPressedCallback);
                xGate.ScannedCodeCallback += new ComposerSDK.XGate.ScannedCodeCallbackHandler(this.XGate_ScannedCodeCallback);
                xGate.DeviceErrorCallback += new ComposerSDK.XGate.DeviceErrorCallbackHandler(this.XGate_DeviceErrorCallback);
                // Start runs after all four handlers are attached, so events the running gate
                // raises reach them.
                xGate.Start();
                // Hashtable.Add rejects a duplicate id with ArgumentException, so each id can be
                // initialised once while it stays in the table.
                dtcontrol.Add(id, xGate);//添加集合
                return true;
            }
            catch (Exception ee)
            {
                Service.PublicF.WriteLog.writeLog("\\log\\", "Rec_Data_Wrong", "stratinitialize1 IP:" + ip + " WrongInfo: " + ee.Message);                
                return false;
            }
        }
        /// <summary>
        /// 错误内容callback
        /// </summary>
        /// <param name="xgate"></param>
        /// <param name="PTLDevice"></param>
        /// <param name="error"></param>
        private void XGate_DeviceErrorCallback(ComposerSDK.XGate xgate, ComposerSDK.Device PTLDevice, Exception error)
        {     
            
            // A null device produces only a log line. Otherwise an error record is enqueued with
            // State "1" and Fnpress "0".
            if (PTLDevice != null)
            {
                Model.RecData temp = new Model.RecData();
                temp.Address = PTLDevice.Address.ToString();//地址
                temp.State = "1";//错误内容
                temp.Gateip = xgate.IPAddress.ToString();//IP
                temp.Fnpress = "0";//FN Button
                // Device types other than these three leave Returnbutton as the new RecData has
                // it.
                switch (PTLDevice.DevMajorType.ToString())
                {
                    case "PTL900U" :
                        temp.Returnbutton = "1";
                        break;
                    case "PTL600U" :
                        temp.Returnbutton = "0";
                        break;
                    case "PTLXMXP1O5":
                        temp.Returnbutton = "4";
                        break;
                }
                temp.Returntype = "1";//返回类型      
                _recCQ.Enqueue(temp);
                Service.PublicF.WriteLog.writeLog("\\log\\", "DeviceError", "Rec_Data_FromOBSAREL IP:" + xgate.IPAddress.PadLeft(15, ' ') + " Address:" + PTLDevice.Address.ToString().PadLeft(3, ' ') + " WrongInfo:" + error);
            }
            else
            {
                Service.PublicF.WriteLog.writeLog("\\log\\", "DeviceError", "Rec_Data_FromOBSAREL IP:" + xgate.IPAddress.PadLeft(15, ' ')  + "错误内容：" + error);
            }
        }
        /// <summary>
        /// 扫描callback
        /// </summary>
        /// <param name="xgate"></param>
        /// <param name="PTLDevice"></param>
        /// <param name="barcode"></param>
        private void XGate_ScannedCodeCallback(ComposerSDK.XGate xgate, ComposerSDK.Device PTLDevice, string barcode)
        {
            // Scan records carry the barcode in Scandata with State "0"; only PTLXMXP1O5 devices
            // get a Returnbutton ("4").
            try
            {                 
                Model.RecData temp = new Model.RecData();
                temp.Address = PTLDevice.Address.ToString();
                temp.Scandata = barcode;
                temp.Gateip = xgate.IPAddress.ToString();
                temp.Fnpress = "0";
                switch (PTLDevice.DevMajorType.ToString())//返回按键
                {
                    case "PTLXMXP1O5":
                        temp.Returnbutton = "4";
                        break;
                }

                temp.State = "0";//状态
                temp.Returntype = "1";
                _recCQ.Enqueue(temp);
                Service.PublicF.WriteLog.writeLog("\\log\\", "Rec_Data", "Rec:Scanned address:" + temp.Address.PadLeft(3, ' ') +
                    " IP:" + temp.Gateip.PadLeft(15, ' ') + " Fn:" + temp.Fnpress + " data:" + temp.Scandata);
            }
            catch (Exception ee)
            {
                Service.PublicF.WriteLog.writeLog("\\log\\", "Rec_Data_Wrong", "Rec_Data_FromOBSAREL2 IP:" + xgate.IPAddress.PadLeft(15, ' ') + " Address:" + PTLDevice.Address.ToString().PadLeft(3, ' ') + " WrongInfo:" + ee.Message);
            }
        }
        private void XGate_PTL600UPressedCallback(ComposerSDK.XGate xgate, ComposerSDK.Device PTLDevice)
        {
            // Records a 600U press with empty Scandata, Fnpress "0" and State "0"; Returnbutton
            // becomes "0" only when the device reports PTL600U.
            try
            { 
                Model.RecData temp = new Model.RecData();
                temp.Address = PTLDevice.Address.ToString();
                temp.Gateip = xgate.IPAddress.ToString();
                if (PTLDevice == null)
                {
                    Service.PublicF.WriteLog.writeLog("\\log\\", "Rec_Data_Wrong", "Rec_Data_FromOBSAREL3 IP:" + xgate.IPAddress.PadLeft(15, ' ') + " Address:" + PTLDevice.Address.ToString().PadLeft(3, ' ') + " info:null");
                    return;
                }
                switch (PTLDevice.DevMajorType.ToString()) //返回按键
                {
                    case "PTL600U":
                        temp.Returnbutton = "0";
                        break;
                }
                temp.State = "0";
                temp.Fnpress = "0";
                temp.Returntype = "1"; //返回类型
                temp.Scandata = string.Empty;
                _recCQ.Enqueue(temp);                
                Service.PublicF.WriteLog.writeLog("\\log\\", "Rec_Data", "Rec:PTL600U address:" + temp.Address.PadLeft(3, ' ') + " IP:" + temp.Gateip.PadLeft(15, ' ') +" Fn:" + temp.Fnpress + " data:" + temp.Scandata);
            }
            catch (Exception ee)
            {
                Service.PublicF.WriteLog.writeLog("\\log\\", "Rec_Data_Wrong", "Rec_Data_FromOBSAREL3 IP:" + xgate.IPAddress.PadLeft(15, ' ') + " Address:" + PTLDevice.Address.ToString().PadLeft(3, ' ') + " WrongInfo:" + ee.Message);
            }
        }
        private void XGate_PickedInforCallback(ComposerSDK.XGate xgate, ComposerSDK.Device PTLDevice, string[] contents, int[] pickedQuantities, bool FnPressed)
        {
            // The record is built and enqueued under the shared lockobj, so this does not
            // interleave with other code holding that lock. Only element 0 of contents and
            // pickedQuantities is read. If either array is empty, the throw releases the lock, the
            // outer catch logs it, and nothing is enqueued.
            try
            {
                lock (lockobj)
                {
                    Model.RecData temp = new Model.RecData();
                    temp.Address = PTLDevice.Address.ToString();
                    // The picked quantity is stored as text, e.g. 3 becomes "3", and the content
                    // text goes to Contents.
                    temp.Scandata = pickedQuantities[0].ToString();
                    temp.Contents = contents[0].ToString();
                    temp.Gateip = xgate.IPAddress.ToString();
                    switch (PTLDevice.DevMajorType.ToString()) //返回按键
                    {
                        case "PTL900U" :
                            // Fnpress and Returnbutton are set only for PTL900U devices; other
                            // types keep the new record's values.
                            if (FnPressed)
                            {
                                temp.Fnpress = "1";
                            }
                            else
                            {
                                temp.Fnpress = "0";
                            }
                            temp.Returnbutton = "1";
                            break;
                    }
                    temp.Returntype = "1";
                    temp.State = "0";                    
                    _recCQ.Enqueue(temp);
                }
                // Logging has its own try, so a logging failure is reported on its own and does
                // not reach the outer catch after the record is already queued.
                try
                {
                    Service.PublicF.WriteLog.writeLog("\\log\\", "Rec_Data", "Rec:PTL900U address:" + PTLDevice.Address.ToString().PadLeft(3, ' ') + " IP:" + xgate.IPAddress.ToString().PadLeft(15, ' ') +
                        " Fn:" + FnPressed.ToString() + " RB:1 data:" + pickedQuantities[0].ToString() + " Cdata:" + contents[0].ToString());
                }
                catch (Exception ee)
                {
                    Service.PublicF.WriteLog.writeLog("\\log\\", "Rec_Data_Wrong", "Rec_Data_FromOBSAREL42 IP:" + xgate.IPAddress.PadLeft(15, ' ') + " Address:" + PTLDevice.Address.ToString().PadLeft(3, ' ') + " WrongInfo:" + ee.Message);
                }

            }
            catch (Exception ee)
            {
                Service.PublicF.WriteLog.writeLog("\\log\\", "Rec_Data_Wrong", "Rec_Data_FromOBSAREL41 IP:" + xgate.IPAddress.PadLeft(15, ' ') + " Address:" + PTLDevice.Address.ToString().PadLeft(3, ' ') + " WrongInfo:" + ee.Message);
            }
        }
        /// <summary>
        /// Static and taken from Control.lockobj, so all instances and any other code locking that
        /// object share one lock.
        /// </summary>
        private static Object lockobj = Control.lockobj;
        /// <summary>
        /// 返回数据给前端控制程序
        /// </summary>
        /// <param name="addresstable"></param>
        /// <returns></returns>
        public List<Model.RecData> RcvMsg(DataTable addresstable)
        {
            // Returns the shared list object rather than a copy, so later changes are visible to
            // the caller and the caller's changes reach _recDataL.
            return _recDataL;
        }
    }
}
