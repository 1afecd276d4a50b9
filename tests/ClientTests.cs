/*
 * Tests that need no running server: parsing of broken JSON, a request to a port nothing listens
 * on, and a form's scan handler driven through reflection. FreeAddress, Member, Scan and Call are
 * shared helpers that ServerTests also uses.
 */
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZensaNo.ChildForm;

// The tests share the static Parameter.WEB_SITE, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZensaNo.Tests
{
    public class ClientTests
    {
        /// <summary>A loopback address on a port that nothing listens on.</summary>
        internal static string FreeAddress()
        {
            // Port 0 makes the OS pick a free port, and stopping the listener releases it, so the
            // returned address is almost surely unused when a test connects.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port;
        }

        internal static object Member(object form, string name)
        {
            // Reads a private instance field by name, such as a designer control or a form's
            // table. A misspelt name gives a null FieldInfo, so GetValue throws.
            return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Types text into one of the form's boxes and presses Enter through its handler.</summary>
        internal static void Scan(Form form, string box, string handler, string text)
        {
            TextBox textBox = (TextBox)Member(form, box);
            textBox.Text = text;
            Call(form, handler, textBox, new KeyEventArgs(Keys.Enter));
        }

        internal static void Call(Form form, string handler, params object[] args)
        {
            // Invokes a private event handler by name, so a form's events run without showing it
            // or starting a message loop.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        [Fact]
        public void UnparseableAnswersGiveFailureResults()
        {
            RequestResult request = JsonResult.JsonToRequestResult("not json");
            Assert.False(request.success);
            Assert.False(request.result);
            Assert.Equal("Request Error!", request.msg);

            ObjectResult<string[]> objects = JsonResult.JsonToObjectResult<string[]>("{\"data\": [");
            Assert.False(objects.success);
            Assert.Null(objects.data);
        }

        [Fact]
        public void UnreachableServerAnswersWithAMessage()
        {
            // Nothing listens at this address, so the connection throws and the catch in
            // PostRequest fills in the message checked below.
            Parameter.WEB_SITE = FreeAddress();
            ObjectResult<string[]> result = new ArrivingBLL().getWaybillsByloadingNo("L1");
            Assert.False(result.success);
            Assert.False(result.result);
            Assert.StartsWith("Can't reach the server", result.msg);
        }

        [Fact]
        public void ScanningAListedWaybillRemovesItsRow()
        {
            using (FrmOutConfirm form = new FrmOutConfirm())
            {
                // Rows are added straight into the form's table, then scanning W1 must remove only
                // that row and update the total label.
                DataTable table = (DataTable)Member(form, "waybillTable");
                table.Rows.Add("W1");
                table.Rows.Add("W2");

                Scan(form, "textBox2", "textBox2_KeyDown", "W1");

                Assert.Single(table.Rows);
                Assert.Equal("W2", table.Rows[0]["waybillno"]);
                Assert.Equal("Total:1", ((Label)Member(form, "label4")).Text);
            }
        }
    }
}
