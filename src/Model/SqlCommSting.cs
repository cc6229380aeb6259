/*
 * Groups three strings under plain get/set properties: a SQL text, a code and an info value, with
 * nothing checking or tying them together.
 */
namespace PTLSystems.Model
{
    public class SqlCommSting
    {
        private string sqlstring;
        private string sqlcode;
        private string sqlinfo;

        public string Sqlinfo
        {
            get { return sqlinfo; }
            set { sqlinfo = value; }
        }


        public string Sqlcode
        {
            get { return sqlcode; }
            set { sqlcode = value; }
        }

        public string Sqlstring
        {
            get { return sqlstring; }
            set { sqlstring = value; }
        }


    }
}
