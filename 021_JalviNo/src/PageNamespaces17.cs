// Namespaces that the Vip/Visit/Weixin/Sms/CL pages (issue 17) import and take nothing from. Declared empty
// here so those using lines compile.
namespace EVMETOR.ISHOP4.Entity { }
namespace EVMETOR.ISHOP4.PublicComponent { }
namespace EVMETOR.ISHOP4.DALFactory { }
namespace EVMETOR.ISHOP4.Comm { }
namespace EVMETOR.Common.CommonManager { }
namespace EVMETOR.Common.Comm { }
namespace EVMETOR.ExceptionHelper { }
namespace EVMETOR.CalteNo.Web { }
namespace JalviNo.CalteNo.WebApi.ExModels { }
namespace JalviNo.CalteNo.Common.Common { }
namespace JalviNo.CalteNo.Application.Vip.Impl { }
namespace EVMETOR.ISHOP4.MODEL.p_product { }
namespace EVMETOR.ISHOP4.MODEL.DataExportCols { }
namespace EVMETOR.ISHOP4.MODEL.ReportDataProviders { }
namespace JalviNo.CalteNo.Infrastructure.DbContexts { }
namespace JalviNo.CalteNo.Entity.Report.Filter { }
namespace JalviNo.CalteNo.Entity.BaseInfo { }
namespace JalviNo.CalteNo.Application.BaseInfo { }
namespace EVMETOR.WebMMS.Web.Model.Visit { }
namespace EVMETOR.WebMMS.Model.Visit { }
