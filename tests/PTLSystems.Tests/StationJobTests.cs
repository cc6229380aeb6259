/*
 * Drives the main window's Control through whole station workflows and checks the results in three
 * places: the database, the modules of the simulated gateways, and the check-result file. Each
 * test starts by calling Load, which resets the tables. It then calls StartWork, or clicks Start
 * on the form, before simulating badge and box scans, picks and errors through Gate(...). A worker
 * thread handles those gateway events, so tests poll with WaitFor when they expect a change and
 * use Settle before checking that nothing happened. Dispose stops the work and closes the gateways
 * after every test.
 */
using System;
using System.Linq;
using PTLSystems.Service.Main;
using Xunit;
using static PTLSystems.Tests.Station;

namespace PTLSystems.Tests
{
    /// <summary>
    /// Jobs 1 to 13 through Control as the main window holds it, on the SQL Server stand-in, the
    /// gateway stand-in and the check-result receiver.
    /// </summary>
    public class StationJobTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the test class for every test, so each test gets its own
        /// form and Control.
        /// </summary>
        private readonly MainFrom form = new MainFrom();
        private Service.Main.Control control { get { return form.control; } }

        public void Dispose()
        {
            // CloseWork stops the worker, as Job13 shows, and EndWork then closes the gateways.
            // Both run even when a test never started work.
            control.CloseWork();
            control.EndWork();
            form.Dispose();
        }

        private void Start()
        {
            Load();
            // StartWork fails when Load inserts no addresses; see Job1_StartWithoutAddresses.
            Assert.True(control.StartWork());
        }

        private void Badge(string code)
        {
            // Module 30 on gateway 1 is the scanner (location C1 in Load). Badges and box codes
            // arrive through the same scanner.
            Gate("1").Scan(30, code);
        }

        /// <summary>
        /// Badge Y001, then box B0001: L1 shows A1 with 3, L2 shows A2 with 2.
        /// </summary>
        private void OperatorWithBox()
        {
            Badge("Y001");
            // A user counts as assigned once users.block is filled in.
            WaitFor(() => Value("select block from users where id = 'Y001'") == "1", "operator assigned");
            Gate("1").Scan(30, "B0001");
            // The block display at address 10 pads codes to six characters with leading zeros:
            // "B0001" shows as "0B0001", and "Y001" as "00Y001".
            WaitFor(() => Shown("1", 10) == "0B0001", "box code on the block display");
        }

        [Fact]
        public void Job1_StartFromMainWindow_OpensGatewaysWithModules()
        {
            Load();
            form.Show();
            form.btnstart.PerformClick();

            Assert.Equal("启动：True", form.lblstate.Text);
            // Load leaves address 1 in state '3', so this shows that starting resets every address
            // to '1'.
            Assert.Equal("0", Value("select count(*) from Addressstorage where state <> '1'"));
            Assert.Equal("127.0.0.11", Gate("1").IPAddress);
            // Load has two rows at address 30 (C1 and C2), but they give a single module, so
            // gateway 1 holds four modules.
            Assert.Equal(new byte[] { 1, 2, 10, 30 }, Gate("1").Devices.Keys.OrderBy(k => k));
            Assert.Equal(ComposerSDK.DeviceType.PTLXMXP1O5, Module("1", 30).DevMajorType);
            Assert.Equal(new byte[] { 20 }, Gate("2").Devices.Keys);
            Assert.True(Gate("1").Started && Gate("2").Started);
            Assert.DoesNotContain(Gate("1").Devices.Values, d => d.Lit);
            // blrec is true only after a successful start; the next test shows it stays false when
            // starting fails.
            Assert.True(control.blrec);
        }

        [Fact]
        public void Job1_StartWithoutAddresses_ReturnsFalse()
        {
            Load(addresses: false);
            Assert.False(control.StartWork());
            Assert.False(control.blrec);
        }

