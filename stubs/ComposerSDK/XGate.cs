// Stand-in for ComposerSDK, the SDK of the pick-to-light gateway hardware, written only from the
// calls that PTLSystems makes. No gateway is contacted: each XGate keeps what its added modules
// show and prints one line per call. Operator events are raised through Pick, Press, Scan and
// Error, or by lines on standard input: "<ip> pick <address> [quantity] [content]",
// "<ip> press <address>", "<ip> scan <address> <code>", "<ip> error <address>". A line goes to the
// gateway started last for its IP, the one the program uses after another 启动.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ComposerSDK
{
    public enum DeviceType { PTL600U, PTL900U, PTLXMatrixPort, PTLXMXP1O5 }

    public enum PTL600UType { P1102 }

    public enum PTL900UType { P21, P04, P05 }

    /// <summary>
    /// One module on a gateway and what it shows.
    /// </summary>
    public class Device
    {
        public byte Address { get; set; }
        public byte BusIndex { get; set; }
        public DeviceType DevMajorType { get; set; }
        public List<string> Lines { get; set; } = new List<string>();
        public int Quantity { get; set; }
        public byte LightFlag { get; set; }
        public bool Lit { get; set; }
        public bool Locked { get; set; }
        public bool ScannerOn { get; set; }
    }

    public class XGate
    {
        public delegate void PickedInforCallbackHandler(XGate xgate, Device PTLDevice, string[] contents, int[] pickedQuantities, bool FnPressed);
        public delegate void PTL600UPressedCallbackHandler(XGate xgate, Device PTLDevice);
        public delegate void ScannedCodeCallbackHandler(XGate xgate, Device PTLDevice, string barcode);
        public delegate void DeviceErrorCallbackHandler(XGate xgate, Device PTLDevice, Exception error);

        public event PickedInforCallbackHandler PickedInforCallback;
        public event PTL600UPressedCallbackHandler PTL600UPressedCallback;
        public event ScannedCodeCallbackHandler ScannedCodeCallback;
        public event DeviceErrorCallbackHandler DeviceErrorCallback;

        private static readonly List<XGate> gates = new List<XGate>();
        private static Thread reader;

        public string IPAddress { get; private set; }
        public bool Started { get; private set; }
        public Dictionary<byte, Device> Devices { get; } = new Dictionary<byte, Device>();

        public XGate(string ip, int retries, int timeout)
        {
            IPAddress = ip;
            Log("open");
        }

        public void Add600U(byte address, byte busIndex, PTL600UType type) { AddDevice(address, busIndex, DeviceType.PTL600U); }
        public void Add900U(byte address, byte busIndex, PTL900UType type) { AddDevice(address, busIndex, DeviceType.PTL900U); }
        public void AddXMatrixPort(byte address, byte busIndex) { AddDevice(address, busIndex, DeviceType.PTLXMatrixPort); }
        public void AddXMXP1O5(byte address, byte busIndex) { AddDevice(address, busIndex, DeviceType.PTLXMXP1O5); }

        public void Start()
        {
            Started = true;
            lock (gates)
            {
                gates.Add(this);
                if (reader == null)
                {
                    reader = new Thread(ReadInput) { IsBackground = true };
                    reader.Start();
                }
            }
            Log("Start");
        }

        public void Close()
        {
            Started = false;
            lock (gates) gates.Remove(this);
            Log("Close");
        }

        public void ClearAll()
        {
            foreach (Device d in Devices.Values) Show(d, false, new List<string>(), 0, 0);
            Log("ClearAll");
        }

        public void DisplayAll()
        {
            foreach (Device d in Devices.Values) Show(d, true, new List<string> { "8888" }, 0, 0);
            Log("DisplayAll");
        }

        public void Clear600U(byte address, byte busIndex) { Set(address, "Clear600U", false, null, 0, 0); }
        public void Display600U(byte address, byte busIndex, string text, byte lightFlag, byte soundFlag) { Set(address, "Display600U", true, new List<string> { text }, 0, lightFlag); }
        public void Clear700U(byte address, byte busIndex) { Set(address, "Clear700U", false, null, 0, 0); }
        public void Display700U(byte address, byte busIndex, byte lightFlag) { Set(address, "Display700U", true, null, 0, lightFlag); }
        public void Clear900U(byte address) { Set(address, "Clear900U", false, null, 0, 0); }

        public void Display900U(byte address, List<string> nameInfo, List<string> skuInfo, List<int> quantities, byte lightFlag, byte soundFlag, bool allowF1)
        {
            Set(address, "Display900U", true, nameInfo, First(quantities), lightFlag);
        }

        public void Display900U(byte address, List<string> nameInfo, List<string> descriptionInfo, List<string> unitInfo, List<int> directionInfo, List<string> skuInfo, List<int> quantities, byte lightFlag, byte soundFlag, bool allowF1, byte background, List<string> longSkuInfo)
        {
            Set(address, "Display900U", true, nameInfo, First(quantities), lightFlag);
        }

        public void LockDevice(byte address) { Find(address, "LockDevice", d => d.Locked = true); }
        public void UnLockDevice(byte address) { Find(address, "UnLockDevice", d => d.Locked = false); }
        public void EnableScanner(byte address) { Find(address, "EnableScanner", d => d.ScannerOn = true); }
        public void DesableScanner(byte address) { Find(address, "DesableScanner", d => d.ScannerOn = false); }
        public void EnableOKColector(byte address) { Find(address, "EnableOKColector", d => d.ScannerOn = true); }
        public void DesableOKColector(byte address) { Find(address, "DesableOKColector", d => d.ScannerOn = false); }

        /// <summary>
        /// A confirm at a 900U module: raises PickedInforCallback, then the module goes dark.
        /// </summary>
        public bool Pick(byte address, int? quantity = null, string content = null, bool fnPressed = false)
        {
            Device d = Added(address);
            if (d == null) return false;
            string text = content ?? d.Lines.FirstOrDefault() ?? string.Empty;
            int picked = quantity ?? d.Quantity;
            Show(d, false, new List<string>(), 0, 0);
            PickedInforCallback?.Invoke(this, d, new[] { text }, new[] { picked }, fnPressed);
            return true;
        }

        public bool Press(byte address)
        {
            Device d = Added(address);
            if (d == null) return false;
            PTL600UPressedCallback?.Invoke(this, d);
            return true;
        }

        public bool Scan(byte address, string code)
        {
            Device d = Added(address);
            if (d == null) return false;
            ScannedCodeCallback?.Invoke(this, d, code);
            return true;
        }

        public bool Error(byte address)
        {
            Device d = Added(address);
            if (d == null) return false;
            DeviceErrorCallback?.Invoke(this, d, new Exception("device " + address + " does not answer"));
            return true;
        }

        private void AddDevice(byte address, byte busIndex, DeviceType type)
        {
            Devices[address] = new Device { Address = address, BusIndex = busIndex, DevMajorType = type };
            Log(address + " Add " + type);
        }

        private Device Added(byte address)
        {
            Device d;
            if (Devices.TryGetValue(address, out d)) return d;
            Log(address + " is not added: no event");
            return null;
        }

        private void Find(byte address, string call, Action<Device> change)
        {
            Device d;
            if (Devices.TryGetValue(address, out d)) change(d);
            Log(address + " " + call);
        }

        private void Set(byte address, string call, bool lit, List<string> lines, int quantity, byte lightFlag)
        {
            Device d;
            if (Devices.TryGetValue(address, out d)) Show(d, lit, lines ?? new List<string>(), quantity, lightFlag);
            Log(address + " " + call + (lit ? " [" + string.Join("|", lines ?? new List<string>()) + "] qty=" + quantity + " flag=" + lightFlag : ""));
        }

        private static void Show(Device d, bool lit, List<string> lines, int quantity, byte lightFlag)
        {
            d.Lit = lit;
            d.Lines = new List<string>(lines);
            d.Quantity = quantity;
            d.LightFlag = lightFlag;
        }

        private static int First(List<int> values)
        {
            return values != null && values.Count > 0 ? values[0] : 0;
        }

        private void Log(string text)
        {
            Console.WriteLine("XGate " + IPAddress + " " + text);
        }

        private static void ReadInput()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                byte address;
                if (parts.Length < 3 || !byte.TryParse(parts[2], out address)) continue;
                XGate gate;
                lock (gates) gate = gates.LastOrDefault(g => g.IPAddress == parts[0]);
                if (gate == null)
                {
                    Console.WriteLine("XGate " + parts[0] + " is not open");
                    continue;
                }
                int quantity;
                switch (parts[1])
                {
                    case "pick":
                        gate.Pick(address, parts.Length > 3 && int.TryParse(parts[3], out quantity) ? quantity : (int?)null, parts.Length > 4 ? parts[4] : null);
                        break;
                    case "press":
                        gate.Press(address);
                        break;
                    case "scan":
                        if (parts.Length > 3) gate.Scan(address, parts[3]);
                        break;
                    case "error":
                        gate.Error(address);
                        break;
                }
            }
        }
    }
}
