/*
 * Carries a result string and a list of detail entries, each detail pairing an address with a
 * controller IP; all properties are plain get/set, and the list stays null until a caller assigns
 * one.
 */
using System.Collections.Generic;

namespace PTLSystems.Model
{
    public class HttpCheckModel
    {
        private string result;
        private List<detail> detail;

        public string Result
        {
            get { return result; }
            set { result = value; }
        }

        public List<detail> Detail
        {
            get { return detail; }
            set { detail = value; }
        }
    }

    public  class detail
    {
        private string address;
        private string controlIP;

        public string Address
        {
            get { return address; }
            set { address = value; }
        }

        public string ControlIP
        {
            get { return controlIP; }
            set { controlIP = value; }
        }
    }

}