        [Fact]
        public void Job2_BeganWorkOnEmptyQueue_FreesUsersAndOpensScanners()
        {
            Start();
            // Leaves the operator assigned to a block, as if from an earlier session, so BeganWork
            // has something to free.
            Db.UpdateSql("update users set area = 'A', block = '1'");

            Assert.True(control.BeganWork("M1"));

            // With OrdersQueue empty, BeganWork clears the user's block, shows "000000" and turns
            // the scanner on for a new box.
            Assert.Equal("", Value("select block from users where id = 'Y001'"));
            Assert.Equal("000000", Shown("1", 10));
            Assert.True(Module("1", 30).ScannerOn);
        }

        [Fact]
        public void Job2_BeganWorkWithQueue_RestoresAndRelights()
        {
            Start();
            // A queued box in state '1' counts as work in progress. BeganWork lights its lines
            // again, marks O1 with oprationstate '2' and leaves the scanner off.
            Db.InsertSql("insert into OrdersQueue(boxcode, TaskArea, TaskBlock, state, Sort) values('B0001', 'A', '1', '1', '0000')");
            Db.UpdateSql("update users set area = 'A', block = '1'");

            Assert.True(control.BeganWork("M1"));

            Assert.Equal("A1", Shown("1", 1));
            Assert.Equal(3, Module("1", 1).Quantity);
            Assert.Equal("A2", Shown("1", 2));
            Assert.Equal("0B0001", Shown("1", 10));
            Assert.Equal("2", Value("select oprationstate from orders where orderid = 'O1'"));
            Assert.False(Module("1", 30).ScannerOn);
        }

        [Fact]
        public void Jobs3To5_BadgeBoxPicksAndClosingConfirm()
        {
            Start();
            control.BeganWork("M1");

            // Job 3: the badge assigns the operator, with the area BeganWork restores, and is
            // echoed.
            Badge("Y001");
            WaitFor(() => Value("select block from users where id = 'Y001'") == "1", "operator assigned");
            Assert.Equal("A", Value("select area from users where id = 'Y001'"));
            WaitFor(() => Shown("1", 10) == "00Y001", "badge echoed");

            // Job 4: the box lights its lines, the way light, and closes the scanner.
            Gate("1").Scan(30, "B0001");
            WaitFor(() => Shown("1", 10) == "0B0001", "box code on the block display");
            Assert.Equal("B0001", Value("select boxcode from OrdersQueue where TaskBlock = '1'"));
            Assert.False(Module("1", 30).ScannerOn);
            Assert.Equal("A1", Shown("1", 1));
            Assert.Equal(3, Module("1", 1).Quantity);
            Assert.Equal("A2", Shown("1", 2));
            Assert.Equal(2, Module("1", 2).Quantity);
            Assert.True(Module("2", 20).Lit);

            // Job 5: each pick confirms its line; the last one finishes the box.
            Gate("1").Pick(1);
            // Pick(1) confirms L1 with the quantity shown, 3. The line gets state and
            // oprationstate '3' and records the operator's id.
            WaitFor(() => Value("select oprationstate from orders where orderid = 'O1'") == "3", "first line confirmed");
            Assert.Equal("3", Value("select state from orders where orderid = 'O1'"));
            Assert.Equal("3", Value("select truequantity from orders where orderid = 'O1'"));
            Assert.Equal("Y001", Value("select oprationcode from orders where orderid = 'O1'"));
            // The way light stays on while L2 is still open.
            Assert.True(Module("2", 20).Lit);

            // Confirms L2 with 1 instead of the 2 shown, so truequantity is 1. This was the last
            // open line, so the queue row is deleted and the way light goes out.
            Gate("1").Pick(2, 1);
            WaitFor(() => Value("select count(*) from OrdersQueue") == "0", "queue row deleted");
            Assert.Equal("1", Value("select truequantity from orders where orderid = 'O2'"));
            Assert.False(Module("2", 20).Lit);
            // Both pick displays then show "0" until the finish is acknowledged.
            WaitFor(() => Shown("1", 1) == "0" && Shown("1", 2) == "0", "finish shown");

            // Pressing address 1 with "A1" acknowledges the finish: the displays go dark and the
            // scanner opens for the next box.
            Gate("1").Pick(1, 0, "A1");
            WaitFor(() => Module("1", 30).ScannerOn, "scanner enabled again");
            Assert.Null(Shown("1", 1));
            Assert.Null(Shown("1", 10));
        }

