/*
 * Two plain data classes with no behavior: WxdApiTokenDTO is an envelope of status fields
 * (success, error, targetUrl, unAuthorizedRequest) that carries a WxdApiTokenResultDTO in its
 * result property. Newtonsoft.Json is imported, and the property names are kept exactly as
 * written.
 */
using System.Web;
using EVMETOR.Common;
using Newtonsoft.Json;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System.Web.Configuration;

namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    public class WxdApiTokenDTO
    {
        public  WxdApiTokenResultDTO result { get; set; }
        
        public string targetUrl { get; set; }
        
        public bool success { get; set; }

        public string error { get; set; }

        public bool unAuthorizedRequest { get; set; }

        public bool __abp { get; set; }
    
    }

    public class WxdApiTokenResultDTO
    {
        public string accessToken { get; set; }
 
        public string encryptedAccessToken { get; set; }

        public string simpleEncryptedAccessToken { get; set; }

        /// <summary>
        /// A long holding the token lifetime in seconds, as the property name states.
        /// </summary>
        public long expireInSeconds { get; set; }
        
        public long userId { get; set; }
        
        public string user_Ticket { get; set; }
        public string enshopid { get; set; }
        public string isMemberVersion{get;set;}
    }
}
