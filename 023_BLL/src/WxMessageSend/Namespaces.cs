// Program names SIXmlEditor plainly; it stands in 001 (EVMETOR.AutoMess), which this part references.
global using SIXmlEditor = EVMETOR.AutoMess.SIXmlEditor;

// Namespaces Program names in using directives that hold nothing it uses; declared empty so those lines stay.
namespace BLL.CardDB { }
namespace JalviNo.Framework.DBHelper { }
namespace Model.Enums { }