        [Fact]
        public void Job3_UnknownBadge_AssignsNobody()
        {
            Start();
            // Y999 matches no user, so nobody is assigned. The box scan that follows is ignored
            // because the block has no operator, and nothing is queued.
            Badge("Y999");
            Badge("B0001");
            Settle();
            Assert.Equal("0", Value("select count(*) from users where block is not null"));
            Assert.Null(Shown("1", 10));
            Assert.Equal("0", Value("select count(*) from OrdersQueue"));
        }

        [Fact]
        public void Job4_UnknownBox_ShowsEEEEEE()
        {
            Start();
            Badge("Y001");
            Gate("1").Scan(30, "B9999");
            // An unknown box shows "EEEEEE" on the block display, and nothing is queued or lit.
            WaitFor(() => Shown("1", 10) == "EEEEEE", "error pattern on the block display");
            Assert.Equal("0", Value("select count(*) from OrdersQueue"));
            Assert.Null(Shown("1", 1));
        }

        [Fact]
        public void Job4_BoxAlreadyQueued_LightsNothingAndLeavesBlockFree()
        {
            Start();
            // B0001 is already in the queue, so scanning it again lights nothing. Once the queue
            // row is gone, the same scan lights A1.
            Db.InsertSql("insert into OrdersQueue(orderid, boxcode, TaskArea, TaskBlock, state, Sort) values('O1', 'B0001', 'A', '1', '1', '0000')");
            Badge("Y001");
            Gate("1").Scan(30, "B0001");
            Settle();
            Assert.Null(Shown("1", 1));

            Db.DeleteSql("delete from OrdersQueue");
            Gate("1").Scan(30, "B0001");
            WaitFor(() => Shown("1", 1) == "A1", "box lit once the queue is free");
        }

        [Fact]
        public void Job6_DeviceError_MarksAddressAndStopsLightingIt()
        {
            Start();
            // A module error puts its address in state '3', and that address is skipped when the
            // box is later lit: L2 lights and L1 stays dark.
            Gate("1").Error(1);
            WaitFor(() => Value("select state from Addressstorage where address = '1'") == "3", "address in state 3");

            OperatorWithBox();
            Assert.Equal("A2", Shown("1", 2));
            Assert.Null(Shown("1", 1));
        }

        [Fact]
        public void Job7_CheckLigth_LightsEveryGateway()
        {
            Start();
            Assert.True(control.CheckLigth());
            // CheckLigth lights every module on both gateways, the way light included.
            Assert.All(Gate("1").Devices.Values.Concat(Gate("2").Devices.Values), d => Assert.True(d.Lit));
        }

        [Fact]
        public void Job8_OneByOneCheck_PostsTrueWhenEveryDisplayIsPressed()
        {
            Start();
            int before = Posted().Length;
            Assert.True(control.CheckLightOneByOne());
            // In the one-by-one check each display shows "8888". Posted() counts the lines the
            // receiver has recorded.
            Assert.Equal("8888", Shown("1", 1));
            Assert.Equal("8888", Shown("1", 10));

            Gate("1").Pick(1, 0, "88");
            Gate("1").Pick(2, 0, "88");
            // Pressing 1 and 2 is not enough: nothing is posted until display 10 is pressed as
            // well.
            Settle();
            Assert.Equal(before, Posted().Length);
            Gate("1").Pick(10, 0, "88");
            WaitFor(() => Posted().Length == before + 1, "result posted");
            Assert.Contains("\"Result\":\"true\"", Posted().Last());
        }

