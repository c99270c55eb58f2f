/*
 * Row model of one login record: operator guid, id, name and status, login time, ip and
 * prefecture.
 */
using System;
namespace JalviNo.CalteNo.Entity
{
public class loginlogs:BaseEntity
	{
		#region Model
		public string oper_guid{get;set;}
		public string oper_id{get;set;}
		public DateTime logindate{get;set;}
		public string ip{get;set;}
		public string prefecture{get;set;}
		public string oper_name{get;set;}
		public string oper_status{get;set;}
		#endregion Model

	}
}
