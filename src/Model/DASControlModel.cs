/*
 * Holds one device controller record as five string properties (id, IP address, port, state and
 * type), each a plain get/set over its private field with no checks or conversion, so even the
 * port and state arrive and leave as text.
 */
using System;

namespace PTLSystems.Model
{
    /// <summary>
    /// 设备控制器的数据对像
    /// </summary>
    public class DASControlModel
    {
        private string id;//序号id
        private string ip;//控制器的地址ip
        private string port;//控制器的端口
        private string state;//控制器的状态
        private string type;//控制器的类型

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Ip
        {
            get { return ip; }
            set { ip = value; }
        }
        public string Port
        {
            get { return port; }
            set { port = value; }
        }

        public string State
        {
            get { return state; }
            set { state = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

    }
}
