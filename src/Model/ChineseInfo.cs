/*
 * Holds the content for one device display: parallel lists of names, descriptions, units,
 * directions, SKUs and quantities, byte flags for light, sound and background, and an F1
 * permission. LightLKVRPTL copies each property into its own fields before calling the gate
 * display methods. Those copies share the same list objects rather than duplicating them.
 */
using System.Collections.Generic;

namespace PTLSystems.Model
{
    public class ChineseInfo
    {
        /// <summary>
        /// LightChineseInfo locks the device when this is 0 and unlocks it otherwise;
        /// LightWorkSignal passes it to Display700U as the only content.
        /// </summary>
        private byte lightFlag = 0;
        private byte soundFlag = 0;
        private bool allowF1 = false;
        private byte background = 0;
        /// <summary>
        /// Only LightChineseInfo passes this to Display900U; the other lighting methods read it but
        /// do not send it.
        /// </summary>
        private List<string> longSkuInfo = null;

        /// <summary>
        /// All lists start null. The lighting methods log element 0 of NameInfo, SkuInfo and
        /// Quantities, so those three must be non-null and non-empty or the calling method returns
        /// false.
        /// </summary>
        private List<string> nameInfo;

        public List<string> NameInfo
        {
            get { return nameInfo; }
            set { nameInfo = value; }
        }
        private List<string> descriptionInfo;
        public List<string> DescriptionInfo
        {
            get { return descriptionInfo; }
            set { descriptionInfo = value; }
        }
        private List<string> unitInfo;
        public List<string> UnitInfo
        {
            get { return unitInfo; }
            set { unitInfo = value; }
        }
        private List<int> directionInfo;
        public List<int> DirectionInfo
        {
            get { return directionInfo; }
            set { directionInfo = value; }
        }
        private List<string> skuInfo;
        public List<string> SkuInfo
        {
            get { return skuInfo; }
            set { skuInfo = value; }
        }
        private List<int> quantities;
        public List<int> Quantities
        {
            get { return quantities; }
            set { quantities = value; }
        }
        public byte LightFlag
        {
            get { return lightFlag; }
            set { lightFlag = value; }
        }
        public byte SoundFlag
        {
            get { return soundFlag; }
            set { soundFlag = value; }
        }
        public bool AllowF1
        {
            get { return allowF1; }
            set { allowF1 = value; }
        }
        public byte Background
        {
            get { return background; }
            set { background = value; }
        }
        public List<string> LongSkuInfo
        {
            get { return longSkuInfo; }
            set { longSkuInfo = value; }
        }     
    }
}
