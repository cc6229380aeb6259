/*
 * Drives device displays and lights through ComposerSDK gates. Each per-device method walks every
 * address and, inside that loop, every info item. For each pair it copies values into the instance
 * fields with TsAdModel and TsInfoModel, fetches the gate for the address's gate id from
 * Control.Hashcontrol, and picks device calls from the Addresstype and LigthOffOn string codes.
 * Because each pass overwrites the fields, the catch blocks log the gate id and address of the
 * pair that failed. The three whole-gate methods instead walk a caller-supplied table of gates.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using PTLSystems.Service.INface;
using PTLSystems.Service.Main;

namespace PTLSystems.Service.Function
{
    public class LightLKVRPTL :ILightPTL
    {
        /// <summary>
        /// The initial value comes from Control.XGate, but each lighting method replaces it with
        /// the gate found by gate id before any device call.
        /// </summary>
        private ComposerSDK.XGate xGate = Control.XGate;
        /// <summary>
        /// Lookup from gate id string to XGate; RecLKVRPTLData.startinitialize adds entries to
        /// Control.Hashcontrol under the id it receives.
        /// </summary>
        private Hashtable dtcontrol = Control.Hashcontrol; //获得显示对象集合
        private byte _lightFlag = 0;
        private byte _soundFlag = 0;
        private bool _allowF1 = false;
        private byte _background = 0;
        private List<string> _longskuinfo = null;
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
        private string _lightOffOn;
        /// <summary>
        /// _BusIndex and _address hold the byte values that TsAdModel parses from Bkaddress and
        /// Address.
        /// </summary>
        private byte _BusIndex;
        private byte _address;
        /// <summary>
        /// 保持设备亮灯灭灯
        /// </summary>
        /// <param name="WorkLightInfoList"></param>
        /// <param name="WorkLightAddressList"></param>
        /// <returns></returns>
        public bool LightWorkLigt(List<Model.ChineseInfo> WorkLightInfoList, List<Model.AddressStorage> WorkLightAddressList)
        {
            // Every info item is applied to every address. With 2 addresses and 3 info items the
            // gate gets 6 rounds of calls, and each address ends on the third item. Returns true
            // only when all pairs finish; any exception is logged and returns false, leaving
            // earlier addresses already changed.
            try
            {
                foreach (Model.AddressStorage addressitem in WorkLightAddressList)
                {
                    TsAdModel(addressitem);
                    foreach (Model.ChineseInfo Infoitem in WorkLightInfoList)
                    {
                        TsInfoModel(Infoitem);
                        xGate = (ComposerSDK.XGate)dtcontrol[_gateid];
                        // Hashtable returns null for an unknown key, so an unregistered gate id
                        // ends the whole call with false. Addresses earlier in the list keep what
                        // was already sent.
                        if (xGate == null)
                        {
                            PublicF.WriteLog.writeLog("/LightAddresslog/", "Light", _gateid + " is null"); //保存数据记录
                            return false;
                        }
                        //获得灯架类型
                        switch (_addresstype)
                        {
                            // For 600U devices, "0" only clears. "1" clears, shows the first name
                            // with flag 0 and unlocks. "2" clears and shows the first name with
                            // the item's light flag. Any other value sends nothing.
                            case "0": //小车灯带设备类型
                                if (_lightOffOn == "0")
                                {
                                    xGate.Clear600U(_address, _BusIndex);//清除显示
                                }
                                if (_lightOffOn == "1")
                                {
                                    xGate.Clear600U(_address, _BusIndex);//清除显示
                                    // Only element 0 of NameInfo reaches the 600U display; later
                                    // entries are ignored.
                                    xGate.Display600U(_address, _BusIndex, _nameInfo[0].ToString(), 0, 0);
                                    xGate.UnLockDevice(_address);
                                }
                                if (_lightOffOn == "2")
                                {
                                    xGate.Clear600U(_address, _BusIndex);//清除显示
                                    xGate.Display600U(_address, _BusIndex, _nameInfo[0].ToString(), _lightFlag, 0);
                                }
                                break;
                            // For 900U devices, "1" displays without clearing first and unlocks,
                            // and "2" only clears. "3" clears, displays with the last argument
                            // false and locks. "4" clears, displays with true and unlocks. "5",
                            // "6" and other values send nothing.
                            case "1"://实时设备类型
                                switch (_lightOffOn)
                                {
                                    case "1"://保持亮
                                        xGate.Display900U(_address, _nameInfo, _skuInfo, _quantities, _lightFlag, 0, true);
                                        xGate.UnLockDevice(_address);
                                        break;
                                    case "2"://保持灭
                                        xGate.Clear900U(_address);
                                        break;
                                    case "3":
                                        xGate.Clear900U(_address);
                                        xGate.Display900U(_address, _nameInfo, _skuInfo, _quantities, _lightFlag, 0, false);
                                        xGate.LockDevice(_address);
                                        break;
                                    case "4":
                                        xGate.Clear900U(_address);
                                        xGate.Display900U(_address, _nameInfo, _skuInfo, _quantities, _lightFlag, 0, true);
                                        xGate.UnLockDevice(_address);
                                        break;
                                    case "5":
                                        break;
                                    case "6":
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            // Address types "2" and "3" send nothing here but still reach the log
                            // line below.
                            case "2":
                            case "3":
                                break;
                            // Type "6" toggles the scanner: "1" enables it, and any other value,
                            // including null, disables it.
                            case "6":
                                if (_lightOffOn == "1")
                                {
                                    xGate.EnableScanner(_address);
                                }
                                else
                                {
                                    xGate.DesableScanner(_address);
                                }
                                break;
                            default:
                                break;
                        }
						// Runs for every pair whatever the device type and reads element 0 of
						// Quantities, SkuInfo and NameInfo. If one of those lists is null or
						// empty, this line throws after the device calls were already made, so the
						// method returns false although the device changed.
						PublicF.WriteLog.writeLog("/LightAddresslog/", "Light",//保存数据记录
						    "address:" + _address.ToString().PadLeft(3,' ') + 					   
						    " gateid:" + _gateid.PadLeft(2,' ') +
						    " type:" + _type +
						    " lightOffOn:" + _lightOffOn +
						    " data:" + _quantities[0].ToString().PadLeft(6,' ') +
						    " skuInfo:" + _skuInfo[0].ToString()+
						    " nameInfo:" + _nameInfo[0].ToString());
                    }
                }
                return true;
            }
            catch (Exception ee)
            {
                Service.PublicF.WriteLog.writeLog("\\log\\", "Rec_Data_Wrong", "LightWorkLigt IPID:" + _gateid + " WrongInfo: " + ee.Message);                
                return false;
            }
        }
		/// <summary>
		/// Copies list references, so later edits to the ChineseInfo lists show through these
		/// fields until the next call replaces them. Address fields are not touched.
		/// </summary>
		private void TsInfoModel(Model.ChineseInfo itemInfo) //灯架物品映射
        {
                _nameInfo = itemInfo.NameInfo;
                _descriptionInfo = itemInfo.DescriptionInfo;
                _unitInfo = itemInfo.UnitInfo;
                _directionInfo = itemInfo.DirectionInfo;
                _skuInfo = itemInfo.SkuInfo;
                _quantities = itemInfo.Quantities;
                _lightFlag = itemInfo.LightFlag;
                _soundFlag = itemInfo.SoundFlag;
                _allowF1 = itemInfo.AllowF1;
                _background = itemInfo.Background;
                _longskuinfo = itemInfo.LongSkuInfo;
        }
        private void TsAdModel(Model.AddressStorage item) //灯架地址映射
        {
            // Convert.ToByte throws for text outside 0–255 or non-numeric text, e.g. "256", which
            // ends the current method in its catch; a null string gives 0.
            _address = Convert.ToByte(item.Address);
            _BusIndex = Convert.ToByte(item.Bkaddress);
            _gateid = item.Gateid;
            _location = item.Location;
            _area = item.Area;
            _block = item.Block;
            _shelfid = item.Shelfid;
            _layer = item.Layer;
            _slist = item.Slist;
            _addresstype = item.Addresstype;
            _type = item.Type;
            _lightOffOn = item.LigthOffOn;
            _state = item.State;
        }
        /// <summary>
        /// 显示特定信号（只是一个闪烁字符串）
        /// </summary>
        /// <param name="WorkLightInfoList"></param>
        /// <param name="WorkLightAddressList"></param>
        /// <returns></returns>
        public bool LightWorkSignal(List<Model.ChineseInfo> WorkLightInfoList, List<Model.AddressStorage> WorkLightAddressList)
        {
            // Only the light flag is sent. LigthOffOn "3" lights the device with _lightFlag, every
            // other value clears it, and Addresstype is not read. An unknown gate id leaves xGate
            // null, so the next call throws and the catch returns false.
            try
            {
                foreach (Model.AddressStorage addressitem in WorkLightAddressList)
                {
                    TsAdModel(addressitem);
                    foreach (Model.ChineseInfo Infoitem in WorkLightInfoList)
                    {
                        TsInfoModel(Infoitem);
                        xGate = (ComposerSDK.XGate)dtcontrol[_gateid];
                        if (_lightOffOn == "3")
                        {
                            xGate.Display700U(_address, _BusIndex, _lightFlag);
                        }
                        else
                        {
                            xGate.Clear700U(_address, _BusIndex);
                        }
						PublicF.WriteLog.writeLog("/LightAddresslog/", "Light",//保存数据记录
						    "address:" + _address.ToString().PadLeft(3,' ') + 					   
						    " gateid:" + _gateid.PadLeft(2,' ') +
						    " type:" + _type +
						    " lightOffOn:" + _lightOffOn +
						    " data:" + _quantities[0].ToString().PadLeft(6,' ') +
						    " skuInfo:" + _skuInfo[0].ToString()+
						    " nameInfo:" + _nameInfo[0].ToString());							
                    }
                }
                return true;
            }
            catch (Exception ee)
            {
                Service.PublicF.WriteLog.writeLog("\\log\\", "Rec_Data_Wrong", "LightWorkSignal IPID:" + _gateid + " address:" + _address + " WrongInfo: " + ee.Message);
                return false;
            }
        }
        /// <summary>
        /// 灯架显示全部信息
        /// </summary>
        /// <param name="WorkLightInfoList"></param>
        /// <param name="WorkLightAddressList"></param>
        /// <returns></returns>
        public bool LightChineseInfo(List<Model.ChineseInfo> WorkLightInfoList, List<Model.AddressStorage> WorkLightAddressList)
        {
            // LigthOffOn "1" clears the device and then shows the full content with every list and
            // flag; any other value only clears. The log call sits outside the info loop, so it
            // runs once per address with the last info item's values.
            try
            {
                foreach (Model.AddressStorage addressitem in WorkLightAddressList)
                {
                    TsAdModel(addressitem);
                    foreach (Model.ChineseInfo Infoitem in WorkLightInfoList)
                    {
                        TsInfoModel(Infoitem);
                        xGate = (ComposerSDK.XGate)dtcontrol[_gateid];
                        if (_lightOffOn == "1")
                        {
                            xGate.Clear900U(_address);
                            xGate.Display900U(_address, _nameInfo, _descriptionInfo, _unitInfo, _directionInfo, _skuInfo, _quantities, _lightFlag, _soundFlag, _allowF1,_background, _longskuinfo);
                            // Flag 0 locks the device after display, and any nonzero flag unlocks
                            // it; e.g. flag 64 leaves it unlocked.
                            if (_lightFlag == 0)
                            {
                                xGate.LockDevice(_address);
                            }
                            else
                            {
                                xGate.UnLockDevice(_address);
                            }
                        }
                        else
                        {
                            xGate.Clear900U(_address);
                        }
                    }
					PublicF.WriteLog.writeLog("/LightAddresslog/", "Light",//保存数据记录
					    "address:" + _address.ToString().PadLeft(3,' ') + 					   
					    " gateid:" + _gateid.PadLeft(2,' ') +
					    " type:" + _type +
					    " lightOffOn:" + _lightOffOn +
					    " data:" + _quantities[0].ToString().PadLeft(6,' ') +
					    " skuInfo:" + _skuInfo[0].ToString()+
					    " nameInfo:" + _nameInfo[0].ToString());
                }
                return true;
            }
            catch (Exception ee)
            {
                Service.PublicF.WriteLog.writeLog("\\log\\", "Rec_Data_Wrong", "LightChineseInfo IPID:" + _gateid + " address:" + _address + " WrongInfo: " + ee.Message);
                return false;
            }
        }
        /// <summary>
        /// 关闭所有灯架
        /// </summary>
        /// <param name="AllXgate"></param>
        /// <returns></returns>
        public bool ClearAll(Hashtable AllXgate)
        {            
            // Keys are cast to string and values to XGate, matching what startinitialize adds.
            // Without a catch, an exception from one gate reaches the caller and later gates are
            // skipped. Returns true whenever the loop finishes.
            foreach (string temp in AllXgate.Keys)
            {
                ComposerSDK.XGate xGate = (ComposerSDK.XGate)AllXgate[temp];
                xGate.ClearAll();
            }
            return true;//关闭所有IP
        }
        /// <summary>
        /// 打开所有灯架
        /// </summary>
        public bool LightAll(Hashtable AllXgate)
        {
            // Same walk as ClearAll, calling DisplayAll on each gate; an exception stops the walk
            // and reaches the caller.
            foreach (string temp in AllXgate.Keys)
            {
                ComposerSDK.XGate xGate = (ComposerSDK.XGate)AllXgate[temp];
                xGate.DisplayAll();
            }
            return true;//打开所有IP
        }
        /// <summary>
        /// 关闭所有灯架
        /// </summary>
        /// <param name="AllXgate"></param>
        /// <returns></returns>
        public bool CloseAll(Hashtable AllXgate)
        {
            // Calls Close on each gate but leaves every entry in the table, so lookups by that
            // gate id still return the closed gate.
            foreach (string temp in AllXgate.Keys)
            {
                ComposerSDK.XGate xGate = (ComposerSDK.XGate)AllXgate[temp];
                xGate.Close();
            }
            return true;
        }
    }
}
