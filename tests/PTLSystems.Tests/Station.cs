using System;
using System.Data;
using System.IO;
using System.Threading;
using ComposerSDK;
using PTLSystems.DAL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PTLSystems.Tests
{
    /// <summary>
    /// A small station loaded through the program's own DAL: block 1 of area A on gateway 1
    /// (127.0.0.11) with pick locations L1 and L2 on way W1, a block display and a scanner; the
    /// way light on gateway 2 (127.0.0.12). One operator, and box B0001 of match M1 with three
    /// pieces for L1 and two for L2.
    /// </summary>
    public static class Station
    {
        public static readonly IOprationDAL Db = new OprationSqlDAL("LocalSql");

        public static void Load(bool addresses = true)
        {
            Model.RecData stale;
            while (Service.Main.Control.recLCQ.TryDequeue(out stale)) { }
            foreach (string table in new[] { "Addressstorage", "Controller", "users", "orders", "ordershis", "OrdersQueue", "workinginfo" })
            {
                Assert.True(Db.DeleteSql("delete from " + table) >= 0);
            }
            Assert.True(Db.InsertAllSql(new[]
            {
                "insert into Controller(id, ControlIP) values('1', '127.0.0.11'), ('2', '127.0.0.12')",
                "insert into users(id, username, loginname, PassWord) values('Y001', '张三', 'zhangsan', '123')",
                "insert into orders(orderid, matchid, shopid, boxcode, tolocation, state, oprationstate, quantity, prino) values"
                    + "('O1', 'M1', 'S1', 'B0001', 'L1', '0', '0', 3, 1), ('O2', 'M1', 'S1', 'B0001', 'L2', '0', '0', 2, 1)",
                "insert into workinginfo(orderid) values('O1')",
            }));
            if (!addresses) return;
            Assert.True(Db.InsertSql("insert into Addressstorage(address, bkaddress, ControlID, type, location, shelfid, area, block, way, layer, slist, addresstype, state) values"
                + "('1', '1', '1', '1', 'L1', 'S11', 'A', '1', 'W1', 'A', '1', '1', '3'),"
                + "('2', '1', '1', '1', 'L2', 'S12', 'A', '1', 'W1', 'A', '2', '1', '1'),"
                + "('10', '1', '1', '2', 'D1', 'S13', 'A', '1', '', '', '', '1', '1'),"
                + "('30', '1', '1', '6', 'C1', 'S14', 'A', '1', '', '', '', '4', '1'),"
                + "('30', '1', '1', '6', 'C2', 'S15', 'A', '1', '', '', '', '6', '1'),"
                + "('20', '1', '2', '4', 'W1', 'S16', 'A', '1', 'W1', '', '', '3', '1')") == 6);
        }

        public static XGate Gate(string id)
        {
            return (XGate)Service.Main.Control.Hashcontrol[id];
        }

        public static Device Module(string gate, byte address)
        {
            return Gate(gate).Devices[address];
        }

        public static string Shown(string gate, byte address)
        {
            Device d = Module(gate, address);
            return d.Lit ? string.Join("|", d.Lines) : null;
        }

        public static string Value(string sql)
        {
            return Db.GetFirstData(sql);
        }

        /// <summary>
        /// Waits a bounded time for the worker thread to bring the condition about.
        /// </summary>
        public static void WaitFor(Func<bool> condition, string what)
        {
            for (int i = 0; i < 200 && !condition(); i++) Thread.Sleep(50);
            Assert.True(condition(), what);
        }

        /// <summary>
        /// Lets the worker take what is queued, for checks that something did not happen.
        /// </summary>
        public static void Settle()
        {
            for (int i = 0; i < 100 && Service.Main.Control.recLCQ.Count > 0; i++) Thread.Sleep(20);
            Thread.Sleep(300);
        }

        /// <summary>
        /// The file in which the check-result receiver records what it was posted.
        /// </summary>
        public static string[] Posted()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "services.sh"))) dir = dir.Parent;
            string file = Path.Combine(dir.FullName, "data", "lightcheck.jsonl");
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }
    }
}
