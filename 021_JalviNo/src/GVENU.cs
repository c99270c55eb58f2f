/// <summary>
/// The grids of a page by their column-settings level (the table id ColumnsSetting stores a grid's columns under):
/// the page's main grid panel is level 1, as the other pages pass it (ProCode_Bas_StoreInfo).
/// </summary>
public enum GVENU
{
    Panel = 1
}
