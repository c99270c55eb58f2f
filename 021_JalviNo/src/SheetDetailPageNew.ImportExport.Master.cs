    /*
     * Runs a sheet detail page's actions: agreeing a sheet, adding chosen items to its detail
     * grid, importing items or full detail rows from uploaded text files, exporting the detail as
     * a text download, and setting control state. Both imports save the posted file under a folder
     * read from the ChartImageHandler app setting, parse it, and then delete it. The item-number
     * import resolves and filters each key by the sheet's TransNO. It joins the kept items into
     * hidItems and calls SelectItems, which adds them through _commSheetBll and clears hidItems.
     * The detail import builds rows straight into the grid's DtSource and merges rows that share
     * an item_no. Export renames rownum to row_number, the detail import maps row_number back to
     * rownum, and both use gb2312.
     */
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using IniFile;
    using JalviNo.CalteNo.Utility;
    using EVMETOR.Common;
    using EVMETOR.ISHOP4.BLL;
    using EVMETOR.ISHOP4.DAL;
    using EVMETOR.ISHOP4.MODEL;
    using EVMETOR.WebControl;

    public partial class ProCode_SheetDetailPageNew : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Returns true only when a saved, non-stopped sheet is accepted by
        /// _commSheetBll.AgreeSheet. agreeFlag is passed through unchanged and also picks the
        /// status label shown afterwards.
        /// </summary>
        protected bool AgreeSheet(string agreeFlag)
        {
            // An unsaved sheet has an empty SheetNo, so there is nothing to agree yet; this branch
            // ends with the alert below.
            if (SheetModel.SheetNo.Trim() != "")
            {
                EVMETOR.ISHOP4.BLL.IMSheetMasterBll IMBll = new EVMETOR.ISHOP4.BLL.IMSheetMasterBll();
                // The stop check runs before the business call, so a stopped sheet is never sent
                // to AgreeSheet.
                if (IMBll.CheckIsStopSheet(SheetModel.SheetNo))
                {
                    BasePage.Alert("单据已终止，不允许操作！", this.Page);
                    return false;
                }
                // The business call reports success through its return value and leaves its text
                // in AlterMessage, which is shown on both success and failure.
                if (_commSheetBll.AgreeSheet(agreeFlag, SheetModel.SheetNo, BasePage.GVar.OperId))
                {
                    BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
                    // CurSheetState is set before ControlState so the master and content page both
                    // lock their controls for the agreed state.
                    CurSheetState = EVMETOR.Common.SheetState.Agree;
                    ControlState(CurSheetState);
                    // A 4-character flag is judged only by its last two characters, and any other
                    // length by the whole flag. For example, "0110" gives "10", which contains
                    // "1", so the label reads agree; "0100" gives "00", so it reads disagree.
                    if ((agreeFlag.Length == 4 ? agreeFlag.Substring(2, 2) : agreeFlag).Contains("1"))
                        lblchkStatus.Text = "同意";
                    else
                        lblchkStatus.Text = "不同意";

                    // The confirmer and work date are shown from the current operator and server
                    // clock, not reloaded from the sheet.
                    txtConfirmMan.Text = PubClass.GetBaseName(BasePage.GVar.OperId, BaseType.Man);
                    txtWorkDate.Text = PubClass.FormatDate(DateTime.Now.ToString());
                    return true;
                }
                else
                {
                    BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
                    return false;
                }
            }
            else
            {
                BasePage.Alert("单据必须存在才可以同意或不同意！", this.Page);
                return false;
            }
        }

        /// <summary>
        /// Returns true without any other action.
        /// </summary>
        protected bool ReturnHome()
        {
            return true;
        }

        /// <summary>
        /// Adds the comma-separated item entries held in hidItems to the sheet detail. Entries are
        /// "item" or "item&amp;qty", as built by UploadAndImportFile. Returns false when there is
        /// nothing to add or the current grid page cannot be written back.
        /// </summary>
        protected bool SelectItems()
        {
            // hidItems is filled either by the client or by UploadAndImportFile. It is cleared at
            // the end so the same items are not added again on a later postback.
            string myItems = hidItems.Text.Trim();
            string[] myItemArray = myItems.Split(',');
            if (string.IsNullOrEmpty(myItems) || myItemArray.Length <= 0)
                return false;

            // For PX sheets the grid data is prepared before the page edits are saved and before
            // the items are added.
            if (SheetModel.TransNO == "PX")
                PrepareDetailDataBeforeSave();

            EVMETOR.WebControl.GridViewEx gvSheet = GetGridViewEx();
            // Edits on the visible grid page are written into DtSource first, so rows typed by the
            // user are not lost when the grid is rebound with the new items.
            if (!gvSheet_PageDataUpdate(gvSheet.DtSource))
            {
                return false;
            }

            // SelectItems in the business layer formats prices with the operator's PriceFormat, so
            // it is copied onto the model on every call.
            SheetModel.PriceFormat = BasePage.GVar.PriceFormat;
            if (SheetModel.TransNO == "PC" || SheetModel.TransNO == "PX")
            {
                if (SheetModel.TransNO == "PX")
                {
                    // PX sheets always use the login branch as the branch argument.
                    _commSheetBll.SelectItems(SheetModel, myItems,BasePage.GVar.LoginBranchNo);
                }
                else if (!string.IsNullOrEmpty(hidBranchStock.Text.Trim()))
                {
                    _commSheetBll.SelectItems(SheetModel, myItems, hidBranchStock.Text.Trim());
                }
            }
            else
            {
                // All other sheet types pass null as the branch.
                _commSheetBll.SelectItems(SheetModel, myItems, null);
            }
            // AlterMessage carries notes from the business layer, and an empty string means there
            // is nothing to report.
            if (_commSheetBll.AlterMessage != "")
                BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
            gvSheet.DataTableBing();
            // IsChage marks the page as having unsaved changes after the rebind.
            IsChage = true;
            hidItems.Text = string.Empty;
            return true;
        }


        /// <summary>
        /// Deletes the sheet's detail through IMCombSplitMasterBll and empties the grid. It always
        /// returns false.
        /// </summary>
        protected bool ChangeItemCombsplit()
        {
            EVMETOR.WebControl.GridViewEx gvSheet = GetGridViewEx();

            EVMETOR.ISHOP4.BLL.IMCombSplitMasterBll bll = new EVMETOR.ISHOP4.BLL.IMCombSplitMasterBll();
            bll.DeleteDetail(SheetModel);
            gvSheet.ResetEmptyData();
            return false;
        }

        /// <summary>
        /// Works like SelectItems, but with no TransNO branches, no branch argument and no alert
        /// from AlterMessage.
        /// </summary>
        protected bool SelectItemCombsplit()
        {
            string myItems = hidItems.Text.Trim();
            EVMETOR.WebControl.GridViewEx gvSheet = GetGridViewEx();

            // The current grid page is written back first, so the added items join the user's
            // unsaved edits instead of replacing them.
            if (!gvSheet_PageDataUpdate(gvSheet.DtSource))
            {
                return false;
            }

            _commSheetBll.SelectItems(SheetModel, myItems, null);
            gvSheet.DataTableBing();

            IsChage = true;
            hidItems.Text = string.Empty;

            return true;

        }

        /// <summary>
        /// 上传货号生成单据
        /// </summary>
        protected void btnUploadItemNo_Click(object sender, EventArgs e)
        {
            // hideFileName only supplies the name and extension used for the server copy. The file
            // contents come from the fileUploadItemNo control.
            string fileName = hideFileName.Value.Trim();
            if (string.IsNullOrEmpty(fileName))
            {
                BasePage.Alert("请先选择要导入的文件，然后再导入!", this.Page);
                return;
            }
            UploadAndImportFile(fileName, "fileUploadItemNo");
        }

        /// <summary>
        /// 检查货号数量是否符合其包装率
        /// </summary>
        /// <param name="itemNo">货号</param>
        /// <param name="itemCount">货号数量</param>
        /// <param name="packageR">其包装率</param>
        /// <returns></returns>
        private bool CheckPackageRatio(string itemNo, int itemCount, out int packageR)
        {
            EVMETOR.ISHOP4.BLL.BDItemInfoBll _itembll = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();
            packageR = _itembll.GetPackageRatio(itemNo);//该商品的包装率
            return (itemCount % packageR) == 0;//符合不符合
        }

        /// <summary>
        /// 上传货号生成单据(TXT格式)
        /// </summary>
        /// <param name="fileName">文件路径名称</param>
        /// <param name="strUploadType">导入类别</param>
        private void UploadAndImportFile(string fileName, string strUploadType)
        {
            string photoUploadDir = string.Empty;
            try
            {
                // The folder is the third ';'-separated part of the ChartImageHandler setting with
                // its first four characters removed. For example, "a;b;abcd~/Up/" gives "~/Up/". A
                // missing key, fewer than three parts or a part that is too short all throw, and
                // the catch turns any of these into the alert.
                photoUploadDir = Server.MapPath(ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
            }
            catch
            {
                BasePage.Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", this.Page);
                return;
            }
            if (!System.IO.Directory.Exists(photoUploadDir))
                System.IO.Directory.CreateDirectory(photoUploadDir);

            string PhotoFileNameExp = Path.GetFileNameWithoutExtension(fileName); //取出文件名
            string photoFileExp = Path.GetExtension(fileName); //取出文件后缀

            // The local name gets a 14-digit timestamp between its base name and extension, so
            // repeated uploads of the same file map to different server files.
            string uploadFileName = string.Format("{0}{1}{2}", PhotoFileNameExp, DateTime.Now.ToString("yyyyMMddhhmmss"), photoFileExp);

            string serverPath = Path.Combine(photoUploadDir, uploadFileName);
            // Any leftover file with the same timestamped name is removed before the new upload is
            // written.
            if (File.Exists(serverPath))
                File.Delete(serverPath);

            // The extension is checked before SaveAs, so a file that is not .txt is never written
            // to the server.
            if (photoFileExp.ToUpper().Equals(".TXT") == false)
            {
                BasePage.Alert("导入的格式不正确，只能导入.TXT文件!", this.Page);
                return;
            }

            // Only the "fileUploadItemNo" type saves anything. With any other type the reader
            // below would open a file that does not exist.
            if (strUploadType.Equals("fileUploadItemNo"))
                fileUploadItemNo.PostedFile.SaveAs(serverPath);



            // createNewDt stays true unless some line splits into more than three cells, which
            // rejects the whole file.
            bool createNewDt = true;
            string[] myRow = new string[] { };
            ArrayList alRows = new ArrayList();
            // No encoding is given here, unlike the detail import, so the StreamReader default
            // applies to this file.
            using (StreamReader file = new StreamReader(serverPath)) //实例化流对象
            {
                string fileLine;
                while ((fileLine = file.ReadLine()) != null)
                {
                    // Tab wins over comma, comma over space. A line with none of these is a bare
                    // item number; an empty line is dropped.
                    if (fileLine.Contains('\t'))  //若包含字符串"\t",证明该行为整行数据
                    {
                        myRow = fileLine.Split('\t');
                        alRows.Add(myRow);
                    }
                    else if (fileLine.Contains(','))
                    {
                        myRow = fileLine.Split(',');
                        alRows.Add(myRow);
                    }
                    else if (fileLine.Contains(' '))
                    {
                        myRow = fileLine.Split(' ');
                        alRows.Add(myRow);
                    }
                    else if (fileLine != "")
                    {
                        myRow = new string[] { fileLine };
                        alRows.Add(myRow);
                    }
                    // The width test runs after the row is stored. After an empty line myRow still
                    // holds the previous row, so the test simply repeats for that row. For
                    // example, "A001\t5\tx\ty" gives four cells and stops the import.
                    if (myRow.Length > 3)
                    {
                        createNewDt = false;
                        break;
                    }
                }
            } //end file

            // When the file is rejected it is not parsed further. The grid is rebound so the page
            // shows its current rows again.
            if (!createNewDt)
            {
                BasePage.Alert("导入文件格式不匹配", this.Page);
                EVMETOR.WebControl.GridViewEx gvSheet = GetGridViewEx();
                gvSheet.DataTableBing();
                return;
            }
            // The server copy is deleted once the rows are in memory.
            if (File.Exists(serverPath))
                File.Delete(serverPath);

            // PI and PO sheets are cast to t_pm_sheet_master. A supplier must be chosen before any
            // item is resolved, because the supplier check below compares against it.
            if (SheetModel.TransNO.Trim().Equals("PI") || SheetModel.TransNO.Trim().Equals("PO"))
            {
                t_pm_sheet_master pm = (t_pm_sheet_master)SheetModel;
                if (pm.supcust_no == "")
                {
                    BasePage.Alert("供应商不能为空！", this.Page);
                    ShowAndHideControls();
                    return;
                }
            }

            EVMETOR.ISHOP4.BLL.BDItemInfoBll _bll = new BDItemInfoBll();
            // Keys with no matching item are collected and reported in one alert after the items
            // are added.
            List<string> lsNotfoundItem = new List<string>();//不存在货号，用于提示客户
            List<string> lsNoStockItem = new List<string>();//不管理库存的商品，用于提示客户
            if (alRows.Count > 0)
            {
                string _curItems = string.Empty;
                string _curItemSup = string.Empty;//商品当前主供应商
                // isGRntFlag holds only the last rejection reason seen: "1" for no data grant, "2"
                // for a supplier mismatch, "3" for no grant on PI/PO. Only that one reason is
                // alerted at the end.
                string isGRntFlag = "0";
                for (int i = 0; i < alRows.Count; i++)
                {
                    // The first cell is a lookup key. GetItemNoByKey turns it into the real item
                    // number, and an empty result means the item is unknown.
                    string _key = ((string[])alRows[i])[0];
                    string _itemno = _bll.GetItemNoByKey(_key);
                    if (string.IsNullOrEmpty(_itemno))
                    {
                        lsNotfoundItem.Add(_key);
                    }
                    else
                    {
                        // For the listed TransNO values, an item for which GetCombItemNo returns a
                        // parent is replaced by that parent item before any further checks.
                        switch (SheetModel.TransNO)
                        {
                            case "PO":
                            case "PI":
                            case "RO":
                            case "AP":
                            case "DY":
                            case "DO":
                            case "DI":
                            case "OO":
                            case "IO":
                            case "YP":
                            case "CR":
                                string strParentItem = _splitBll.GetCombItemNo(_itemno);
                                if (!string.IsNullOrEmpty(strParentItem))
                                    _itemno = strParentItem;
                                break;
                        }
                        if (SheetModel.TransNO.Trim().Equals("PI") || SheetModel.TransNO.Trim().Equals("PO"))
                        {
                            t_pm_sheet_master pm = (t_pm_sheet_master)SheetModel;
                            // PI/PO check the item's data grant against the sheet's branch_no. A
                            // refused item sets flag "3" and is skipped.
                            if (_commSheetBll.GetItemDataGrantBranch(_itemno, BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, pm.branch_no, SheetModel.TransNO.Trim()) == false)
                            {
                                isGRntFlag = "3";//在该分店没有权限
                                continue;
                            }
                            else
                            {
                                //供应商控制 0:不控制 1:控制
                                if (PubClass.GetSystemValue("supitem_ctrl").Trim() == "1")
                                {
                                    //如果当前商品的供应商与单据中的供应商得不一致，就不加载
                                    _curItemSup = _bll.GetItemNoMainSup(_itemno);
                                    // When the supitem_ctrl system value is "1", an item whose
                                    // main supplier differs from the sheet's supcust_no is skipped
                                    // with flag "2". With any other value the supplier is not
                                    // checked.
                                    if (_curItemSup != pm.supcust_no)
                                    {
                                        isGRntFlag = "2";;
                                        continue;
                                    }
                                }
                            }
                        }
                        else if (SheetModel.TransNO.Trim().Equals("CR"))
                        {
                            // CR sheets keep only items for which IsStockItem or IsKBItem is true.
                            // The rest are listed by item number in their own alert.
                            if (!_commSheetBll.IsStockItem(_itemno) && !_commSheetBll.IsKBItem(_itemno))
                            {
                                lsNoStockItem.Add(_itemno);
                                continue;
                            }
                        }
                        else if (SheetModel.TransNO.Trim().Equals("SS") || SheetModel.TransNO.Trim().Equals("SO") || SheetModel.TransNO.Trim().Equals("RI"))
                        {
                            // SS, SO and RI sheets are t_wm_sheet_master, and their grant is
                            // checked against branch_no.
                            EVMETOR.ISHOP4.MODEL.t_wm_sheet_master dl = (EVMETOR.ISHOP4.MODEL.t_wm_sheet_master)SheetModel;
                            if (_commSheetBll.GetItemDataGrantBranch(_itemno, BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, dl.branch_no, SheetModel.TransNO.Trim()) == false)
                            {
                                isGRntFlag = "1";
                                continue;
                            }
                        }
                        else if (SheetModel.TransNO.Trim().Equals("DO")|| SheetModel.TransNO.Trim().Equals("TO"))
                        {
                            // DO and TO sheets check the grant against the t_im_sheet_master
                            // branch_no.
                            EVMETOR.ISHOP4.MODEL.t_im_sheet_master dl = (EVMETOR.ISHOP4.MODEL.t_im_sheet_master)SheetModel;
                            if (_commSheetBll.GetItemDataGrantBranch(_itemno, BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, dl.branch_no, SheetModel.TransNO.Trim()) == false)
                            {
                                isGRntFlag = "1";
                                continue;
                            }
                        }
                        else if (SheetModel.TransNO.Trim().Equals("DI") || SheetModel.TransNO.Trim().Equals("AP")|| SheetModel.TransNO.Trim().Equals("TI"))
                        {
                            // DI, AP and TI sheets check the grant against d_branch_no instead of
                            // branch_no.
                            EVMETOR.ISHOP4.MODEL.t_im_sheet_master dl = (EVMETOR.ISHOP4.MODEL.t_im_sheet_master)SheetModel;
                            if (_commSheetBll.GetItemDataGrantBranch(_itemno, BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, dl.d_branch_no, SheetModel.TransNO.Trim()) == false)
                            {
                                isGRntFlag = "1";
                                continue;
                            }
                        }
                        else if (SheetModel.TransNO.Trim().Equals("DY"))
                        {
                            // The quantity is the second column; a line with only an item number,
                            // like a non-number, counts as 0, which passes any nonzero ratio.
                            int itemCount = SIString.TryInt(((string[])alRows[i]).ElementAtOrDefault(1), 0);
                            int packageR;
                            // A single DY quantity that is not a multiple of its package ratio
                            // ends the whole import here. This happens before hidItems is set, so
                            // no item from the file is added.
                            if (!CheckPackageRatio(_itemno, itemCount, out packageR))
                            {
                                BasePage.Alert(string.Format("导入失败：商品{0}的数量【{1}】不是其包装率【{2}】的整数倍！", _itemno, itemCount, packageR), this.Page);
                                return;
                            }
                            // DY sheets are cast to t_pm_sheet_master for the branch used in the
                            // grant check.
                            t_pm_sheet_master pm = (t_pm_sheet_master)SheetModel;
                            if (_commSheetBll.GetItemDataGrantBranch(_itemno, BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, pm.branch_no, SheetModel.TransNO.Trim()) == false)
                            {
                                isGRntFlag = "1";
                                continue;
                            }
                        }
                        else
                        {
                            // Every other TransNO checks the grant against the operator's login
                            // branch.
                            if (_commSheetBll.GetItemDataGrantBranch(_itemno, BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, BasePage.GVar.LoginBranchNo, SheetModel.TransNO.Trim()) == false)
                            {
                                isGRntFlag = "1";//在该分店没有权限
                                continue;
                            }
                        }

                        // The second cell is sent as a quantity in the form "item&qty", except on
                        // PX and PC sheets, where only the item number is sent. For example, rows
                        // ["A001","5"] and ["B002"] build "A001&5,B002," and then "A001&5,B002".
                        if (((string[])alRows[i]).Length >= 2
                            && !SheetModel.TransNO.Trim().Equals("PX")
                            && !SheetModel.TransNO.Trim().Equals("PC"))
                        {
                            _curItems += _itemno + "&" + ((string[])alRows[i])[1] + ",";
                        }
                        else
                        {
                            _curItems += _itemno + ",";
                        }
                    }

                } //end:for
                _curItems = _curItems.TrimEnd(',');
                hidItems.Text = _curItems;
                // The grid data is prepared before SelectItems, which writes back the current page
                // and adds the collected items. When every row was rejected hidItems is empty, so
                // SelectItems returns false at once, but the alerts below are still shown.
                PrepareDetailDataBeforeSave();

                SelectItems();
                if (isGRntFlag == "1")
                {
                    BasePage.Alert("文件中存在没有权限的商品！", this.Page);
                }
                else if (isGRntFlag == "2")
                {
                    BasePage.Alert("文件中存在商品的主供应商与选择的供应商不一致！", this.Page);

                }
                else if (isGRntFlag == "3")
                {
                    BasePage.Alert("文件中存在没有权限的商品或者该商品已经停购或淘汰！", this.Page);
                }
                // Several alerts can be raised in one import, one for each kind of problem found.
                if (lsNotfoundItem.Count > 0)
                {
                    BasePage.Alert("商品档案中不存在以下商品：" + string.Join(",", lsNotfoundItem.ToArray()), this.Page);
                }
                if (lsNoStockItem.Count > 0)
                {
                    BasePage.Alert("文件中存在以下不管理库存的商品：" + string.Join(",", lsNoStockItem.ToArray()), this.Page);

                }
                // The controls are refreshed in both the success and the empty-file paths.
                ShowAndHideControls();
            }
            else
            {
                BasePage.Alert("文件为空，请重新导入！", this.Page);
                ShowAndHideControls();
            }
        }

        /// <summary>
        /// 上传明细生成单据
        /// </summary>
        protected void btnUploadDetails_Click(object sender, EventArgs e)
        {
            // As with the item-number upload, only the name comes from hideFileName; the contents
            // come from fileUploadDetails.
            string fileName = hideFileName.Value.Trim();
            if (string.IsNullOrEmpty(fileName))
            {
                BasePage.Alert("请先选择要导入的文件，然后再导入!", this.Page);
                return;
            }
            UploadAndImportDetails(fileName, "fileUploadDetails");
        }

        /// <summary>
        /// 上传明细生成单据(TXT格式)
        /// </summary>
        /// <param name="fileName">文件路径名称</param>
        /// <param name="strUploadType">导入类别</param>
        private void UploadAndImportDetails(string fileName, string strUploadType)
        {
            string photoUploadDir = string.Empty;
            try
            {
                // The upload folder comes from the same ChartImageHandler setting, with the same
                // parsing and the same alert on failure, as in the item-number import.
                photoUploadDir = Server.MapPath(ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
            }
            catch
            {
                BasePage.Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", this.Page);
                return;
            }

            if (!Directory.Exists(photoUploadDir)) //文件路径是否存在
                Directory.CreateDirectory(photoUploadDir);

            string PhotoFileNameExp = Path.GetFileNameWithoutExtension(fileName); //取出文件名
            string photoFileExp = Path.GetExtension(fileName); //取出文件后缀

            string uploadFileName = string.Format("{0}{1}{2}", PhotoFileNameExp, DateTime.Now.ToString("yyyyMMddhhmmss"), photoFileExp);

            string serverPath = Path.Combine(photoUploadDir, uploadFileName);

            if (File.Exists(serverPath))
                File.Delete(serverPath);

            // The extension is checked ignoring case before the file is saved, so files of any
            // other type never reach the disk.
            if (photoFileExp.ToLower().Equals(".txt") == false)
            {
                BasePage.Alert("导入的格式不正确，只能导入.txt文件!", this.Page);
                return;
            }

            fileUploadDetails.PostedFile.SaveAs(serverPath);

            DataTable dtInfoDetails = new DataTable();
            // Despite its name, this list collects the CR items that are not stock-managed, taken
            // from the second cell of each line.
            List<string> lsNotfoundItem = new List<string>();//不管理库存的商品，用于提示客户
            using (StreamReader file = new StreamReader(serverPath, System.Text.Encoding.GetEncoding("gb2312"))) //实例化流对象
            {
                string fileLine;

                bool blFirstFlag = true;
                while ((fileLine = file.ReadLine()) != null)
                {
                    if (blFirstFlag)
                    {
                        blFirstFlag = false;
                        // Header cells that are empty are not made into columns. Data cells are
                        // still copied by position into the first Columns.Count columns.
                        string[] strInfos = fileLine.Split('\t');
                        foreach (string item in strInfos)
                        {
                            if (string.IsNullOrEmpty(item))
                                continue;
                            dtInfoDetails.Columns.Add(item);
                        }
                    }
                    else
                    {
                        string[] itemrow = fileLine.Split('\t');
                        DataRow myRow = dtInfoDetails.NewRow();
                        // A data line must have at least as many tab-separated cells as the header
                        // produced columns.
                        for (int i = 0; i < dtInfoDetails.Columns.Count; i++)
                        {
                            myRow[i] = itemrow[i];
                        }
                        if (SheetModel.TransNO.Trim().Equals("CR"))//盘点单增加过滤验证
                        {
                            // On CR sheets with more than two columns, a line whose second cell is
                            // neither a stock item nor a KB item is left out and listed. Every
                            // other line is kept.
                            if (dtInfoDetails.Columns.Count > 2 && !_commSheetBll.IsStockItem(itemrow[1]) && !_commSheetBll.IsKBItem(itemrow[1]))//不管理库存的商品
                            {
                                lsNotfoundItem.Add(itemrow[1]);
                            }
                            else
                            {
                                dtInfoDetails.Rows.Add(myRow);
                            }
                        }
                        else
                        {
                            dtInfoDetails.Rows.Add(myRow);
                        }
                    }
                }
            } //end file
            if (dtInfoDetails == null && dtInfoDetails.Rows.Count < 0)
            {
                BasePage.Alert("文件没有数据，请重新导入", this.Page);
                return;
            }
            // A file with fewer than three header columns is rejected before anything touches the
            // grid.
            if (dtInfoDetails.Columns.Count < 3)
            {
                BasePage.Alert("导入文件内容不匹配", this.Page);
                return;
            }
            if (File.Exists(serverPath))
                File.Delete(serverPath);
            // The grid data is prepared before new rows are appended to DtSource.
            PrepareDetailDataBeforeSave();
            EVMETOR.WebControl.GridViewEx gvSheet = GetGridViewEx();
            try
            {
                for (int i = 0; i < dtInfoDetails.Rows.Count; i++)
                {
                    DataRow _nrow = gvSheet.DtSource.NewRow();
                    for (int k = 0; k < dtInfoDetails.Columns.Count; k++)
                    {

                        // A row_number header maps onto the grid's rownum column, the reverse of
                        // the rename done in Export.
                        if (dtInfoDetails.Columns[k].ColumnName.Equals("row_number"))
                        {
                            _nrow["rownum"] = dtInfoDetails.Rows[i][dtInfoDetails.Columns[k].ColumnName];
                        }
                        else if (gvSheet.DtSource.Columns.Contains(dtInfoDetails.Columns[k].ColumnName))
                        {
                            // Empty date cells become DBNull, so no empty string is stored in a
                            // DateTime column.
                            if (gvSheet.DtSource.Columns[dtInfoDetails.Columns[k].ColumnName].DataType.Name.Equals("DateTime"))
                            {
                                // An empty date cell is set to DBNull; a non-empty date is copied.
                                if (string.IsNullOrEmpty(dtInfoDetails.Rows[i][dtInfoDetails.Columns[k].ColumnName].ToString()))
                                {
                                    _nrow[dtInfoDetails.Columns[k].ColumnName] = DBNull.Value;
                                }
                                else
                                {
                                    _nrow[dtInfoDetails.Columns[k].ColumnName] = dtInfoDetails.Rows[i][dtInfoDetails.Columns[k].ColumnName];
                                }
                            }

                            else if (gvSheet.DtSource.Columns[dtInfoDetails.Columns[k].ColumnName].DataType.Name.Equals("Decimal"))
                            {
                                // Decimal columns go through SIString.TryDec instead of being
                                // copied as text.
                                _nrow[dtInfoDetails.Columns[k].ColumnName] = SIString.TryDec(dtInfoDetails.Rows[i][dtInfoDetails.Columns[k].ColumnName]);
                            }
                            else
                            {
                                _nrow[dtInfoDetails.Columns[k].ColumnName] = dtInfoDetails.Rows[i][dtInfoDetails.Columns[k].ColumnName];
                            }
                        }
                    }

                    // PC rows need both an item_no and a branch in hidBranchStock. old_price
                    // starts from GetCostPrice, is replaced by CommonDAL.GetValidPrice when
                    // IsStockQty is false for that branch, and stock_qty is filled from
                    // GetStockQty.
                    if (SheetModel.TransNO.Trim().Equals("PC"))
                    {
                        if (!string.IsNullOrEmpty(_nrow["item_no"].ToString()) && !string.IsNullOrEmpty(hidBranchStock.Text.Trim()))
                        {
                            PCPriceFlowMasterBll _pcprice = new PCPriceFlowMasterBll();
                            decimal _itemprice = _pcprice.GetCostPrice(_nrow["item_no"].ToString(), hidBranchStock.Text.Trim());
                            if (!_pcprice.IsStockQty(_nrow["item_no"].ToString().Trim(), hidBranchStock.Text.Trim()))
                            {
                                _itemprice = CommonDAL.GetValidPrice(_nrow["item_no"].ToString().Trim(), "", hidBranchStock.Text.Trim());
                            }
                            decimal _itemstock = _pcprice.GetStockQty(_nrow["item_no"].ToString().Trim(), hidBranchStock.Text.Trim());
                            _nrow["old_price"] = _itemprice;
                            _nrow["stock_qty"] = _itemstock;
                        }
                    }
                    else if (SheetModel.TransNO.Trim().Equals("DY"))
                    {
                        // DY rows are checked against the package ratio, and the first failing row
                        // stops the import with an alert.
                        if (!string.IsNullOrEmpty(_nrow["item_no"].ToString()) && _nrow["real_qty"] != null)
                        {
                            int itemCount = SIString.TryInt(_nrow["real_qty"], 0);
                            string itemNo = _nrow["item_no"].ToString();
                            int packageR;
                            if (!CheckPackageRatio(itemNo, itemCount, out packageR))
                            {
                                BasePage.Alert(string.Format("导入失败：商品{0}的数量【{1}】不是其包装率【{2}】的整数倍！", itemNo, itemCount, packageR), this.Page);
                                return;
                            }
                        }
                    }
                    // Every row that passes is appended to the grid's own DtSource.
                    gvSheet.DtSource.Rows.Add(_nrow);
                }

                //额外的判断，如果有重复的货号则当做一行数据来生成
                DataTable newdt = gvSheet.DtSource.Clone();//导入数据表(合并后)
                DataRow[] rows;
                foreach (DataRow row in gvSheet.DtSource.Rows)
                {
                    // Single quotes are doubled so an item number containing "'" still forms a
                    // valid DataTable.Select filter.
                    rows = newdt.Select("item_no='" + row["item_no"].ToString().Replace("'", "''") + "'");
                    if (rows.Length > 0)//如果存在,合并数据
                    {
                        // real_qty, large_qty and sub_amt are summed when present. For example,
                        // two A001 rows with real_qty 3 and 2 become one row with 5.
                        if (newdt.Columns.Contains("real_qty"))
                            rows[0]["real_qty"] = SIString.TryDec(rows[0]["real_qty"]) + SIString.TryDec(row["real_qty"]); //数量相加
                        if (newdt.Columns.Contains("large_qty"))
                            rows[0]["large_qty"] = SIString.TryDec(rows[0]["large_qty"]) + SIString.TryDec(row["large_qty"]); //数量相加
                        if (newdt.Columns.Contains("sub_amt"))
                            rows[0]["sub_amt"] = SIString.TryDec(rows[0]["sub_amt"]) + SIString.TryDec(row["sub_amt"]);//小计相加
                    }
                    else
                    {
                        newdt.ImportRow(row);//增加行
                    }
                }
                // Replacing DtSource with the merged table drops the duplicate rows before the
                // page data is written back and the grid is rebound.
                gvSheet.DtSource = newdt;


                gvSheet.IsChange = true;

                gvSheet_PageDataUpdate(gvSheet.DtSource);
                gvSheet.DataTableBing();
                if (lsNotfoundItem.Count > 0)
                {
                    BasePage.Alert("文件中存在以下不管理库存的商品：" + string.Join(",", lsNotfoundItem.ToArray()), this.Page);
                }
            }
            catch (Exception)
            {
                BasePage.Alert("导入单据明细不匹配", this.Page);
                gvSheet.DataTableBing();
            }
        }

        /// <summary>
        /// Reloads the saved sheet's full detail and sends it as a text download. "ExportItemNo"
        /// keeps only the item and quantity columns, and "ExportDetail" keeps every column. Any
        /// other exportType loads the data but writes nothing.
        /// </summary>
        protected void Export(string exportType)
        {
            try
            {
                EVMETOR.ISHOP4.MODEL.PagingBase myPage = new EVMETOR.ISHOP4.MODEL.PagingBase();
                // GeAllData and IsNoPrintAllData make ExportData return every row rather than one
                // page.
                myPage.GeAllData = true;
                myPage.IsNoPrintAllData = true;
                // The formal SheetNo is preferred, then TempSheetNo. A sheet with neither has not
                // been saved, so there is nothing to load.
                string srcBillNo = SheetModel.SheetNo != string.Empty ? SheetModel.SheetNo : (SheetModel.TempSheetNo != string.Empty ? SheetModel.TempSheetNo : string.Empty);
                if (string.IsNullOrEmpty(srcBillNo))
                {
                    BasePage.Alert("请先保存后再导出!", this.Page);
                    return;
                }
                _commSheetBll.ExportData(SheetModel.TransNO, srcBillNo, myPage);
                if (myPage.ResultDt.Rows.Count == 0)
                {
                    BasePage.Alert("没有可导出的数据!", this.Page);
                    return;
                }
                // rownum is renamed to row_number in the exported data, and the detail import maps
                // it back.
                myPage.ResultDt.Columns["rownum"].ColumnName = "row_number";

                EVMETOR.WebControl.GridViewEx gvSheet = GetGridViewEx();
                if (exportType.Equals("ExportItemNo"))
                {
                    DataTable _copyDt = myPage.ResultDt.Copy();
                    // The loop walks the original table's columns while removing them from the
                    // copy, so the collection being enumerated never changes. Both lower- and
                    // upper-case names of item_no and real_qty are kept.
                    foreach (DataColumn col in myPage.ResultDt.Columns)
                    {
                        if (!col.ColumnName.Equals("item_no") && !col.ColumnName.Equals("real_qty")
                           && !col.ColumnName.Equals("REAL_QTY") && !col.ColumnName.Equals("ITEM_NO"))
                        {
                            _copyDt.Columns.Remove(col.ColumnName);
                        }
                    }
                    if (_copyDt.Rows.Count == 0)
                    {
                        BasePage.Alert("没有可导出的货号数据!", this.Page);
                        return;
                    }
                    ExportDataGridToTxt(gvSheet, _copyDt, exportType);
                }
                else if (exportType.Equals("ExportDetail"))
                {
                    DataTable _copyDt = myPage.ResultDt.Copy();
                    ExportDataGridToTxt(gvSheet, _copyDt, exportType);
                }
            }
            catch (Exception e)
            {
                BasePage.Alert("导出发生异常!", this.Page);
                throw e;
            }
        }

        //将DATAGRID中的数据导出到TXT
        public void ExportDataGridToTxt(EVMETOR.WebControl.GridViewEx gvSheet, DataTable dt, string exportType)
        {
            // The download name joins the menu name with "&nbsp;" removed, the export type, a
            // 14-digit timestamp and ".txt". It is URL-encoded in the Content-Disposition header.
            string Excelname = string.Format("{0}{1}{2}{3}", EVMETOR.ISHOP4.BLL.CommonBLL.GetMenuName(this.Request.QueryString["menuid"]).Replace("&nbsp;", "").Trim(), exportType, (DateTime.Now).ToString("yyyyMMddhhmmss"), ".txt");
            HttpResponse resp = this.Page.Response;
            resp.AppendHeader("Content-Disposition", "attachment;filename=\"" + Server.UrlEncode(Excelname) + "\"");
            resp.ContentType = "text/plain";

            // The response is encoded as gb2312, the same encoding the detail import reads with.
            resp.ContentEncoding = System.Text.Encoding.GetEncoding("gb2312");

            StringWriter stringWrite = new StringWriter();
            // Only detail exports get a header line: the lower-cased names of the visible grid
            // columns, each followed by a tab.
            if (exportType.Equals("ExportDetail"))
            {
                foreach (System.Web.UI.WebControls.DataControlField dc in gvSheet.Columns)
                {
                    var dcx = (dc as IDataField);
                    if (dcx.ColVisible)
                    {
                        stringWrite.Write(dcx.ColName.ToLower());
                        stringWrite.Write("\t");
                    }
                }
                stringWrite.WriteLine("");
            }
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Item-number exports write every remaining column of dt in table order.
                    // Detail exports write the visible grid columns that also exist in dt, in grid
                    // order.
                    if (exportType == "ExportItemNo")
                    {
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            stringWrite.Write(dt.Rows[i][j].ToString().Trim() + "\t");
                        }
                    }
                    else
                    {
                        foreach (System.Web.UI.WebControls.DataControlField dc in gvSheet.Columns)
                        {
                            var dcx = (dc as IDataField);
                            if (dcx.ColVisible && !string.IsNullOrEmpty(dcx.ColName) && dt.Columns[dcx.ColName] != null)
                            {
                                // Date formats parse the stored text and reformat it with the
                                // column's GlobalFormatString. An empty value becomes an empty
                                // cell.
                                switch (dcx.GlobalFormat)
                                {
                                    case GlobalFormatType.yyyyMMdd:
                                        if (string.IsNullOrEmpty(dt.Rows[i][dcx.ColName].ToString()))
                                        {
                                            stringWrite.Write("\t");
                                        }
                                        else
                                        {
                                            stringWrite.Write(DateTime.Parse(dt.Rows[i][dcx.ColName].ToString()).ToString(dcx.GlobalFormatString) + "\t");
                                        }
                                        break;
                                    case GlobalFormatType.yyyyMMddHHmmss:
                                        if (string.IsNullOrEmpty(dt.Rows[i][dcx.ColName].ToString()))
                                        {
                                            stringWrite.Write("\t");
                                        }
                                        else
                                        {
                                            stringWrite.Write(DateTime.Parse(dt.Rows[i][dcx.ColName].ToString()).ToString(dcx.GlobalFormatString) + "\t");
                                        }
                                        break;
                                    case GlobalFormatType.Money:
                                        {
                                            // An empty or DBNull value, which ToString gives as
                                            // "", is written as a blank cell, as in the date cases.
                                            stringWrite.Write((string.IsNullOrEmpty(dt.Rows[i][dcx.ColName].ToString()) ? "" : decimal.Parse(dt.Rows[i][dcx.ColName].ToString()).ToString(dcx.GlobalFormatString)) + "\t");
                                            break;
                                        }
                                    case GlobalFormatType.Integer1:
                                        {
                                            stringWrite.Write((string.IsNullOrEmpty(dt.Rows[i][dcx.ColName].ToString()) ? "" : decimal.Parse(dt.Rows[i][dcx.ColName].ToString()).ToString(dcx.GlobalFormatString)) + "\t");
                                            break;
                                        }
                                    case GlobalFormatType.Integer2:
                                        {
                                            stringWrite.Write((string.IsNullOrEmpty(dt.Rows[i][dcx.ColName].ToString()) ? "" : decimal.Parse(dt.Rows[i][dcx.ColName].ToString()).ToString(dcx.GlobalFormatString)) + "\t");
                                            break;
                                        }
                                    case GlobalFormatType.Decimal5n2:
                                        {
                                            stringWrite.Write((string.IsNullOrEmpty(dt.Rows[i][dcx.ColName].ToString()) ? "" : decimal.Parse(dt.Rows[i][dcx.ColName].ToString()).ToString(dcx.GlobalFormatString)) + "\t");
                                            break;
                                        }
                                    case GlobalFormatType.Decimal6n2:
                                        {
                                            stringWrite.Write((string.IsNullOrEmpty(dt.Rows[i][dcx.ColName].ToString()) ? "" : decimal.Parse(dt.Rows[i][dcx.ColName].ToString()).ToString(dcx.GlobalFormatString)) + "\t");
                                            break;
                                        }
                                    // Columns with any other format are written as their trimmed
                                    // text.
                                    default:
                                        stringWrite.Write(dt.Rows[i][dcx.ColName].ToString().Trim() + "\t");
                                        break;
                                }
                                
                            }
                        }
                    }
                    // Each row ends with a tab and then CRLF.
                    stringWrite.Write("\r\n");
                }
                // The whole text is written at once and the response is ended, so nothing else
                // from the page is rendered after the file.
                resp.Write(stringWrite.ToString());
                resp.Flush();
                resp.End();
            }
            else
            {
                // An empty table writes no file; a startup script shows an alert instead.
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "nodata", "<script>alert('没有数据可以导出...');</script> ", false);
                return;
            }

        }
        //将DATATABLE中的数据导出到TXT
        public void ExportDataGridToCSV(DataTable dt)
        {
            string strDBFileName = string.Empty;
            string strDBFilePath = string.Empty;
            string strSubDir = ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4);

            strDBFileName = "test";
            strDBFileName += DateTime.Now.ToString("yyyyMMddhhmmss");
            strDBFileName += ".txt";

            // The folder text is joined directly to the file name, so the configured folder must
            // end with a separator for the file to land inside it.
            strDBFilePath = Server.MapPath(strSubDir + strDBFileName);

            FileStream fs = new FileStream(strDBFilePath, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs, new UnicodeEncoding());

            for (int k = 0; k < dt.Columns.Count; k++)
            {
                sw.Write(dt.Columns[k].ColumnName);
                sw.Write("\t");
            }
            sw.WriteLine("");

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    sw.Write(DelQuota(dt.Rows[i][j].ToString()));

                    sw.Write("\t");
                }
                sw.WriteLine("");
            }
            sw.Flush();
            // Closing the writer also closes the FileStream it wraps.
            sw.Close();
        }

        /// <summary>
        /// Removes every occurrence of each listed character from str and returns the result. For
        /// example, "a,b.c" becomes "abc".
        /// </summary>
        public string DelQuota(string str)			//剔除特殊字符的
        {
            string strInput = str;
            string[] strArray ={ "~", "!", "@", "#", "$", "%", "^", "&", "*", "(", ")", "`", ";", "'", ",", ".", "/", ":", "/,", "<", ">", "?" };
            for (int i = 0; i < strArray.Length; i++)
            {
                if (strInput.IndexOf(strArray[i]) > -1)
                {
                    strInput = strInput.Replace(strArray[i], "");
                }
            }
            return strInput;
        }

        /// <summary>
        /// Writes back the current grid page and then moves the grid to its last page, returning
        /// false only for a stopped sheet. PageSize must be nonzero for the division.
        /// </summary>
        protected bool PageInsert()
        {
            if (this.CurSheetState == EVMETOR.Common.SheetState.Stoped)
                return false;

            EVMETOR.WebControl.GridViewEx gvSheet = GetGridViewEx();

            int curPageIndex = gvSheet.CurrentPageIndex;

            if (gvSheet_PageDataUpdate(gvSheet.DtSource))
            {
                int leftRow = 0;
                // DivRem gives the number of full pages, and the remainder is always zero or more,
                // so one page is always added. For example, 25 rows at 10 per page give 2
                // remainder 5, then 3, so the index is 2. With 20 rows the index is also 2. With 0
                // rows it is 0.
                int _curPageIndex = Math.DivRem(gvSheet.RowCount, gvSheet.PageSize, out leftRow);

                if (leftRow >= 0)
                    _curPageIndex = _curPageIndex + 1;

                if (_curPageIndex == 0)
                    _curPageIndex = 1;

                gvSheet.CurrentPageIndex = _curPageIndex - 1;
                gvSheet.DataTableBing();
            }

            return true;
        }

        /// <summary>
        /// Applies the sheet state to the master's controls and then to the content page. The
        /// content page must implement ISheetPage, or the call below fails.
        /// </summary>
        private void ControlState(EVMETOR.Common.SheetState mySheetState)
        {
            MasterControlState(mySheetState);

            EVMETOR.Common.ISheetPage myPage = this.CHPSheetDetail.Page as EVMETOR.Common.ISheetPage;
            myPage.ControlState(mySheetState);

            // For CP, ZP and RP sheets btnSet is disabled after both state updates, whatever the
            // state.
            if (SheetModel.TransNO == "CP" || SheetModel.TransNO == "ZP" || SheetModel.TransNO == "RP")
            {
                btnSet.Disabled = true;
            }
        }

    }