        [Fact]
        public void Job8_OneByOneCheck_ReportsFailedAddressWithControllerIP()
        {
            Start();
            int before = Posted().Length;
            control.CheckLightOneByOne();

            Gate("1").Pick(1, 0, "88");
            Gate("1").Error(2);
            Gate("1").Pick(10, 0, "88");
            WaitFor(() => Posted().Length == before + 1, "result posted");
            Assert.Contains("\"Result\":\"false\",\"Detail\":[{\"Address\":\"2\",\"ControlIP\":\"127.0.0.11\"}]", Posted().Last());
            Assert.Equal("3", Value("select state from Addressstorage where address = '2'"));
        }

        [Fact]
        public void Job9_ClearLight_DarkensAndEndsCheck()
        {
            Start();
            int before = Posted().Length;
            control.CheckLightOneByOne();

            // ClearLight darkens everything and ends the check, so the presses that follow post
            // nothing.
            Assert.True(control.ClearLight());
            Assert.DoesNotContain(Gate("1").Devices.Values, d => d.Lit);
            Gate("1").Pick(1, 0, "88");
            Gate("1").Pick(2, 0, "88");
            Gate("1").Pick(10, 0, "88");
            Settle();
            Assert.Equal(before, Posted().Length);
        }

        [Fact]
        public void Job10_ShowAgainLight_RelightsOpenLines()
        {
            Start();
            OperatorWithBox();
            // Darkens the modules first, so the displays read below can only come from
            // ShowAgainLight.
            Gate("1").ClearAll();

            control.ShowAgainLight("A", "1");

            // Open lines are lit again showing "FF" together with their original quantity, 3 for
            // L1.
            Assert.Equal("FF", Shown("1", 1));
            Assert.Equal(3, Module("1", 1).Quantity);
            Assert.Equal("FF", Shown("1", 2));
        }

        [Fact]
        public void Job10_ShowAgainLightWithNothingOpen_ShowsGo()
        {
            Start();
            control.ShowAgainLight("A", "1");
            // When nothing is open, every pick display shows "Go" right-aligned in six characters.
            Assert.Equal("    Go", Shown("1", 1));
            Assert.Equal("    Go", Shown("1", 2));
        }

        [Fact]
        public void Job11_MatchidFinish_MovesOrdersToHistory()
        {
            Start();
            // The two M1 orders move to ordershis, and orders and workinginfo are emptied.
            control.MatchidFinish("M1");
            Assert.Equal("0", Value("select count(*) from workinginfo"));
            Assert.Equal("0", Value("select count(*) from orders"));
            Assert.Equal("2", Value("select count(*) from ordershis where matchid = 'M1'"));
        }

        [Fact]
        public void Job12_ChangBlock_SetsBlockMode()
        {
            Start();
            // ChangBlock("2") sets block '2' on L2 and block '6' on the way light W1.
            // ChangBlock("1") puts every address back to block '1'.
            Assert.True(control.ChangBlock("2"));
            Assert.Equal("2", Value("select block from Addressstorage where location = 'L2'"));
            Assert.Equal("6", Value("select block from Addressstorage where location = 'W1'"));
            Assert.True(control.ChangBlock("1"));
            Assert.Equal("0", Value("select count(*) from Addressstorage where block <> '1'"));
        }

        [Fact]
        public void Job13_CloseAndEndWork_StopWorkerAndCloseGateways()
        {
            Start();
            // The gateway is kept in a local variable so its state can be checked after EndWork.
            ComposerSDK.XGate gate = Gate("1");
            Assert.True(control.CloseWork());
            Settle();
            // After CloseWork the worker no longer handles scans, so the badge assigns nobody.
            Badge("Y001");
            Settle();
            Assert.Equal("0", Value("select count(*) from users where block is not null"));

            // Lights every module first, so the dark check after EndWork shows that EndWork
            // darkens them.
            control.CheckLigth();
            Assert.True(control.EndWork());
            Assert.False(gate.Started);
            Assert.DoesNotContain(gate.Devices.Values, d => d.Lit);
        }
    }
}
