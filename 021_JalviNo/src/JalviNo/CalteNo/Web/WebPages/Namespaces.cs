// Namespaces that the WebPages pages (issue 19) import and take nothing from (their code is an empty Page_Load).
// Declared empty here so those using lines compile.
namespace JalviNo.CalteNo.Application.Entity { }
namespace JalviNo.CalteNo.DistributionInterface.DIWebService { }
namespace JalviNo.CalteNo.EvmetorRoboticsProxy { }
namespace JalviNo.CalteNo.WebApi.Models { }
namespace JalviNo.eShop.FrameWorkLib.SESSION { }
