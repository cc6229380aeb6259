/*
 * Passes lighting requests to a pick-to-light driver. Each public method hands its two lists,
 * display info and target addresses, straight to one ILightPTL call and returns that call's bool
 * unchanged. The driver is a LightLKVRPTL created for each LightArea instance, so separate
 * instances share no driver state.
 */
using System.Collections.Generic;
using PTLSystems.Model;
using PTLSystems.Service.INface;

namespace PTLSystems.Service.Function
{
    /// <summary>
    /// 区域亮灯：把亮灯信息交给灯架驱动
    /// </summary>
    public class LightArea
    {
        /// <summary>
        /// Created with the instance and never replaced, so all four methods of one LightArea go
        /// through the same driver object.
        /// </summary>
        private readonly ILightPTL lightPtl = new LightLKVRPTL();

        /// <summary>
        /// 货位亮灯
        /// </summary>
        public bool LightWork(List<ChineseInfo> WorkLightInfoList, List<AddressStorage> WorkLightAddressList)
        {
            return lightPtl.LightWorkLigt(WorkLightInfoList, WorkLightAddressList);
        }

        /// <summary>
        /// 扫描枪开关（addresstype '6'）
        /// </summary>
        public bool OpenBarCodeScan(List<ChineseInfo> WorkLightInfoList, List<AddressStorage> WorkLightAddressList)
        {
            // Calls the same driver method as LightWork, so the two differ only in the lists the
            // caller builds.
            return lightPtl.LightWorkLigt(WorkLightInfoList, WorkLightAddressList);
        }

        /// <summary>
        /// LCD显示
        /// </summary>
        public bool LightChineseInfo(List<ChineseInfo> WorkLightInfoList, List<AddressStorage> WorkLightAddressList)
        {
            // The result is the driver's own bool, passed on without any check here.
            return lightPtl.LightChineseInfo(WorkLightInfoList, WorkLightAddressList);
        }

        /// <summary>
        /// 信号灯
        /// </summary>
        public bool LightWorkSignal(List<ChineseInfo> WorkLightInfoList, List<AddressStorage> WorkLightAddressList)
        {
            return lightPtl.LightWorkSignal(WorkLightInfoList, WorkLightAddressList);
        }
    }
}
