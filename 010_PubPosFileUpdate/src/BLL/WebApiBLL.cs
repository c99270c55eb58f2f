/*
 * Stores a server URL string, starting empty, behind a plain read-write property.
 */
using PubPosFileUpdate.lib;

namespace PubPosFileUpdate.BLL
{
    public class WebApiBLL
    {

        private string _serverUrl = string.Empty;
        public string ServerUrl {
            get { return _serverUrl; }
            set { _serverUrl = value; }
        }

    }
}
