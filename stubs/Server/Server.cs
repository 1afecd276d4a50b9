// Stand-in for the logistics web server that the client's BLL classes post to; the real one is not
// part of this project. It reads its data from seed.json beside it, keeps it in memory while it
// runs, and answers each endpoint's form fields with JSON {success, result, msg, data}.
namespace ZensaNo.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Web;
    using Newtonsoft.Json;

    public class Named
    {
        public string code;
        public string name;
    }

    public class Outsource : Named
    {
        public List<Named> riders;
    }

    public class Driver : Named
    {
        /// The station code of the network that the driver serves
        public string netWork;
    }

    public class Package
    {
        public string packageNo;
        public string[] waybills;
        public double weight, length, width, height;
        public string nextNetworkId;
    }

    public class Loading
    {
        public List<string> waybills;
        /// The rider or driver who takes the sheet, and the express company for an outsourced one
        public string carrier, express;
    }

    public class Data
    {
        public Dictionary<string, string> users;
        public List<Named> riders, express, stations;
        public List<Outsource> outsources;
        public List<Driver> drivers;
        /// Each waybill number with its status
        public Dictionary<string, string> waybills;
        public Dictionary<string, Loading> loadings;
        public List<Package> packages = new List<Package>();
        /// Waybills sent out with a rider
        public HashSet<string> sent = new HashSet<string>();
    }

    public class Answer
    {
        public bool success = true;
        public bool result;
        public string msg;
        public object data;
    }

    public class Server
    {
        /// The default of the client's Parameter.WEB_SITE
        public const string DEFAULT_ADDRESS = "http://localhost:8088";

        private readonly HttpListener listener = new HttpListener();
        private readonly Data data;
        /// Session cookie value to user name
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();

        public Server(string address)
        {
            string seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json");
            data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(seed));
            listener.Prefixes.Add(address.TrimEnd('/') + "/");
        }

        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : DEFAULT_ADDRESS;
            new Server(address).Start();
            Console.WriteLine("Listening on " + address);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        /// Answers one request at a time, so each sees what the one before changed.
        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                Answer answer;
                try
                {
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    answer = Handle(context, HttpUtility.ParseQueryString(body));
                }
                catch (Exception ex)
                {
                    answer = new Answer { success = false, msg = ex.Message };
                }

                byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.ContentType = "application/json; charset=UTF-8";
                context.Response.OutputStream.Write(json, 0, json.Length);
                context.Response.Close();
            }
        }

        private static Answer Done(object data)
        {
            return new Answer { result = true, data = data };
        }

        private static Answer Refuse(string msg)
        {
            return new Answer { msg = msg };
        }

        private Answer Handle(HttpListenerContext context, NameValueCollection form)
        {
            switch (context.Request.Url.AbsolutePath)
            {
                case "/login":
                    return Login(context, form["userName"], form["passWord"]);
                case "/editPassword":
                    return EditPassword(context.Request.Cookies["session"], form["oldPassword"], form["newPassword"]);
                case "/getWaybillsByloadingNo":
                    Loading loading;
                    return data.loadings.TryGetValue(form["loadingNo"], out loading) ? Done(loading.waybills) : Refuse("Unknown loading sheet " + form["loadingNo"]);
                case "/getRider":
                    return Done(data.riders);
                case "/getOutsource":
                    return Done(data.outsources.Select(o => new Named { code = o.code, name = o.name }));
                case "/getOutsourceRider":
                    Outsource outsource = data.outsources.FirstOrDefault(o => o.code == form["outsource"]);
                    return outsource != null ? Done(outsource.riders) : Refuse("Unknown outsource channel " + form["outsource"]);
                case "/sendCheck":
                    return SendCheck(form["waybillno"]);
                case "/riderDelivery":
                    return RiderDelivery(form["waybillnos"].Split(','), form["rider"]);
                case "/packageScan":
                    string status;
                    return data.waybills.TryGetValue(form["waybillno"], out status) ? Done(status) : Refuse("Unknown waybill " + form["waybillno"]);
                case "/getNextStation":
                    return Done(data.stations);
                case "/addPackage":
                    return AddPackage(form);
                case "/getPackages":
                    return Done(data.drivers.Where(d => d.netWork == form["netWork"]));
                case "/createPackages":
                    List<string> waybills = data.packages.Where(p => p.nextNetworkId == form["netWork"])
                        .SelectMany(p => p.waybills).Where(w => !Loaded(w)).Distinct().ToList();
                    return waybills.Count > 0 ? MakeLoading(waybills, null, null) : Refuse("No packages to load for " + form["netWork"]);
                case "/getExpress":
                    return Done(data.express);
                case "/getDriver":
                    return Done(data.drivers.Where(d => d.code.Contains(form["code"])));
                case "/scanSmallPack":
                    return RefuseUnknown(new[] { form["waybillno"] })
                        ?? (Loaded(form["waybillno"]) ? Refuse("Waybill " + form["waybillno"] + " is loaded already") : Done(form["waybillno"]));
                case "/addLoading":
                    if (!data.drivers.Any(d => d.code == form["driver"]) || !data.express.Any(e => e.code == form["thirdExpressCode"]))
                    {
                        return Refuse("Unknown driver or express company");
                    }
                    return MakeLoading(form["smallPacks"].Split(','), form["driver"], form["thirdExpressCode"]);
                default:
                    return new Answer { success = false, msg = "Unknown request " + context.Request.Url.AbsolutePath };
            }
        }

        private Answer Login(HttpListenerContext context, string userName, string passWord)
        {
            string saved;
            if (string.IsNullOrEmpty(userName) || !data.users.TryGetValue(userName, out saved) || saved != passWord)
            {
                return Refuse("Wrong user name or password");
            }
            string session = Guid.NewGuid().ToString("N");
            sessions[session] = userName;
            context.Response.AddHeader("Set-Cookie", "session=" + session + "; Path=/");
            return Done(userName);
        }

        private Answer EditPassword(Cookie session, string oldPassword, string newPassword)
        {
            string userName;
            if (session == null || !sessions.TryGetValue(session.Value, out userName))
            {
                return Refuse("Please log in first");
            }
            if (data.users[userName] != oldPassword)
            {
                return Refuse("The old password is wrong");
            }
            data.users[userName] = newPassword;
            return Done(null);
        }

        private Answer SendCheck(string waybillno)
        {
            return RefuseUnknown(new[] { waybillno })
                ?? (data.sent.Contains(waybillno) ? Refuse("Waybill " + waybillno + " is sent out already") : Done(waybillno));
        }

        private Answer RiderDelivery(string[] waybillnos, string rider)
        {
            if (!data.riders.Concat(data.outsources.SelectMany(o => o.riders)).Any(r => r.code == rider))
            {
                return Refuse("Unknown rider " + rider);
            }
            Answer answer = MakeLoading(waybillnos, rider, null);
            if (answer.result)
            {
                data.sent.UnionWith(waybillnos);
            }
            return answer;
        }

        private Answer AddPackage(NameValueCollection form)
        {
            string[] waybillnos = form["waybillnosBill"].Split(',');
            Answer refused = RefuseUnknown(waybillnos);
            if (refused != null)
            {
                return refused;
            }
            if (!data.stations.Any(s => s.code == form["nextNetworkId"]))
            {
                return Refuse("Unknown station " + form["nextNetworkId"]);
            }
            data.packages.Add(new Package
            {
                packageNo = form["packageNo"],
                waybills = waybillnos,
                weight = double.Parse(form["weight"], CultureInfo.InvariantCulture),
                length = double.Parse(form["length"], CultureInfo.InvariantCulture),
                width = double.Parse(form["width"], CultureInfo.InvariantCulture),
                height = double.Parse(form["height"], CultureInfo.InvariantCulture),
                nextNetworkId = form["nextNetworkId"]
            });
            foreach (string waybillno in waybillnos)
            {
                data.waybills[waybillno] = form["status"];
            }
            return Done(form["packageNo"]);
        }

        /// Refuses the first waybill number that is not known; null when all are.
        private Answer RefuseUnknown(IEnumerable<string> waybillnos)
        {
            string unknown = waybillnos.FirstOrDefault(w => !data.waybills.ContainsKey(w));
            return unknown == null ? null : Refuse("Unknown waybill " + unknown);
        }

        /// A waybill is loaded once it stands on a loading sheet.
        private bool Loaded(string waybillno)
        {
            return data.loadings.Values.Any(l => l.waybills.Contains(waybillno));
        }

        /// Makes a new loading sheet of known waybills and answers its number.
        private Answer MakeLoading(IEnumerable<string> waybillnos, string carrier, string express)
        {
            Answer refused = RefuseUnknown(waybillnos);
            if (refused != null)
            {
                return refused;
            }
            string loadingNo;
            int number = data.loadings.Count;
            do
            {
                loadingNo = "L" + (++number).ToString("D4");
            }
            while (data.loadings.ContainsKey(loadingNo));
            data.loadings[loadingNo] = new Loading { waybills = waybillnos.ToList(), carrier = carrier, express = express };
            return Done(loadingNo);
        }
    }
}
