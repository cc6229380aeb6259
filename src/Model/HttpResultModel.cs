/*
 * Pairs a result string with a message string, both plain get/set properties with no checks.
 */
namespace PTLSystems.Model
{
    public class HttpResultModel
    {
        private string result;
        private string msg;

        public string Result
        {
            get { return result; }
            set { result = value; }
        }

        public string Msg
        {
            get { return msg; }
            set { msg = value; }
        }
    }
}
