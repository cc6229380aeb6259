/*
 * Holds one pick-to-light device address as plain string properties, plus nested enums that list
 * numeric codes for device, light and function kinds. The lighting and receiving classes parse
 * Address and Bkaddress as byte numbers and use Gateid as the key of the gate table. They branch
 * on Addresstype, LigthOffOn and Type as string codes such as "0" or "1", not on the enum values
 * kept beside them.
 */
using System;

namespace PTLSystems.Model
{
    public class AddressStorage
    {
        public AddressStorage()
        { }
        private string address;
        /// <summary>
        /// LightLKVRPTL and RecLKVRPTLData both parse this with Convert.ToByte, so it must be a
        /// whole number from 0 to 255. For example "300" throws OverflowException and "A1" throws
        /// FormatException, and those callers catch the exception and return false.
        /// </summary>
        public string Address
        {
            get { return address; }
            set { address = value; }
        }
        private string bkaddress;
        /// <summary>
        /// Also parsed with Convert.ToByte and passed as the bus index to the 600U and 700U Add,
        /// Display and Clear calls, so the same 0–255 rule applies.
        /// </summary>
        public string Bkaddress
        {
            get { return bkaddress; }
            set { bkaddress = value; }
        }
        private string state;
        public string State
        {
            get { return state; }
            set { state = value; }
        }
        private string type;
        /// <summary>
        /// For address type "1", RecLKVRPTLData.startinitialize registers a P21 module when this is
        /// "1" and a P04 module for any other value, including null.
        /// </summary>
        public string Type 
        {
            get { return type; }
            set { type = value; }
        }
        private string location;

        public string Location
        {
            get { return location; }
            set { location = value; }
        }
        private string gateid;
        /// <summary>
        /// startinitialize stores the gate in Control.Hashcontrol under this key, and the lighting
        /// methods look the gate up with this value, so it must match the id given at start-up
        /// exactly.
        /// </summary>
        public string Gateid
        {
            get { return gateid; }
            set { gateid = value; }
        }
        private string shelfid;

        public string Shelfid
        {
            get { return shelfid; }
            set { shelfid = value; }
        }
        private string area;

        public string Area
        {
            get { return area; }
            set { area = value; }
        }
        private string way;

        public string Way
        {
            get { return way; }
            set { way = value; }
        }
        private string layer;

        public string Layer
        {
            get { return layer; }
            set { layer = value; }
        }
        private string slist;

        public string Slist
        {
            get { return slist; }
            set { slist = value; }
        }
        private string block;

        public string Block
        {
            get { return block; }
            set { block = value; }
        }
        private string addresstype;
        /// <summary>
        /// Device family as a string code. startinitialize handles "0" to "4" and skips any other
        /// value, while LightWorkLigt acts on "0", "1" and "6".
        /// </summary>
        public string Addresstype
        {
            get { return addresstype; }
            set { addresstype = value; }
        }
        private string ligthOffOn;
        /// <summary>
        /// Its meaning depends on Addresstype. At start-up for type "0", "1" enables the OK
        /// collector; LightWorkLigt reads "0" to "4" as clear or display variants; LightWorkSignal
        /// treats only "3" as on.
        /// </summary>
        public string LigthOffOn
        {
            get { return ligthOffOn; }
            set { ligthOffOn = value; }
        }
        private string iP;

        public string IP
        {
            get { return iP; }
            set { iP = value; }
        }

        public enum PtlXMatrixPortType
        {
            Default = 0
        }
        public enum PtlXIOPortType
        {
            P1L4 = 0,
            P1 = 1,
            L4 = 2
        }
        public enum PtlXDO10RFIDType
        {
            Default = 0
        }
        public enum PtlMXP1O5Type
        {
            M3 = 0,
            M8 = 1
        }
        public enum Ptl600UType
        {
            P1101=0,
            P1102=1,
            D3 = 31,
            D6 = 61,
            Surface = 201
        }
        /// <summary>
        /// Values are not contiguous, e.g. P0 is 0, P01 is 11, H424 is 101 and S1 is 201, so
        /// stepping through integers one by one hits many unnamed values.
        /// </summary>
        public enum Ptl900UType   
        {
            P0 = 0,  
            P01 = 11,
            P02 = 21,
            P11 = 22,
            P03 = 31,
            P12 = 32,
            P21 = 33,
            P04 = 41,
            P13 = 42,
            P22 = 43,
            P05 = 51,
            P14 = 52,
            P23 = 53,       
            P15 = 62,
            P24 = 63,
            P25 = 73,

            H424 = 101,

            S1 = 201,
            S2 = 202
        }
        //device type
        public enum PtlDeviceType
        {
            /// <summary>
            /// PtlDeviceType and LightType number the same families differently, e.g. Ptl900U is 1
            /// here but 4 in LightType, so a value cannot be cast from one enum to the other.
            /// </summary>
            Ptl600U = 0,
            Ptl900U = 1,
            PtlXIOPort = 2,
            PtlXMatrixPort = 3,
            PtlMXP1O5 = 4,
            PtlXDO10RFID = 5
        }
        //light type
        public enum LightType
        {
            Ptl600U = 1,
            Ptl900U = 4,
            PtlIOPort = 5,
            PtlXMatrixPort = 6,
            PtlXIOPort = 7,
        }
        //light flag
        public enum LightFlag
        {
            /// <summary>
            /// Steady colours step by 32 from RedOnAlways 32 to WhiteOnAlways 224, and each
            /// quick-flash value is its steady value plus one, e.g. GreenOnAlways 64 and
            /// GreenOnQuickFlash 65.
            /// </summary>
            TurnOff = 0,
            RedOnAlways = 32,           //R
            RedOnQuickFlash = 33,       //RF
            GreenOnAlways = 64,         //G
            GreenOnQuickFlash = 65,     //GF
            BlueOnAlways = 96,          //B
            BlueOnQuickFlash = 97,      //BF
            YellowOnAlways = 128,       //Y
            YellowOnQuickFlash = 129,   //YF
            MagentaOnAlways = 160,      //M
            MagentaOnQuickFlash = 161,  //MF
            CyanOnAlways = 192,         //C
            CyanOnQuickFlash = 193,     //CF
            WhiteOnAlways = 224,        //W
            WhiteOnQuickFlash = 225,    //WF
        }
        /// <summary>
        /// Numbering starts at 1, so a default-initialised FunctionType field holds 0, which
        /// matches no named member.
        /// </summary>
        public enum FunctionType
        {
            Normal = 1,
            ShowInfo = 2, //显示
            Finish = 3,
            SignalLight = 4,
            MidScan = 5, //中途扫码模式
            EndScan = 6, //收工扫码模式
            MidShow = 7, //中途显示模式
            EndShow = 8
        }
    }
}
