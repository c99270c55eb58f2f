namespace JalviNo.CalteNo.Web {
    
    
    public partial class MainPage_ValidateNumControl_ValidateNumControl {
    }
}
