// Namespaces the controllers import that hold nothing the controllers use (the files of the
// first commit name them in using lines only). Declared empty here so those lines compile.
namespace JalviNo.CalteNo.WebApi.Core { }
namespace JalviNo.CalteNo.WebApi.DTO { }
namespace JalviNo.CalteNo.WebApi.Common.Filters.Pos { }
namespace JalviNo.CalteNo.Domain.Core.NHibernateMapping { }
namespace JalviNo.CalteNo.Domain.Core.Branches.ValueObjects { }
namespace JalviNo.CalteNo.Domain.VipClub { }
namespace JalviNo.CalteNo.Domain.Booth { }
namespace JalviNo.CalteNo.Domain.Sales { }
namespace JalviNo.CalteNo.Domain.Access { }
namespace JalviNo.CalteNo.Domain.Parameter { }
namespace JalviNo.CalteNo.Domain.Admin.Repositories { }
namespace JalviNo.CalteNo.Entity.VipClub { }
namespace JalviNo.CalteNo.Entity.Booth { }
namespace JalviNo.CalteNo.Entity.Core.EnumerateName { }
namespace JalviNo.CalteNo.Entity.Core.BasePrivilege { }
namespace JalviNo.CalteNo.Entity.Core.BaseInfo { }
namespace JalviNo.eShop.FrameWorkLib.Generate { }
namespace JalviNo.eShop.PosModel.common { }
namespace JalviNo.eShop.PosModel.Prc { }
