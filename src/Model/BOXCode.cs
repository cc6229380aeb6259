/*
 * Carries one shop's box-code record: the begin, current and end codes of a range, a box code and
 * order id, the shop's area and block, and an integer box count. It only stores values; nothing
 * here keeps Boxcodenow between Boxcodebegin and Boxcodeend or parses the codes.
 */
namespace PTLSystems.Model
{
    public class BoxCode
    {
        private string shopid;

        public string Shopid
        {
            get { return shopid; }
            set { shopid = value; }
        }
        private string boxcodebegin;

        public string Boxcodebegin
        {
            get { return boxcodebegin; }
            set { boxcodebegin = value; }
        }
        /// <summary>
        /// Stored as a string, so any advance from Boxcodebegin toward Boxcodeend is the caller's
        /// job. Ordinal string comparison also puts "10" before "9".
        /// </summary>
        private string boxcodenow;

        public string Boxcodenow
        {
            get { return boxcodenow; }
            set { boxcodenow = value; }
        }
        private string boxcodeend;

        public string Boxcodeend
        {
            get { return boxcodeend; }
            set { boxcodeend = value; }
        }
        private string shopname;

        public string Shopname
        {
            get { return shopname; }
            set { shopname = value; }
        }
        private string orderway;

        public string Orderway
        {
            get { return orderway; }
            set { orderway = value; }
        }
        private string area;

        public string Area
        {
            get { return area; }
            set { area = value; }
        }
        private string block;

        public string Block
        {
            get { return block; }
            set { block = value; }
        }
        private string boxcode;

        public string Boxcode
        {
            get { return boxcode; }
            set { boxcode = value; }
        }
        private string orderid;

        public string Orderid
        {
            get { return orderid; }
            set { orderid = value; }
        }
        /// <summary>
        /// Starts at 0 for a new instance, while every string field starts null.
        /// </summary>
        private int boxnumber;

        public int Boxnumber
        {
            get { return boxnumber; }
            set { boxnumber = value; }
        }
    }
}
