namespace PTLSystems.Model
{
    /// <summary>
    /// 需要的pick id 等信息
    /// </summary>
    public class TransIDInfo
    {
        /// <summary>
        /// Pick identifiers are all held as strings, quantity and weight included, so any
        /// arithmetic on them needs parsing first.
        /// </summary>
        private string transOrderid;//按灯时产生的唯一号
        private string company;//出库窗口
        private string partcode;//物料号
        private string erp_order_num;//订单号
        private string waybill_no;//运单号
        private string shipment_id;//运单号orderlist的shipment_id
        private string container_id;//外箱号
        private string sku;
        private string quantity;//数量
        private string goodscode;//货架号
        private string lot;//批次号
        private string weight;//重量
    }
}
