/*
 * Holds one record of data received from a device: scanned barcode, return type and button, light
 * address, controller id and IP, key pressed, display contents, state and a quantity. Every member
 * is a plain get/set over its private field with no validation, and all are text except Quantity.
 */
namespace PTLSystems.Model
{
    /// <summary>
    /// 接收数据设备对像
    /// </summary>
    public class RecData
    {
        private string scandata;//扫描条码
        private string returntype;//返回类型
        private string returnbutton;//返回按钮
        private string address;//灯口地址
        private string gateid;//控制器
        private string gateip;//控制器Ip地址
        private string fnpress;//按键
        private string contents;//显示内容
        private string state;//状态
        private int quantity;
        /// <summary>
        /// 扫描条码
        /// </summary>
        public string Scandata
        {
            get { return scandata; }
            set { scandata = value; }
        }

        public string Returntype
        {
            get { return returntype; }
            set { returntype = value; }
        }
        /// <summary>
        /// 返回按钮
        /// </summary>
        public string Returnbutton
        {
            get { return returnbutton; }
            set { returnbutton = value; }
        }
        /// <summary>
        /// 控制地址
        /// </summary>
        public string Address
        {
            get { return address; }
            set { address = value; }
        }

        public string Gateid
        {
            get { return gateid; }
            set { gateid = value; }
        }

        public string Gateip
        {
            get { return gateip; }
            set { gateip = value; }
        }

        public string Fnpress
        {
            get { return fnpress; }
            set { fnpress = value; }
        }

        /// <summary>
        /// The only numeric member; an unset quantity reads as 0 rather than null, so zero and
        /// never-assigned look the same.
        /// </summary>
        public  int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }



        public string Contents
        {
            get { return contents; }
            set { contents = value; }
        }

        public string State
        {
            get { return state; }
            set { state = value; }
        }
    }
}
