/*
 * Result carrying a version and a URL, with success set to true on construction.
 */
namespace iShopFSMini.Main.Comm
{
    public class AppResult
    {
        public AppResult()
        {
            this.success = true;
        }

        public bool success { get; set; }

        public string version { get; set; }

        public string url { get; set; }
    }
}
