/*
 * Describes one work item by order id, area, block, state, box code and operation code, all
 * strings behind plain get/set properties. Nothing checks or links the values, so any combination,
 * including nulls, can be set.
 */
namespace PTLSystems.Model
{
    public class WorkList
    {
        private string orderid;//订单号
        private string area;//区域
        private string block;//通道
        private string state;//当前状态
        private string boxcode;
        private string oprationcode;//操作功能码
        public string Area
        {
            get { return area; }
            set { area = value; }
        }

        public string Block
        {
            get { return block; }
            set { block = value; }
        }

        public string Boxcode
        {
            get { return boxcode; }
            set { boxcode = value; }
        }

        public string Oprationcode
        {
            get { return oprationcode; }
            set { oprationcode = value; }
        }

        public string Orderid
        {
            get { return orderid; }
            set { orderid = value; }
        }

        public string State
        {
            get { return state; }
            set { state = value; }
        }
    }
}
