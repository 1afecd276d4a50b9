/*
 * Drives each BLL class end to end over HTTP. The constructor starts a Stubs.Server on a free
 * loopback port and points Parameter.WEB_SITE at it, and Dispose stops it again. xUnit creates a
 * new instance for each test, so every test starts from data freshly read from seed.json.
 * ClientHttpRequest keeps one static cookie jar, so the session cookie from a login in one call
 * goes along with later calls such as editPassword.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using ZensaNo.ChildForm;

namespace ZensaNo.Tests
{
    /// <summary>
    /// Each job through its BLL class over HTTP to the server stand-in, started anew for each test
    /// from its seed data.
    /// </summary>
    public class ServerTests : IDisposable
    {
        private readonly Stubs.Server server;

        public ServerTests()
        {
            Parameter.WEB_SITE = ClientTests.FreeAddress();
            server = new Stubs.Server(Parameter.WEB_SITE);
            server.Start();
        }

        public void Dispose()
        {
            server.Stop();
        }

        [Fact]
        public void LoginChecksTheUserAndPassword()
        {
            LoginBLL bll = new LoginBLL();
            Assert.True(bll.login("alice", "alice123").result);
            Assert.False(bll.login("alice", "wrong").result);
            Assert.False(bll.login("", "").result);
        }

        [Fact]
        public void EditPasswordChangesTheSessionUsersPassword()
        {
            LoginBLL login = new LoginBLL();
            EditPasswordBLL bll = new EditPasswordBLL();
            // No login has happened yet in this test, and a session cookie left from an earlier
            // test is unknown to this new server, so the change is refused.
            Assert.False(bll.editPassword("bob123", "bob456").result);

            login.login("bob", "bob123");
            Assert.False(bll.editPassword("wrong", "bob456").result);
            Assert.True(bll.editPassword("bob123", "bob456").result);

            // After the change, login accepts only the new password.
            Assert.True(login.login("bob", "bob456").result);
            Assert.False(login.login("bob", "bob123").result);

            // A password containing &, + and = tests form encoding: login escapes it, so b&o+b=7
            // arrives whole.
            Assert.True(bll.editPassword("bob456", "b&o+b=7").result);
            Assert.True(login.login("bob", "b&o+b=7").result);
            // Unescaped, passWord=b&o+b=7 would be read as passWord=b plus a second field, so the
            // server would see b; here b must be refused.
            Assert.False(login.login("bob", "b").result);
        }

        [Fact]
        public void RiderDeliveryMakesALoadingSheet()
        {
            RiderDeliveryBLL bll = new RiderDeliveryBLL();
            string rider = bll.getRider().data[0].code;
            // The check passes only before the waybill is sent out. After getLoadingNo succeeds,
            // the same check fails.
            Assert.True(bll.deliveryCheck("W1005").result);

            ObjectResult<string> loading = bll.getLoadingNo("W1005,W1006", rider);
            Assert.True(loading.result);
            Assert.False(bll.deliveryCheck("W1005").result);
            // The sheet number that getLoadingNo returns goes straight to ArrivingBLL, which must
            // list the waybills in the order they were given.
            Assert.Equal(new[] { "W1005", "W1006" }, new ArrivingBLL().getWaybillsByloadingNo(loading.data).data);

            Assert.False(bll.deliveryCheck("W9999").result);
            // An unknown rider and an unknown waybill are each refused, and neither makes a sheet.
            Assert.False(bll.getLoadingNo("W1007", "R99").result);
            Assert.False(bll.getLoadingNo("W9999", rider).result);
        }

        [Fact]
        public void OutsourceRidersBelongToTheirChannel()
        {
            RiderDeliveryBLL bll = new RiderDeliveryBLL();
            Outsource[] outsources = bll.getOutsource().data;
            Assert.Equal(new[] { "O01", "O02" }, outsources.Select(o => o.code));
            // Riders are looked up under the channel code, and O99 is not in the seed data, so its
            // result is false.
            Assert.Equal(new[] { "OR02", "OR03" }, bll.getOutsourceRider("O02").data.Select(r => r.code));
            Assert.False(bll.getOutsourceRider("O99").result);
        }

        [Fact]
        public void PackagesBoundForAStationAreLoadedOnce()
        {
            PackageListBLL bll = new PackageListBLL();
            Assert.Equal("arrived", bll.packageScan("W1007").data);
            string station = bll.getNextStation().data[0].code;

            // The station code from the server is passed as an int, so the first seeded station
            // code must be numeric. addPackage answers the package number and sets each waybill's
            // status to the given one, which packageScan then reports.
            Assert.Equal("P01", bll.addPackage("W1007,W1008", "P01", 1.5, 30, 20, 10, int.Parse(station), "packed").data);
            Assert.Equal("packed", bll.packageScan("W1007").data);
            Assert.Equal(new[] { "D01", "D11" }, bll.getPackages(station).data.Select(d => d.code));

            ObjectResult<string> loading = bll.createPackages(station);
            Assert.Equal(new[] { "W1007", "W1008" }, new ArrivingBLL().getWaybillsByloadingNo(loading.data).data);
            // Once loaded, these waybills are not offered again, so a second createPackages for
            // the same station is refused.
            Assert.False(bll.createPackages(station).result);

            Assert.False(bll.addPackage("W1005", "P02", 1, 1, 1, 1, 999, "packed").result);
            Assert.False(bll.addPackage("W9999", "P02", 1, 1, 1, 1, int.Parse(station), "packed").result);
            Assert.False(bll.packageScan("W9999").result);
        }

        [Fact]
        public void OutsourcedLoadingTakesUnloadedSmallPacks()
        {
            PackageListBLL bll = new PackageListBLL();
            string express = bll.getExpress().data[0].code;
            // An empty code matches all three drivers, because every string contains the empty
            // string. D1 matches only the codes that contain it.
            Assert.Equal(3, bll.getDriver("").data.Length);
            Assert.Equal(new[] { "D11" }, bll.getDriver("D1").data.Select(d => d.code));

            Assert.True(bll.scanSmallPack("W1005").result);
            ObjectResult<string> loading = bll.addLoading("W1005", "D01", express);
            Assert.True(loading.result);
            Assert.False(bll.scanSmallPack("W1005").result);
            Assert.Equal(new[] { "W1005" }, new ArrivingBLL().getWaybillsByloadingNo(loading.data).data);

            // W1001 already stands on the seeded sheet L0001 (see the last test), so it counts as
            // loaded and the scan fails.
            Assert.False(bll.scanSmallPack("W1001").result);
            Assert.False(bll.addLoading("W1006", "D99", express).result);
            Assert.False(bll.addLoading("W1006", "D01", "E99").result);
        }

        [Fact]
        public void LoginOpensTheOutConfirmScreenThatListsALoadingSheet()
        {
            string folder = Directory.GetCurrentDirectory();
            // LoginForm reads and writes ini.xml relative to the current directory, so the test
            // works in the temp folder and restores the old directory in finally.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            try
            {
                // Writes a minimal ini.xml holding the nodes the form overwrites after login.
                new XmlDocument { InnerXml = "<ROOT><User><UserName/><PassWord/></User><Url/></ROOT>" }.Save("ini.xml");
                Parameter.userName = "alice";
                Parameter.passWord = "alice123";
                using (LoginForm login = new LoginForm())
                {
                    // Calls the click handler directly with a null sender and empty arguments, as
                    // the event would.
                    ClientTests.Call(login, "button1_Click", null, EventArgs.Empty);
                    XmlDocument ini = new XmlDocument();
                    ini.Load("ini.xml");
                    Assert.Equal("alice", ini.SelectSingleNode("ROOT/User/UserName").InnerText);
                    Assert.Equal("alice123", ini.SelectSingleNode("ROOT/User/PassWord").InnerText);

                    // Reads the form back out of the login window's field to check that this very
                    // window is shown.
                    FrmOutConfirm form = (FrmOutConfirm)ClientTests.Member(login, "frmOutConfirm");
                    Assert.True(form.Visible);
                    // Entering a loading number in textBox1 must fill the table with that sheet's
                    // waybills and set the total label.
                    ClientTests.Scan(form, "textBox1", "textBox1_KeyDown", "L0001");
                    DataTable table = (DataTable)ClientTests.Member(form, "waybillTable");
                    Assert.Equal(new[] { "W1003", "W1002", "W1001" }, table.Rows.Cast<DataRow>().Select(r => r["waybillno"]));
                    Assert.Equal("Total:3", ((Label)ClientTests.Member(form, "label4")).Text);
                    // The using block disposes only the login window, so the out-confirm window is
                    // disposed here.
                    form.Dispose();
                }
            }
            finally
            {
                File.Delete("ini.xml");
                Directory.SetCurrentDirectory(folder);
            }
        }
    }
}
