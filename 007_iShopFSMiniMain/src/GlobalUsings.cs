// Two helpers the code names in iShopFSMini.Infrastructure live in other parts under other names:
// the SQL Server DbHelper in 002 (GarriVio.Dal) and SIXmlEditor in 001 (EVMETOR.AutoMess).
global using DbHelper = GarriVio.Dal.DbHelper;
global using SIXmlEditor = EVMETOR.AutoMess.SIXmlEditor;
