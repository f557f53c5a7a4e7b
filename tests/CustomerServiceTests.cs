/*
 * Runs the service's start script as a child process and checks its JSON answers over HTTP. One
 * Server is built before the tests of CustomerServiceTests run and shared by them, then disposed
 * after them. Its constructor blocks until the list operation answers. Call then unwraps the "d"
 * property of each reply.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using Xunit;

namespace jQXBdempWCF.Tests
{
    /// <summary>
    /// Starts the README's start script (serve.sh) on its own port for the tests, and stops it
    /// with its child processes when they end.
    /// </summary>
    public class Server : IDisposable
    {
        private const string Port = "18080";
        private readonly Process _process;
        private readonly HttpClient _client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + Port + "/Customer.svc/") };

        public Server()
        {
            string root = AppContext.BaseDirectory;
            // Walks up from the test output directory to find the script; if none exists,
            // GetDirectoryName reaches null at the root and Path.Combine throws.
            while (!File.Exists(Path.Combine(root, "serve.sh")))
            {
                root = Path.GetDirectoryName(root);
            }
            ProcessStartInfo start = new ProcessStartInfo("bash", Path.Combine(root, "serve.sh"));
            start.Environment["PORT"] = Port;
            this._process = Process.Start(start);
            // Polls at most 120 times, 500 ms apart, so startup may take about a minute before the
            // constructor stops the process and throws.
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    if (this._client.GetAsync("getCustomerList").Result.IsSuccessStatusCode)
                    {
                        return;
                    }
                }
                catch (AggregateException)
                {
                }
                Thread.Sleep(500);
            }
            this.Dispose();
            throw new InvalidOperationException("serve.sh did not answer on port " + Port);
        }

        /// <summary>
        /// A null body sends a GET; any body is POSTed as JSON. EnsureSuccessStatusCode throws on a
        /// non-2xx reply.
        /// </summary>
        public JsonElement Call(string operation, string postBody = null)
        {
            HttpResponseMessage response = postBody == null
                ? this._client.GetAsync(operation).Result
                : this._client.PostAsync(operation, new StringContent(postBody, Encoding.UTF8, "application/json")).Result;
            response.EnsureSuccessStatusCode();
            return JsonDocument.Parse(response.Content.ReadAsStringAsync().Result).RootElement.GetProperty("d");
        }

        public void Dispose()
        {
            // Sends the default signal to the script's process id, then waits for that process to
            // exit.
            Process.Start("kill", this._process.Id.ToString()).WaitForExit();
            this._process.WaitForExit();
        }
    }

    public class CustomerServiceTests : IClassFixture<Server>
    {
        private readonly Server _server;

        public CustomerServiceTests(Server server)
        {
            this._server = server;
        }

        /// <summary>
        /// Each field is its base text plus the id, so id 7 expects "CustomerName7",
        /// "CustomerSurname7" and "CustomerStreet7".
        /// </summary>
        private static void AssertCustomer(JsonElement customer, int id)
        {
            Assert.Equal(id, customer.GetProperty("id").GetInt32());
            Assert.Equal("CustomerName" + id, customer.GetProperty("Name").GetString());
            Assert.Equal("CustomerSurname" + id, customer.GetProperty("Surname").GetString());
            Assert.Equal("CustomerStreet" + id, customer.GetProperty("Address").GetString());
        }

        [Fact]
        public void GetCustomerListGivesTenCustomersWithEmptyOrders()
        {
            JsonElement[] customers = this._server.Call("getCustomerList").EnumerateArray().ToArray();

            Assert.Equal(10, customers.Length);
            for (int i = 0; i < 10; i++)
            {
                AssertCustomer(customers[i], i);
                Assert.Equal(0, customers[i].GetProperty("ordersList").GetArrayLength());
            }
        }

        [Fact]
        public void GetCustomerGivesTheCustomerWithFiveOrdersOfToday()
        {
            JsonElement customer = this._server.Call("getCustomer?id=7");

            AssertCustomer(customer, 7);
            JsonElement[] orders = customer.GetProperty("ordersList").EnumerateArray().ToArray();
            Assert.Equal(5, orders.Length);
            // The parsed value must equal today's midnight exactly, so any time part fails the
            // check.
            Assert.All(orders, o => Assert.Equal(DateTime.Today, DateTime.Parse(o.GetProperty("date").GetString(), CultureInfo.InvariantCulture)));
            // Guid.Parse throws on a malformed number, and a distinct count of 5 proves no number
            // repeats.
            Assert.Equal(5, orders.Select(o => Guid.Parse(o.GetProperty("number").GetString())).Distinct().Count());
        }

        [Fact]
        public void SaveCustomerAppendsJustSavedToTheName()
        {
            JsonElement saved = this._server.Call("SaveCustomer", "{\"d\": {\"id\": 4, \"Name\": \"Ann\"}}");
            JsonElement nameless = this._server.Call("SaveCustomer", "{\"d\": {\"id\": 5}}");

            Assert.Equal(4, saved.GetProperty("id").GetInt32());
            // The suffix is joined without a space, so "Ann" becomes "AnnJust Saved", and a
            // missing name gives just the suffix.
            Assert.Equal("AnnJust Saved", saved.GetProperty("Name").GetString());
            Assert.Equal("Just Saved", nameless.GetProperty("Name").GetString());
        }
    }
}
