/*
 * Base page for Excel import. btnExcelImport_Click runs a fixed sequence: ImportExcelNeedData
 * supplies the upload control, ImportExcelBefore validates it, ReadImportExcel saves the upload to
 * a file, loads it into a DataTable and deletes the file, and ImportExcelAfter handles the rows.
 * Derived pages must override ImportExcelNeedData, because the base version throws. Any exception
 * raised along the way is shown to the user through Alert.
 */
using JalviNo.CalteNo.Common;
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Web.UI.HtmlControls;

namespace JalviNo.CalteNo.Web.Controllers
{
    public class BaseController : BasePage
    {
        #region excel导入相关
        public class ImportData
        {
            /// <summary>
            /// The setter is private, so the control is fixed once the constructor assigns it.
            /// </summary>
            public HtmlInputFile inputFile { get; private set; }
            public ImportData(HtmlInputFile contrl)
            {
                this.inputFile = contrl;
            }
        }

        /// <summary>
        /// excel导入专用
        /// </summary>
        public class ExcelImportData : ImportData
        {
            /// <summary>
            /// Adds nothing to ImportData; the Excel methods take this type as their parameter.
            /// </summary>
            public ExcelImportData(HtmlInputFile contrl)
                : base(contrl)
            {

            }
        }

        protected void btnExcelImport_Click(object sender, EventArgs e)
        {
            try
            {
                //初始化导入参数
                ExcelImportData param = ImportExcelNeedData();

                //导入前检查
                var checkBefore = ImportExcelBefore(param);

                // A failed check stops the import before any file is written to disk.
                if (!checkBefore.Success)
                {
                    Alert(checkBefore.Message, Page);
                    return;
                }

                //读取导入Excel数据
                DataTable dt = ReadImportExcel(param);

                //导入后的数据处理
                ImportExcelAfter(dt);
            }
            catch (Exception ex)
            {
                // This also catches the exception from the base ImportExcelNeedData, so a page
                // that does not override it shows that message instead of crashing.
                Alert(ex.ToString(), Page);
            }

        }

        /// <summary>
        /// 获得导入时需要的数据
        /// </summary>
        /// <returns></returns>
        protected virtual ExcelImportData ImportExcelNeedData()
        {
            throw new ArgumentNullException("导入前所需数据缺失");
        }

        /// <summary>
        /// 导入excel检查
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected virtual ExecuteResult ImportExcelBefore(ExcelImportData data)
        {
            //未选择文件
            if (data == null || data.inputFile == null || data.inputFile.PostedFile == null
                    || string.IsNullOrWhiteSpace(data.inputFile.PostedFile.FileName))
            {
                return ExecuteResult.Excute(false, "请先选择要导入的文件，然后再导入!");
            }

            //获取选择的文件扩展名
            var fileExt = Path.GetExtension(data.inputFile.PostedFile.FileName);

            //检查所选文件的格式是否符合要求
            if (!fileExt.ToUpper().Equals(".XLS") && !fileExt.ToUpper().Equals(".XLSX"))
            {
                return ExecuteResult.Excute(false, "导入的格式不正确，只能导入excel文件");
            }
            return ExecuteResult.Excute(true);
        }

        /// <summary>
        /// 读取Excel数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected virtual DataTable ReadImportExcel(ExcelImportData data)
        {
            // Returning null here lets this method be called without ImportExcelBefore;
            // ImportExcelAfter then receives null.
            if (data == null || data.inputFile == null || data.inputFile.PostedFile == null
                    || string.IsNullOrWhiteSpace(data.inputFile.PostedFile.FileName))
            {
                return null;
            }

            // The target folder comes from the third ';'-separated part of the ChartImageHandler
            // app setting, minus its first four characters. A missing setting or one with fewer
            // than three parts throws here.
            Func<string> GetChartFilePath = () =>
            {
                //生成存储文件的路径
                string path = this.Server.MapPath(ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                //文件名不加扩展名
                string fileName = Path.GetFileNameWithoutExtension(data.inputFile.PostedFile.FileName);
                //获取文件的扩展名
                string fileExt = Path.GetExtension(data.inputFile.PostedFile.FileName);
                //拼接要保存的文件的文件名
                fileName = string.Format("{0}{1}{2}", fileName, DateTime.Now.ToString("yyyyMMddhhmmss"), fileExt);

                //保存文件的全路径
                string savePath = System.IO.Path.Combine(path, fileName);

                //如果文件存在 则删除
                if (System.IO.File.Exists(savePath))
                {
                    // "Report.xls" is saved as "Report" plus a 14-digit timestamp plus ".xls". A
                    // second upload of the same name within the same second hits an existing file,
                    // which is deleted first.
                    System.IO.File.Delete(savePath);
                }
                return savePath;
            };

            //要保存的文件的全路径
            string fileSavePath = GetChartFilePath();
            //保存文件
            data.inputFile.PostedFile.SaveAs(fileSavePath);
            //读取Excel表格中的数据
            DataTable dtExcel = ExcelHelper.GetDataTable(fileSavePath, false, null, false);

            //删除文件
            if (File.Exists(fileSavePath))
            {
                File.Delete(fileSavePath);
            }
            return dtExcel;
        }

        /// <summary>
        /// 导入Excel的业务处理
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        protected virtual ExecuteResult ImportExcelAfter(DataTable dt)
        {
            // The default reports success and does nothing. The click handler ignores the returned
            // result.
            return ExecuteResult.Excute(true);
        }
        #endregion
    }
}
