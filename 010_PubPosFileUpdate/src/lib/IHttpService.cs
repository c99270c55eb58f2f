/*
 * Declares an HTTP client contract with setters for encoding, user agent, cookies, timeout,
 * content type, accept and extra headers. Its GET and POST methods return text, except
 * HttpGetMine, which returns raw bytes.
 */
using System.Text;

namespace PubPosFileUpdate.lib
{
    public interface IHttpService
    {

        void InitCookie();


        void SetEncoding(System.Text.Encoding en);



        void SetUserAgent(string ua);



        void RandUserAgent();



        void SetCookiesString(string c);



        void SetTimeOut(int msec);


        void SetContentType(string type);


        void SetAccept(string accept);



        void AddHeader(string key, string ctx);



        void ClearHeader();


        string HttpGet(string url);



        string HttpGet(string url, string refer);



        byte[] HttpGetMine(string url);


        string HttpPost(string url, string data);



        string HttpPost(string url, string data, string refer);



        string UrlEncode(string str);


        void DebugCookies();
    }
}
