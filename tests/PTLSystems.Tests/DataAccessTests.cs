/*
 * Runs the program's data access classes against live databases and its label printer against a
 * temporary folder, checking return values and what ends up stored. The SQL Server tests go
 * through OprationSqlDAL with the "LocalSql" connection and the MySQL tests through
 * OprationMySqlDAL with "LocalMysql", both behind IOprationDAL, so the same calls are checked on
 * both servers. The tests share those databases, so each one first deletes or drops what it uses.
 * Tables and procedures are created and dropped through the DAL's own UpdateSql.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using MySql.Data.MySqlClient;
using PTLSystems.DAL;
using PTLSystems.Service.PublicF;
using Xunit;

namespace PTLSystems.Tests
{
    /// <summary>
    /// Jobs 14 to 16: the box label PDF, SQL Server data access on the stand-in, MySQL data
    /// access on MariaDB.
    /// </summary>
    public class DataAccessTests
    {
        [Fact]
        public void Job15_SqlServer_TransactionsAreAllOrNothing()
        {
            IOprationDAL db = new OprationSqlDAL("LocalSql");
            // T-SQL form without FROM; this clears the table so the row counts below start from
            // zero.
            db.DeleteSql("delete workinginfo");

            // The second statement fails on a missing table, so UpdateAllSql returns false. The
            // count of "0" that follows shows the first insert was not kept either, meaning the
            // array runs as one transaction.
            Assert.False(db.UpdateAllSql(new[] { "insert into workinginfo(orderid) values('T1')", "insert into nosuch values('T2')" }));
            Assert.Equal("0", db.GetFirstData("select count(*) from workinginfo"));

            Assert.True(db.InsertAllSql(new[] { "insert into workinginfo(orderid) values('T1')", "insert into workinginfo(orderid) values('T2')" }));
            Assert.Equal(2, db.Getsql("select orderid from workinginfo order by orderid").Rows.Count);
            // DeleteSql returns the number of rows it removed: both T1 and T2 match 'T%', giving
            // 2.
            Assert.Equal(2, db.DeleteSql("delete workinginfo where orderid like 'T%'"));

            // DDL reports no row count (-1), which is no failure.
            Assert.True(db.UpdateAllSql(new[] { "create table dal_ddl (id varchar(10))", "insert into dal_ddl values('a')" }));
            // Dropping the table in the last batch lets the next run create it again.
            Assert.True(db.InsertAllSql(new[] { "insert into dal_ddl values('b')", "drop table dal_ddl" }));
        }

        [Fact]
        public void Job15_SqlServer_BadStatementLogsAndReturnsMinusOne()
        {
            IOprationDAL db = new OprationSqlDAL("LocalSql");
            // The DAL writes its log to a file named after today's date, such as 20240131.log, in
            // the working folder. Deleting it first means the check at the end sees only this
            // test's output.
            string log = DateTime.Today.ToString("yyyyMMdd") + ".log";
            File.Delete(log);

            // A failing statement does not throw: UpdateSql returns -1, Getsql returns an empty
            // table, and the error text, which names the table, is written to the log.
            Assert.Equal(-1, db.UpdateSql("update nosuch set a = 1"));
            Assert.Equal(0, db.Getsql("select * from nosuch").Rows.Count);
            Assert.Contains("nosuch", File.ReadAllText(log));
        }

        [Fact]
        public void Job16_MySql_StatementsAndAllOrNothing()
        {
            IOprationDAL db = new OprationMySqlDAL("LocalMysql");
            // Dropping and recreating the table gives every run an empty table with the same
            // columns.
            db.UpdateSql("drop table if exists dal_test");
            db.UpdateSql("create table dal_test (id varchar(10) primary key, qty int)");

            // One insert with two value lists reports 2 affected rows.
            Assert.Equal(2, db.InsertSql("insert into dal_test values('a', 1), ('b', 2)"));
            Assert.Equal(2, db.Getsql("select * from dal_test").Rows.Count);
            Assert.Equal("2", db.GetFirstData("select qty from dal_test where id = 'b'"));
            Assert.Equal(1, db.UpdateSql("update dal_test set qty = 5 where id = 'a'"));
            Assert.Equal(1, db.DeleteSql("delete from dal_test where id = 'b'"));

            // The first update would set qty to 9, but the second fails. The whole array is rolled
            // back, so qty stays at the 5 set above.
            Assert.False(db.UpdateAllSql(new[] { "update dal_test set qty = 9 where id = 'a'", "update nosuch set qty = 1" }));
            Assert.Equal("5", db.GetFirstData("select qty from dal_test where id = 'a'"));
            Assert.True(db.InsertAllSql(new[] { "insert into dal_test values('c', 3)", "insert into dal_test values('d', 4)" }));
            Assert.Equal("3", db.GetFirstData("select count(*) from dal_test"));

            // Each server type connects to its own database.
            Assert.Equal("ptlmid", new OprationMySqlDAL("MidMysql").GetFirstData("select database()"));
        }

        [Fact]
        public void Job16_MySql_ProcessSearchAndUpdateData()
        {
            IOprationDAL db = new OprationMySqlDAL("LocalMysql");
            db.UpdateSql("drop procedure if exists dal_double");
            // The procedure doubles its input and puts an 'x' in front: 21 becomes 42 and then
            // "x42", which comes back in the VarChar out parameter.
            db.UpdateSql("create procedure dal_double(in val int, out result varchar(20)) begin set result = concat('x', val * 2); end");
            string[] output = new string[1];
            string[] info;
            // Arguments are given in this order: input names, input values, input types, output
            // names, the output array that Process fills by ref, output types, and an info array
            // passed out.
            Assert.True(db.Process("dal_double", new[] { "val" }, new[] { "21" }, new object[] { MySqlDbType.Int32 },
                new[] { "result" }, ref output, new object[] { MySqlDbType.VarChar }, out info));
            Assert.Equal("x42", output[0]);

            db.UpdateSql("drop table if exists dal_keyed");
            // The table has a primary key. UpdateData is expected below to both change row 1 and
            // insert row 2.
            db.UpdateSql("create table dal_keyed (id int primary key, name varchar(20))");
            db.InsertSql("insert into dal_keyed values(1, 'one')");
            DataSet set = new DataSet();
            Assert.True(db.SearchData("select id, name from dal_keyed", set, "keyed"));
            Assert.Equal("one", set.Tables["keyed"].Rows[0]["name"]);
            // Edits made only in the DataSet, one changed row and one added row, are written back
            // by UpdateData using the same select.
            set.Tables["keyed"].Rows[0]["name"] = "uno";
            set.Tables["keyed"].Rows.Add(2, "two");
            Assert.True(db.UpdateData("select id, name from dal_keyed", set, "keyed"));
            Assert.Equal("uno", db.GetFirstData("select name from dal_keyed where id = 1"));
            Assert.Equal("two", db.GetFirstData("select name from dal_keyed where id = 2"));
        }

        [Fact]
        public void Job14_CreatPDFFile_OnePagePerOrder()
        {
            // Without MONO_IOMAP the Windows paths are plain file names in the working folder, so
            // the fonts the host would have are put there under those names.
            string dir = Path.Combine(Path.GetTempPath(), "ptlpdf" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The test needs this font file on the machine. It is copied under both of the
            // program's font names.
            string font = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
            File.Copy(font, Path.Combine(dir, "C:\\Windows\\Fonts\\SIMKAI.TTF"));
            File.Copy(font, Path.Combine(dir, "C:\\Windows\\Fonts\\C39QRTR.TTF"));
            string cwd = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(dir);
            try
            {
                try
                {
                    new CreatPDF().CreatPDFFile("BATCH1", new List<string> { "O1", "O2" });
                }
                catch (Win32Exception)
                {
                    // No default viewer for .pdf on this machine: the file is already closed.
                }
                // The program's Windows output path also ends up as a single file name inside dir.
                // With two orders the PDF has two pages.
                var reader = new iTextSharp.text.pdf.PdfReader(Path.Combine(dir, "D:\\DAS\\BATCH1.pdf"));
                Assert.Equal(2, reader.NumberOfPages);
                // Each page is 170 points wide and high.
                Assert.Equal(170, reader.GetPageSize(1).Width);
                Assert.Equal(170, reader.GetPageSize(2).Height);
                reader.Close();
            }
            finally
            {
                // The old working folder is restored first, so later tests resolve relative paths
                // as before. The temporary folder is then removed with its fonts and PDF.
                Directory.SetCurrentDirectory(cwd);
                Directory.Delete(dir, true);
            }
        }
    }
}
