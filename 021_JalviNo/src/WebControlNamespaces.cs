// Namespaces of the control library that the pages import and take nothing from: the controls stand once, in
// EVMETOR.WebControl (025). Declared empty here so those using lines compile.
namespace EVMETOR.WebControlNew.ColumnsSettingModel.Model { }
namespace EVMETOR.WebControl.Component { }
namespace EVMETOR.WebControlBasePage { }
namespace EVMETOR.AjaxControls { }
