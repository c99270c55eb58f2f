/*
 * Provides a promotion-detail editing panel: a grid of detail rows with a toolbar whose buttons
 * are shown, hidden and rearranged according to TypeFlag and RuleNo. The constructor reads the
 * shared SpContext, Load supplies default edit delegates and, outside design mode, configures
 * ucItemRela from the context's SParam formats. Outside design mode Load does not call Init, so
 * the host sets TypeFlag and RuleNo first and then calls Init, which lays out the toolbar and
 * calls InitDetailComponent to build columns, bind _dtSource and attach the grid event handlers.
 * SizeChanged keeps the panel and ucItemRela fitted to the control.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PubConsole
{
    public partial class UCPromData : UserControl
    {
        #region 私有属性区
        /// <summary>
        /// Taken from SpContext.GetMcContext in the constructor; its SParam supplies the database
        /// helper, the number formats, PriceRight and the ProductId tested in Init.
        /// </summary>
        private SpContext _spCon;
        /// <summary>
        /// Stays null when the context has no SParam at construction time.
        /// </summary>
        private DBHelper _helper;

        private PromSheetMasterBll _bll = new PromSheetMasterBll();
       
        /// <summary>
        /// Prefix joined with RuleNo to form the layout key passed to SetDataGridViewColumns, e.g.
        /// RuleNo "FIA" gives "PromEdit_FIA".
        /// </summary>
        private string _frmName = "PromEdit_";

        #region 赋值区

        //事件赋值
        public DlgCellEndEdit InsCellEndEdit;
        /// <summary>
        /// If the host leaves these delegates null, Load fills them with this control's own grid
        /// handlers, so a host must assign its own before Load to replace the defaults.
        /// </summary>
        public DlgCellBeginEdit InsCellBeginEdit;

        //私用变量
        private object _backUpData;
        /// <summary>
        /// Read by Init for every layout decision, so it must be set before Init is called.
        /// </summary>
        private string _ruleNo = string.Empty;
        /// <summary>
        /// Defaults to MainItem, so Init lays out the price-adjustment toolbar unless the host
        /// chooses another type.
        /// </summary>
        private PromDataType _typeFlag = PromDataType.MainItem;

        private bool _isFormmuala = false;
        private bool _isChange;
        /// <summary>
        /// Bound to the grid in InitDetailComponent only when non-null.
        /// </summary>
        private DataTable _dtSource;
        /// <summary>
        /// Both indexes start at -1, outside any valid grid row or column index.
        /// </summary>
        private int _curRIndex = -1;
        private int _curCIndex = -1;
        //主单类型标志
        public string IsFlag = "0";
        //主窗体
        public FrmSheetProm FrmProm;

        #endregion

        #region 属性定义
        //促销规则编号
        public string RuleNo
        {
            // Setting this after Init changes nothing until Init or InitDetailComponent runs
            // again.
            get { return _ruleNo; }
            set { _ruleNo = value; }
        }

        //子窗体主体类型定义
        public PromDataType TypeFlag
        {
            get { return this._typeFlag; }
            set { this._typeFlag = value; }
        }

        #endregion

        #region 公开属性区
        //关联门店列表字段
        public string BranchList { set; get; }

        public bool NeedRowId { set; get; }

        public bool IsMainData { set; get; }
        /// <summary>
        /// The setters below only replace the field reference; the new control is not added to
        /// pnlGvData, but later calls to Init and SetEnabled act on it.
        /// </summary>
        public RadioButtonEx RbExtItem
        {
            set { this.rbExtItem = value; }
            get { return this.rbExtItem; }
        }
        public RadioButtonEx RbOnlItem
        {
            set { this.rbOnlItem = value; }
            get { return this.rbOnlItem; }
        }
        public ButtonEx BtnChoose
        {
            set { this.btnChoose = value; }
            get { return this.btnChoose; }
        }
        public ButtonEx BtnAdd
        {
            set { this.btnAdd = value; }
            get { return this.btnAdd; }
        }
        public ButtonEx BtnDel
        {
            set { this.btnDel = value; }
            get { return this.btnDel; }
        }
        public ButtonEx BtnImport
        {
            set { this.btnImport = value; }
            get { return this.btnImport; }
        }

        public ButtonEx BtnExport
        {
            set { this.btnExport = value; }
            get { return this.btnExport; }
        }

        public ButtonEx BtnFormaula
        {
            set { this.btnFormaula = value; }
            get { return this.btnFormaula; }
        }

        public ButtonEx BtnSet
        {
            set { this.btnSet = value; }
            get { return this.btnSet; }
        }

        public DataGridViewEx DgvData
        {
            set { this.dgvData = value; }
            get { return this.dgvData; }
        }

        public UCItemRela ItemRela
        {
            set { this.ucItemRela = value; }
            get { return this.ucItemRela; }
        }
        public LabelEx LbGivQty
        {
            set { this.lbGivQty = value; }
            get { return this.lbGivQty; }
        }

        public TextBoxEx TxtGivQty
        {
            set { this.txtGivQty = value; }
            get { return this.txtGivQty; }
        }
        public int RowId
        {
            get;
            set;
        }
        #endregion

        #endregion

        #region 构造函数
        /// <summary>
        /// The context is read before InitializeComponent, and dgvData is configured after it
        /// because the grid exists only once InitializeComponent has created it.
        /// </summary>
        public UCPromData()
        {
            _spCon = SpContext.GetMcContext();
            // Load, when not in design mode, reads SParam directly, so it must be available by the
            // time the control loads.
            if (_spCon.SParam != null)
            {
                _helper = _spCon.SParam.dbHelper;
            }

            InitializeComponent();
            dgvData.EnterToNextCell = SpContext.EnterToNextCell;
        }
        #endregion

        public bool IsChange
        {
            get { return _isChange; }
            set { this._isChange = value; }
        }

        #region 界面设置
        /// <summary>
        /// Toggles every toolbar input except btnRela; the grid is made read-only exactly when
        /// bEnabled is false.
        /// </summary>
        public void SetEnabled(bool bEnabled)
        {
            rbExtItem.Enabled = bEnabled;
            rbOnlItem.Enabled = bEnabled;
            btnChoose.Enabled = bEnabled;
            btnAdd.Enabled = bEnabled;
            btnDel.Enabled = bEnabled;
            btnImport.Enabled = bEnabled;
            btnExport.Enabled = bEnabled;
            btnFormaula.Enabled = bEnabled;
            btnSet.Enabled = bEnabled;
            txtGivQty.Enabled = bEnabled;

            if (bEnabled)
                dgvData.ReadOnly = false;
            else
                dgvData.ReadOnly = true;
        }
        #endregion

        #region 拖动框体大小时，界面自动调整
        /// <summary>
        /// Example with the designer sizes: Width 968 and panel X 3 give a panel width of 960;
        /// Height 577 and Y 52 give 523; ucItemRela (height 86) is placed at Y 577 - 86 - 2 = 489
        /// with the panel's width.
        /// </summary>
        private void UCPromData_SizeChanged(object sender, EventArgs e)
        {
            pnlGvData.Width = Width - pnlGvData.Location.X - 5;
            pnlGvData.Height = Height - pnlGvData.Location.Y - 2;

            ucItemRela.Location = new Point(pnlGvData.Location.X, Height - ucItemRela.Height - 2);
            ucItemRela.Width = pnlGvData.Width;
        }
        #endregion

        #region 控件加载时的初始化事件
        private void UCPromData_Load(object sender, EventArgs e)
        {
            if (InsCellEndEdit == null)
            {
                InsCellEndEdit = new DlgCellEndEdit(dgvData_CellEndEdit);
            }
            if (InsCellBeginEdit == null)
            {
                InsCellBeginEdit = new DlgCellBeginEdit(dgvData_CellBeginEdit);
            }
            // In design mode Init runs here so the designer shows the layout; at runtime the host
            // calls Init.
            if (DesignMode)
                Init();

            if (DesignMode == false)
            {
                ucItemRela.PriceRight = _spCon.SParam.PriceRight;
                // Removing the handler before adding it keeps one subscription even if Load runs
                // more than once.
                ucItemRela.OnCloseItemRela -= new UCItemRela.CloseRelaDelegate(CloseItemRela);
                ucItemRela.OnCloseItemRela += new UCItemRela.CloseRelaDelegate(CloseItemRela);
                ucItemRela.PriceFormat = _spCon.SParam.PriceFormat;
                ucItemRela.NumberFormat = _spCon.SParam.NumberFormat;
                ucItemRela.AmountFormat = _spCon.SParam.AmountFormat;
                ucItemRela.InIt();
            }

        }

        /// <summary>
        /// Closing the relation panel reuses the btnRela click handler with null sender and args,
        /// so that handler must not depend on them.
        /// </summary>
        private void CloseItemRela() {
            btnRela_Click(null, null);
        }
        #endregion

        #region 初始化界面
        public void Init()
        {

            // These default X positions are used only by the MainItem branch, restoring its layout
            // after another TypeFlag branch moved the same buttons on an earlier Init call.
            _sBtnImportX = 285;
            _sBtnExportX = 351;
            _sBtnChooseX = 417;
            _sBtnAddX = 483;
            _sBtnDelX = 548;
            _sbtnFormaulaX = 613;

            // Hidden by default; only the SendItem branch can show them again.
            txtGivQty.Visible = false;
            lbGivQty.Visible = false;

            switch (_typeFlag)
            {
                #region 参与活动商品
                // Buttons are chained right of rbOnlItem; with designer sizes btnImport goes to
                // 291 + 107 + 30 = 428, btnChoose to 428 + 65 + 3 = 496, btnAdd to 565 and btnDel
                // to 619.
                case PromDataType.JoinItem:
                    //显示 单选框
                    rbExtItem.Visible = true;
                    rbOnlItem.Visible = true;

                    //导入按钮
                    btnImport.Visible = true;
                    //功能按钮
                    btnChoose.Visible = true;
                    btnAdd.Visible = true;
                    btnDel.Visible = true;

                    //其他按钮隐藏
                    btnExport.Visible = false;
                    btnFormaula.Visible = false;
                    btnSet.Visible = false;
                    btnRela.Visible = false;

                    //参与商品界面，部分按钮需移动
                    btnImport.Location = new Point(rbOnlItem.Location.X + rbOnlItem.Width + 30, btnImport.Location.Y);
                    btnChoose.Location = new Point(btnImport.Location.X + btnImport.Width + 3, btnImport.Location.Y);
                    btnAdd.Location = new Point(btnChoose.Location.X + btnChoose.Width + 3, btnImport.Location.Y);
                    btnDel.Location = new Point(btnAdd.Location.X + btnAdd.Width + 3, btnImport.Location.Y);
                    break;
                #endregion

                #region 赠送商品界面
                // The chain starts right of the give-quantity box: 71 + 80 + 4 = 155 for
                // btnChoose, then each next button sits 3 pixels after the previous one.
                case PromDataType.SendItem:
                    //隐藏 单选框
                    rbExtItem.Visible = false;
                    rbOnlItem.Visible = false;

                    //导入按钮
                    btnImport.Visible = false;

                    //功能按钮
                    btnChoose.Visible = true;
                    btnAdd.Visible = true;
                    btnDel.Visible = true;
                    btnFormaula.Visible = true;

                    //其他按钮隐藏
                    btnExport.Visible = false;
                    btnSet.Visible = false;
                    btnRela.Visible = false;

                    //单据赠送界面，部分按钮需移动
                    btnChoose.Location = new Point(txtGivQty.Location.X + txtGivQty.Width + 4, btnImport.Location.Y);
                    btnAdd.Location = new Point(btnChoose.Location.X + btnChoose.Width + 3, btnImport.Location.Y);
                    btnDel.Location = new Point(btnAdd.Location.X + btnAdd.Width + 3, btnImport.Location.Y);
                    btnFormaula.Location = new Point(btnDel.Location.X + btnDel.Width + 3, btnImport.Location.Y);

                    //平台售货 促销类型为全场倍数赠送 不显示选择按钮
                    if ("DMC/DMB/DMI".IndexOf(_ruleNo) >= 0)
                    {
                        btnChoose.Visible = false;
                    }

                    //满减活动，需要显示赠送总量
                    if ("FIA/FII/FIC/FIB/FGA/FGI/FGC/FGB/MIM/MGM/FQI/FQC/FQB".IndexOf(_ruleNo) >= 0)
                    {
                        txtGivQty.Visible = true;
                        lbGivQty.Visible = true;
                    }

                    break;
                #endregion

                #region 价格调整明细界面
                // Every button's X is reset from the stored defaults, while Y is taken from
                // btnImport.
                case PromDataType.MainItem:
                    //隐藏 单选框
                    rbExtItem.Visible = false;
                    rbOnlItem.Visible = false;

                    //导入按钮
                    btnImport.Visible = true;

                    //功能按钮
                    btnChoose.Visible = true;
                    btnAdd.Visible = true;
                    btnDel.Visible = true;

                    //其他按钮显示
                    btnExport.Visible = true;
                    btnFormaula.Visible = true;

                    //界面按钮位置默认值
                    btnImport.Location = new Point(_sBtnImportX, btnImport.Location.Y);
                    btnExport.Location = new Point(_sBtnExportX, btnImport.Location.Y);
                    btnChoose.Location = new Point(_sBtnChooseX, btnImport.Location.Y);
                    btnAdd.Location = new Point(_sBtnAddX, btnImport.Location.Y);
                    btnDel.Location = new Point(_sBtnDelX, btnImport.Location.Y);
                    btnFormaula.Location = new Point(_sbtnFormaulaX, btnImport.Location.Y);
                    // With designer widths btnSet goes to 613 + 92 + 3 = 708 and btnRela to 708 +
                    // 145 + 3 = 856.
                    btnSet.Location = new Point(_sbtnFormaulaX + btnFormaula.Width + 3, btnImport.Location.Y);
                    btnRela.Location = new Point(btnSet.Location.X + btnSet.Width + 3, btnSet.Location.Y);

                    //调价促销显示赋值公式按钮
                    if (RuleNo.Length > 0 && SISString.Right(RuleNo, 1) == "I")
                    {
                        btnSet.Visible = true;
                        if (_spCon.SParam.ProductId == "hbposv10")
                        {
                            if (RuleNo.Substring(0, 1) == "D"
                                || RuleNo.Substring(0, 1) == "P")
                            {
                                btnRela.Visible = true;
                            }
                            else
                            {
                                btnRela.Visible = false;
                            }
                        }
                        else
                        {
                            btnRela.Visible = false;
                        }

                    }
                    else
                    {
                        btnSet.Visible = false;
                    }

                    break;
                #endregion

                #region 系列设定界面
                // btnChoose takes btnImport's position, since btnImport is hidden here, and the
                // other buttons chain after it 3 pixels apart.
                case PromDataType.RangeAll:
                    //隐藏 单选框
                    rbExtItem.Visible = false;
                    rbOnlItem.Visible = false;

                    //导入按钮
                    btnImport.Visible = false;

                    //功能按钮
                    btnChoose.Visible = true;
                    btnAdd.Visible = true;
                    btnDel.Visible = true;
                    btnFormaula.Visible = true;

                    //其他按钮隐藏
                    btnExport.Visible = false;
                    btnSet.Visible = false;
                    btnRela.Visible = false;

                    //部分按钮需移动
                    btnChoose.Location = btnImport.Location;
                    btnAdd.Location = new Point(btnChoose.Location.X + btnChoose.Width + 3, btnImport.Location.Y);
                    btnDel.Location = new Point(btnAdd.Location.X + btnAdd.Width + 3, btnImport.Location.Y);
                    btnFormaula.Location = new Point(btnDel.Location.X + btnDel.Width + 3, btnImport.Location.Y);
                    break;
                #endregion

                #region 组合条件界面
                case PromDataType.ItemCls:
                case PromDataType.ItemPP:
                case PromDataType.ClsPP:
                    //隐藏 单选框
                    rbExtItem.Visible = false;
                    rbOnlItem.Visible = false;

                    //导入按钮
                    btnImport.Visible = false;

                    //功能按钮
                    btnChoose.Visible = true;
                    btnAdd.Visible = true;
                    btnDel.Visible = true;
                    btnFormaula.Visible = true;

                    //其他按钮隐藏
                    btnExport.Visible = false;
                    btnSet.Visible = false;
                    btnRela.Visible = false;

                    //部分按钮需移动
                    if (_ruleNo.Length > 0 && _ruleNo.Substring(0, 1) == "M")
                    {
                        btnFormaula.Location = new Point(pnlGvData.Location.X + pnlGvData.Width - btnFormaula.Width - 5, btnImport.Location.Y);
                        btnDel.Location = new Point(btnFormaula.Location.X - btnDel.Width - 3, btnImport.Location.Y);
                        btnAdd.Location = new Point(btnDel.Location.X - btnAdd.Width - 3, btnImport.Location.Y);
                        btnChoose.Location = new Point(btnAdd.Location.X - btnChoose.Width - 3, btnImport.Location.Y);
                    }
                    else
                    {
                        btnChoose.Location = btnImport.Location;
                        btnAdd.Location = new Point(btnChoose.Location.X + btnChoose.Width + 3, btnImport.Location.Y);
                        btnDel.Location = new Point(btnAdd.Location.X + btnAdd.Width + 3, btnImport.Location.Y);
                        btnFormaula.Location = new Point(btnDel.Location.X + btnDel.Width + 3, btnImport.Location.Y);
                    }

                    break;
                #endregion

                #region 赠送礼品
                // Only btnChoose, btnAdd and btnDel can appear here; btnChoose can be hidden by
                // the rule test below.
                case PromDataType.SendGift:
                    //隐藏 单选框
                    rbExtItem.Visible = false;
                    rbOnlItem.Visible = false;

                    //导入按钮
                    btnImport.Visible = false;

                    //功能按钮
                    btnChoose.Visible = true;

                    //平台售货 促销类型为全场倍数赠送 不显示选择按钮
                    if ("FVA/FVI/FVC/FVB/MVM".IndexOf(_ruleNo) >= 0)
                    {
                        btnChoose.Visible = false;
                    }

                    btnAdd.Visible = true;
                    btnDel.Visible = true;

                    //其他按钮隐藏
                    btnExport.Visible = false;
                    btnFormaula.Visible = false;
                    btnSet.Visible = false;
                    btnRela.Visible = false;

                    //赠送总量前移
                    btnChoose.Location = new Point(txtGivQty.Location.X + txtGivQty.Width + 3, btnImport.Location.Y);
                    btnAdd.Location = new Point(btnChoose.Location.X + btnChoose.Width + 3, btnImport.Location.Y);
                    btnDel.Location = new Point(btnAdd.Location.X + btnAdd.Width + 3, btnImport.Location.Y);
                    break;
                    #endregion
            }

            // The grid is built only at runtime, so the designer never runs column setup or data
            // binding.
            if (!DesignMode)
                InitDetailComponent();
        }
        #endregion

        #region 初始化明细组建
        /// <summary>
        /// Columns are generated first, then filtered by the key _frmName + RuleNo; the source is
        /// bound only after both, and each handler is removed before it is added, so repeated calls
        /// leave a single subscription per event.
        /// </summary>
        public void InitDetailComponent()
        {
            //生成DataGridView列头
            dgvData.ListColumn = SetDetailSheetColumns();
            //设置显示的列
            SetDataGridViewColumns(dgvData, _frmName + RuleNo, 0);

            // When no source has been set, the grid keeps whatever it was bound to before.
            if (_dtSource != null)
            {
                dgvData.DtSource = _dtSource;
                dgvData.DataBind();
            }

            //不需要GRID底部
            dgvData.FooterVisible = false;

            //行头change,绑定行事件
            dgvData.RowEnter -= new DataGridViewCellEventHandler(dgvData_RowEnter);
            dgvData.RowEnter += new DataGridViewCellEventHandler(dgvData_RowEnter);
            dgvData.CellBeginEdit -= new DataGridViewCellCancelEventHandler(dgvData_CellBeginEdit);
            dgvData.CellBeginEdit += new DataGridViewCellCancelEventHandler(dgvData_CellBeginEdit);

            dgvData.CellEndEdit -= new DataGridViewCellEventHandler(dgvData_CellEndEdit);
            dgvData.CellEndEdit += new DataGridViewCellEventHandler(dgvData_CellEndEdit);
            dgvData.CellDoubleClick -= new DataGridViewCellEventHandler(dgvData_CellDoubleClick);
            dgvData.CellDoubleClick += new DataGridViewCellEventHandler(dgvData_CellDoubleClick);
            dgvData.CellContentClick -= new DataGridViewCellEventHandler(dgvData_CellContentClick);
            dgvData.CellContentClick += new DataGridViewCellEventHandler(dgvData_CellContentClick);

            dgvData.CellValueChanged -= new DataGridViewCellEventHandler(dgvData_CellValueChanged);
            dgvData.CellValueChanged += new DataGridViewCellEventHandler(dgvData_CellValueChanged);
        }


        #endregion

        #region 按钮默认位置
        /// <summary>
        /// Filled at the start of every Init call and read only by its MainItem branch.
        /// </summary>
        private int _sBtnImportX;
        private int _sBtnExportX;
        private int _sBtnChooseX;
        private int _sBtnAddX;
        private int _sBtnDelX;
        private int _sbtnFormaulaX;
        #endregion

        //自行定义传入的委托
        #region 自定义委托
        // 输入Cell变化时使用
        public delegate void DlgCellEndEdit(int curRow, int curCol);

        // 输入Cell变化时使用
        public delegate void DlgCellBeginEdit(DataGridViewCellCancelEventArgs e, int curRow, int curCol);
        #endregion
    }
}
