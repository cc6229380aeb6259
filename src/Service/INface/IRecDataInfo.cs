using System.Collections.Generic;
using PTLSystems.Model;
using System.Data;

namespace PTLSystems.Service.INface
{
    /// <summary>
    /// Only the contract is given here: a start-up call with an address, an id and an address list,
    /// and a call that reads operator data against an address table.
    /// </summary>
    public interface IRecDataInfo
    {
        /// <summary>
        /// 信息获取接口-获取操作台信息
        /// </summary>
        /// <returns></returns>
        List<RecData> RcvMsg(DataTable addresstable);

        /// <summary>
        /// 初始化-初始化
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="id"></param>
        /// <param name="addresslist"></param>
        /// <returns></returns>
        bool startinitialize(string ip, string id, List<AddressStorage> addresslist);
    }
}
