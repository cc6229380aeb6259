using System.Collections.Generic;
using PTLSystems.Model;

namespace PTLSystems.Service.INface
{
    /// <summary>
    /// 点亮PTL
    /// </summary>
    public interface ILightPTL
    {
        /// <summary>
        /// 点亮拣选区货位  （货位亮灯）
        /// </summary>
        /// <param name="WorkLightInfoList"></param>
        /// <param name="WorkLightAddressList"></param>
        /// <returns></returns>
        bool LightWorkLigt(List<ChineseInfo> WorkLightInfoList, List<AddressStorage> WorkLightAddressList);

        /// <summary>
        /// 操作台LED亮灯
        /// </summary>
        /// <param name="WorkLightInfoList"></param>
        /// <param name="WorkLightAddressList"></param>
        /// <returns></returns>
        bool LightWorkSignal(List<ChineseInfo> WorkLightInfoList, List<AddressStorage> WorkLightAddressList);

        /// <summary>
        /// 显示操作台相关信息（LCD显示）
        /// </summary>
        /// <param name="WorkLightInfoList"></param>
        /// <param name="WorkLightAddressList"></param>
        /// <returns></returns>
        bool LightChineseInfo(List<ChineseInfo> WorkLightInfoList, List<AddressStorage> WorkLightAddressList);

        /// <summary>
        /// 清除全部
        /// </summary>
        /// <param name="AllXgate"></param>
        /// <returns></returns>

        bool ClearAll(System.Collections.Hashtable AllXgate);

        /// <summary>
        /// 全亮
        /// </summary>
        /// <returns></returns>

        bool LightAll(System.Collections.Hashtable AllXgate);

        /// <summary>
        /// 全关
        /// </summary>
        /// <param name="AllXgate"></param>
        /// <returns></returns>

        bool CloseAll(System.Collections.Hashtable AllXgate);

    }
}
