/*
 * Sends the same three kinds of backup request as JSON POSTs to actions named after the
 * BackupAppService methods. A caller sets the base address once in the constructor, and each call
 * serializes its request with Newtonsoft.Json and posts it without waiting for the reply. Every
 * method reports success at once, whatever happens to the request.
 */
using System;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace PubBackupService.Application
{
    public sealed class BackupServiceClient
    {
        #region string 
        private string _appCode = string.Empty;
        private string _endpoint = string.Empty;
        #endregion

        public BackupServiceClient(string appcode, string endpoint)
        {
            this._appCode = appcode;
            this._endpoint = endpoint;
        }

        /// <summary>
        /// Joins by plain concatenation, so the base endpoint needs a trailing '/': an endpoint
        /// ending in '/' with action "TendLuggage" yields that endpoint followed by
        /// "api/backup/TendLuggage".
        /// </summary>
        private string BuildEndpoint(string action)
        {
            return this._endpoint + "api/backup/" + action;
        }

        /// <summary>
        /// Each call creates its own HttpClient with a one-minute timeout; the client and content
        /// are disposed inside the task once the POST finishes.
        /// </summary>
        private void DoRequest(string url, string json)
        {
            var client = new HttpClient();
            client.Timeout = TimeSpan.FromMinutes(1);
            var content = new StringContent(json, Encoding.UTF8, "application/json");

            // The task is started and not awaited, so this method returns before the POST is sent,
            // and the response status and any exception are never observed by the caller.
            Task.Run(async () =>
            {
                using (client)
                using (content)
                using (var response = await client.PostAsync(url, content))
                {
                }
            });
        }

        public CommonResponse VipSavCard(VipSavCardRequest request)
        {
            var json = JsonConvert.SerializeObject(request);
            var url = BuildEndpoint("VipSavCard");
            DoRequest(url, json);
            // Returns success = true as soon as the request is handed to DoRequest, before the
            // service has received or stored anything.
            return new CommonResponse { success = true, message = "OK!" };
        }

        public CommonResponse VipSavCardSpec(VipSavCardSpecRequest request)
        {
            var json = JsonConvert.SerializeObject(request);
            var url = BuildEndpoint("VipSavCardSpec");
            DoRequest(url, json);
            return new CommonResponse { success = true, message = "OK!" };
        }

        public CommonResponse TendLuggage(TendLuggageRequest request)
        {
            var json = JsonConvert.SerializeObject(request);
            var url = BuildEndpoint("TendLuggage");
            DoRequest(url, json);
            return new CommonResponse { success = true, message = "OK!" };
        }


    }
}
