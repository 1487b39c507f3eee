/*
 * Shows a Windows Forms report window that runs SQL against a Firebird connection and displays the
 * result in a read-only grid. The host first defines the base table's columns with AddField, sets
 * Dir, MainName, TabeName, SetParams and the connection, then calls Execute to fill the report
 * list. The first list entry is the main report, built as a select over the added fields; every
 * other entry is a file in Dir whose tagged lines supply the SQL, the column captions and the
 * columns to total. Running a report fills _tableEx, binds it to the grid, applies captions and an
 * optional totals row, and then formats the grid columns. Print, export, import, new, edit and
 * delete all work on the selected report or its file.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using BRAVOVIOFormInformation;
using WelvoRa;
using CalteNo;
using FirebirdSql.Data.FirebirdClient;
using System.Collections;
using System.Collections.Generic;

namespace WelsaTix
{
    public  class BRAVOVIO_FormInformationEx : Form
	{
        #region Desiner

        private IContainer components;
        private Panel panel;
        private ToolStripButton btnExecute;
        private DateTimePicker dtDateDo;
        private DateTimePicker dtTimeDo;
        private DateTimePicker dtDateOt;
        private DateTimePicker dtTimeOt;
        private ToolStripLabel lblDo;
        private ToolStripLabel lblOt;   
        private ToolStrip toolBarParam;
        private DataGridView dataView;
        private ToolStripComboBox cmbNameSp;
        private ToolStripLabel lblSpravka;
        private ToolStripButton btnExit;
        private ToolStripButton btnDelete;
        private ToolStripButton btnEdit;
        private ToolStripButton btnNew;
        private ToolStrip toolStrip;
        private ToolStripButton btnPrint;
        private ToolStripButton btnExport;
        private ToolStripButton btnImport;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }     
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRAVOVIO_FormInformationEx));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.lblSpravka = new System.Windows.Forms.ToolStripLabel();
            this.cmbNameSp = new System.Windows.Forms.ToolStripComboBox();
            this.btnExecute = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnNew = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExport = new System.Windows.Forms.ToolStripButton();
            this.btnImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExit = new System.Windows.Forms.ToolStripButton();
            this.toolBarParam = new System.Windows.Forms.ToolStrip();
            this.lblOt = new System.Windows.Forms.ToolStripLabel();
            this.lblDo = new System.Windows.Forms.ToolStripLabel();
            this.dtTimeOt = new System.Windows.Forms.DateTimePicker();
            this.dtDateOt = new System.Windows.Forms.DateTimePicker();
            this.dtTimeDo = new System.Windows.Forms.DateTimePicker();
            this.dtDateDo = new System.Windows.Forms.DateTimePicker();
            this.panel = new System.Windows.Forms.Panel();
            this.dataView = new System.Windows.Forms.DataGridView();
            this.toolStrip.SuspendLayout();
            this.toolBarParam.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataView)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.AutoSize = false;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblSpravka,
            this.cmbNameSp,
            this.btnExecute,
            this.toolStripSeparator1,
            this.btnNew,
            this.btnEdit,
            this.btnDelete,
            this.toolStripSeparator2,
            this.btnPrint,
            this.toolStripSeparator3,
            this.btnExport,
            this.btnImport,
            this.toolStripSeparator4,
            this.btnExit});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(911, 35);
            this.toolStrip.TabIndex = 1;
            // 
            // lblSpravka
            // 
            this.lblSpravka.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSpravka.Margin = new System.Windows.Forms.Padding(0);
            this.lblSpravka.Name = "lblSpravka";
            this.lblSpravka.Size = new System.Drawing.Size(58, 35);
            this.lblSpravka.Text = "Справка";
            // 
            // cmbNameSp
            // 
            this.cmbNameSp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNameSp.Name = "cmbNameSp";
            this.cmbNameSp.Size = new System.Drawing.Size(180, 35);
            // 
            // btnExecute
            // 
            this.btnExecute.Image = ((System.Drawing.Image)(resources.GetObject("btnExecute.Image")));
            this.btnExecute.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(78, 32);
            this.btnExecute.Text = "Изпълни";
            this.btnExecute.ToolTipText = "Изпълни";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 35);
            // 
            // btnNew
            // 
            this.btnNew.Image = ((System.Drawing.Image)(resources.GetObject("btnNew.Image")));
            this.btnNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(73, 32);
            this.btnNew.Text = "Създай";
            this.btnNew.ToolTipText = "Нова справка";
            // 
            // btnEdit
            // 
            this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(96, 32);
            this.btnEdit.Text = "Редактирай";
            this.btnEdit.ToolTipText = "Редакция";
            // 
            // btnDelete
            // 
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(71, 32);
            this.btnDelete.Text = "Изтрий";
            this.btnDelete.ToolTipText = "Изтриване";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 35);
            // 
            // btnPrint
            // 
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(66, 32);
            this.btnPrint.Text = "Печат";
            this.btnPrint.ToolTipText = "Печат";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 35);
            // 
            // btnExport
            // 
            this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
            this.btnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(76, 32);
            this.btnExport.Text = "Експорт";
            this.btnExport.ToolTipText = "Експорт";
            // 
            // btnImport
            // 
            this.btnImport.Image = ((System.Drawing.Image)(resources.GetObject("btnImport.Image")));
            this.btnImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(72, 32);
            this.btnImport.Text = "Импорт";
            this.btnImport.ToolTipText = "Импорт";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 35);
            // 
            // btnExit
            // 
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(66, 32);
            this.btnExit.Text = "Изход";
            this.btnExit.ToolTipText = "Изход";
            // 
            // toolBarParam
            // 
            this.toolBarParam.AutoSize = false;
            this.toolBarParam.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolBarParam.BackgroundImage")));
            this.toolBarParam.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolBarParam.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblOt,
            this.lblDo});
            this.toolBarParam.Location = new System.Drawing.Point(0, 35);
            this.toolBarParam.Name = "toolBarParam";
            this.toolBarParam.Size = new System.Drawing.Size(911, 40);
            this.toolBarParam.TabIndex = 3;
            // 
            // lblOt
            // 
            this.lblOt.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblOt.ForeColor = System.Drawing.Color.White;
            this.lblOt.Margin = new System.Windows.Forms.Padding(0, 12, 0, 2);
            this.lblOt.Name = "lblOt";
            this.lblOt.Size = new System.Drawing.Size(22, 26);
            this.lblOt.Text = "От";
            // 
            // lblDo
            // 
            this.lblDo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblDo.ForeColor = System.Drawing.Color.White;
            this.lblDo.Margin = new System.Windows.Forms.Padding(165, 12, 0, 2);
            this.lblDo.Name = "lblDo";
            this.lblDo.Size = new System.Drawing.Size(24, 26);
            this.lblDo.Text = "До";
            // 
            // dtTimeOt
            // 
            this.dtTimeOt.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtTimeOt.Location = new System.Drawing.Point(33, 45);
            this.dtTimeOt.Name = "dtTimeOt";
            this.dtTimeOt.ShowUpDown = true;
            this.dtTimeOt.Size = new System.Drawing.Size(68, 20);
            this.dtTimeOt.TabIndex = 4;
            this.dtTimeOt.Value = new System.DateTime(2007, 11, 6, 0, 0, 0, 0);
            // 
            // dtDateOt
            // 
            this.dtDateOt.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDateOt.Location = new System.Drawing.Point(107, 45);
            this.dtDateOt.Name = "dtDateOt";
            this.dtDateOt.Size = new System.Drawing.Size(82, 20);
            this.dtDateOt.TabIndex = 5;
            this.dtDateOt.Value = new System.DateTime(2007, 11, 6, 0, 0, 0, 0);
            // 
            // dtTimeDo
            // 
            this.dtTimeDo.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtTimeDo.Location = new System.Drawing.Point(222, 45);
            this.dtTimeDo.Name = "dtTimeDo";
            this.dtTimeDo.ShowUpDown = true;
            this.dtTimeDo.Size = new System.Drawing.Size(68, 20);
            this.dtTimeDo.TabIndex = 6;
            this.dtTimeDo.Value = new System.DateTime(2007, 11, 6, 23, 59, 59, 0);
            // 
            // dtDateDo
            // 
            this.dtDateDo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDateDo.Location = new System.Drawing.Point(296, 45);
            this.dtDateDo.Name = "dtDateDo";
            this.dtDateDo.Size = new System.Drawing.Size(82, 20);
            this.dtDateDo.TabIndex = 7;
            this.dtDateDo.Value = new System.DateTime(2007, 11, 6, 0, 0, 0, 0);
            // 
            // panel
            // 
            this.panel.Controls.Add(this.dataView);
            this.panel.Dock = DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 75);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(911, 560);
            this.panel.TabIndex = 8;
            // 
            // dataView
            // 
            this.dataView.AllowUserToAddRows = false;
            this.dataView.AllowUserToDeleteRows = false;
            this.dataView.AllowUserToResizeRows = false;
            this.dataView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataView.BackgroundColor = System.Drawing.Color.Linen;
            this.dataView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataView.Location = new System.Drawing.Point(0, 0);
            this.dataView.Name = "dataView";
            this.dataView.ReadOnly = true;
            this.dataView.Size = new System.Drawing.Size(911, 560);
            this.dataView.TabIndex = 1;
            // 
            // BRAVOVIO_FormInformationEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(911, 635);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.dtDateDo);
            this.Controls.Add(this.dtTimeDo);
            this.Controls.Add(this.dtDateOt);
            this.Controls.Add(this.dtTimeOt);
            this.Controls.Add(this.toolBarParam);
            this.Controls.Add(this.toolStrip);
            this.Name = "BRAVOVIO_FormInformationEx";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BRAVOVIO Система за отчети";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.toolBarParam.ResumeLayout(false);
            this.toolBarParam.PerformLayout();
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataView)).EndInit();
            this.ResumeLayout(false);

        }  
        #endregion

        /// <summary>
        /// Table named in the FROM clause of the main report's query; it is also handed to the
        /// report editor.
        /// </summary>
        private string _strTabeName = "";
        private string _strDir = "";
        /// <summary>
        /// Filled by AddField in step with _listMainField, so the Nth caption belongs to the Nth
        /// field of the main query.
        /// </summary>
        private Queue<string> _qFieldCaption = new Queue<string>();
        private string _MainName = "";
        /// <summary>
        /// Holds only the column definitions made by AddField and is given to the report editor;
        /// query results go into _tableEx instead.
        /// </summary>
        private DataTable _table;
        private DataTable _tableEx;
        private string _strFieldSQL;
        private FbConnection _fbCon;
        /// <summary>
        /// One command object is reused for every run, so its parameters are cleared before each
        /// execution.
        /// </summary>
        private FbCommand comand;
        private ArrayList _listMainField;
        /// <summary>
        /// .NET numeric format string applied to decimal, double and float grid columns by
        /// ArangDataColumn.
        /// </summary>
        private string _strFormatDecimal ="N2";
        /// <summary>
        /// Both margins stay at -1 until SetPrinterMargin is called, and they are passed unchanged
        /// to the print component.
        /// </summary>
        private float _printMarginLef = -1;
        private float _printmarginTop = -1;
        private bool _printAutoSize ;
        public TypeParams pr;

        /// <summary>
        /// Wires every toolbar button to its handler. The default range runs from today at the
        /// designer's midnight "from" time to today at the current time of day.
        /// </summary>
        public BRAVOVIO_FormInformationEx()
		{
			InitializeComponent();
			btnNew.Click += new EventHandler(btnNew_Clik);
			btnEdit.Click += new EventHandler(btnEdit_Clik);
			btnDelete.Click += new EventHandler(btnDelete_Clik);
			btnExit.Click += new EventHandler(btnExit_Clik);
			btnExecute.Click += new EventHandler(btnExecute_Clik);
			btnPrint.Click += new EventHandler(btnPrintClik);
			btnExport.Click += new EventHandler(Clik_Export);
			btnImport.Click += new EventHandler(Clik_Import);
			_table = new DataTable();
			_tableEx = new DataTable();
			dtDateOt.Value = DateTime.Now;
			dtDateDo.Value = dtDateOt.Value;
			dtTimeDo.Value = DateTime.Now;
            comand = new FbCommand();
            _listMainField = new ArrayList();
            ShowInTaskbar = false;
            WindowState = FormWindowState.Maximized;
		}

        /// <summary>
        /// Call order defines column order: each call appends to the schema table, the caption
        /// queue and the field list, which later form the main query's select list and its
        /// captions.
        /// </summary>
        public void AddField(string strField, string strDisplay,System.Type type)
        {
            DataColumn col = new DataColumn();
            col.DataType = type;
            col.ColumnName = strField;
            col.Caption = strDisplay;
            _qFieldCaption.Enqueue(strDisplay);
            _table.Columns.Add(col);
            _listMainField.Add(strField);
        }

        /// <summary>
        /// Joins the fields with ", " and trims the trailing separator; for ID and NAME this gives
        /// "ID, NAME, " and then "ID, NAME". With no fields added the string is empty, Remove
        /// receives a start of -2 and throws.
        /// </summary>
        private string GetMainSQlField()
        {
            string strField ="";
            for (int i = 0; i < _listMainField.Count; i++)
            {
                strField += _listMainField[i].ToString() + ", ";
            }
            return strField.Remove(strField.Length - 2, 2);
        }

        #region Properties

        public string TabeName
        {
            get
            {
                return _strTabeName;
            }
            set
            {
                _strTabeName = value;
            }
        }

        public string Dir
        {
            get
            {
                return _strDir;
            }
            set
            {
                _strDir = value;
            }
        }

        public string MainName
        {
            get
            {
                return _MainName;
            }
            set
            {
                _MainName = value;
            }
        }

        public TypeParams SetParams
        {
            get
            {
                return pr;
            }
            set
            {
                pr = value;
            }
        }

        public FbConnection dbConection
        {
            set
            {
                _fbCon = value;
            }
        }

        public string FormatDecimal
        {
            get
            {
                return _strFormatDecimal;
            }
            set
            {
                _strFormatDecimal = value;
            }
        }
        #endregion

        #region Get Sql and fields

        /// <summary>
        /// Reads the report file Dir\spName and returns the text after the SQL tag on the first
        /// line that starts with it, so the whole statement has to sit on a single line. Returns ""
        /// when no line carries the tag, and throws if the file is missing.
        /// </summary>
        private string GetSQL(string spName)
        {
            string strPath = _strDir + "\\" + spName;
            using (StreamReader sr = new StreamReader(strPath))
            {
                string strLine = "";
                while ((strLine = sr.ReadLine()) != null)
                {
                    if (strLine.StartsWith(BRAVOVIO_FormInformation._TAG_SQL))
                    {
                        sr.Close();
                        return strLine.Remove(0, BRAVOVIO_FormInformation._TAG_SQL.Length);
                    }
                }
                sr.Close();
            }
            return "";
        }

        /// <summary>
        /// Each caption line, in file order, sets the caption of the next result column by
        /// position. Columns left without a line keep their default caption, and more lines than
        /// columns throw inside ExecuteSp's try block.
        /// </summary>
        private void GetFieldCaption(string spName)
        {
            string strPath = _strDir + "\\" + spName;
            string strTemp ="";
            int index = 0;
            using (StreamReader sr = new StreamReader(strPath))
            {
                string strLine = "";
                while ((strLine = sr.ReadLine()) != null)
                {
                    if (strLine.StartsWith(BRAVOVIO_FormInformation._TAG_EX_FIELD))
                    {
                        strTemp = strLine.Remove(0, BRAVOVIO_FormInformation._TAG_EX_FIELD.Length);
                        _tableEx.Columns[index].Caption = strTemp;
                        index++;
                    }
                }
                sr.Close();
            }
        }

        /// <summary>
        /// Get fields to sum
        /// </summary>
        private void GetSumField(string spName)
        {
            // Must run after GetFieldCaption, because the sum lines name columns by caption and
            // the lookup against _tableEx resolves those captions to column names.
            string strPath = _strDir + "\\" + spName;
            string strTemp ="";
            Queue<string> qList = new Queue<string>();
            using (StreamReader sr = new StreamReader(strPath))
            {
                string strLine = "";
                while ((strLine = sr.ReadLine()) != null)
                {
                    if (strLine.StartsWith(BRAVOVIO_FormInformation._TAG_SUM))
                    {
                        strTemp = strLine.Remove(0, BRAVOVIO_FormInformation._TAG_SUM.Length);
                        strTemp = BRAVOVIO_FormInformation.GetFieldNameByCaption(strTemp, _tableEx);
                        qList.Enqueue(strTemp);
                    }
                }  
                SumField(qList);
                sr.Close();
            }
        }

        /// <summary>
        /// Суммира колоните указани в лист
        /// </summary>
        private void SumField(Queue<string> qstrField)
        {
            // When no column is marked for summing, no totals row is added.
            if ( qstrField.Count == 0)
            {
                return;
            }
            decimal dF, dS;
            DataRow dr = _tableEx.NewRow();
            foreach (string strField in qstrField)
            {
                // A value that does not parse, such as DBNull, whose text is "", leaves TryParse's
                // result at zero. For example 10.5, null and 4 total 14.5. Parsing uses the
                // current culture.
                dF = new decimal(0);
                dS = new decimal(0);
                foreach (DataRow r in _tableEx.Rows)
                {
                    decimal.TryParse(r[strField].ToString(), out dF);
                    dS = dS + dF;
                    dF = new decimal(0);
                }
                dr[strField] = dS;
            }
            // The totals row is added to the bound table, so it becomes the grid's last row and
            // can be styled through dataView. Columns that are not summed stay empty in that row.
            _tableEx.Rows.Add(dr);
            dataView.Rows[dataView.Rows.Count - 1].DefaultCellStyle.BackColor = Color.AliceBlue;
            foreach (string strField in qstrField)
            {
                dataView.Rows[dataView.Rows.Count - 1].Cells[strField].Style.ForeColor = Color.Red;
            }
        }
        #endregion

        #region Execute SQL
        /// <summary>
        /// Изпълнява посочения SQL
        /// </summary>
		private void ExecuteSp()
		{
		   // The field list is built even for file reports, so AddField must have been called at
		   // least once before any run.
		   _strFieldSQL = GetMainSQlField();

                string strSql = "select " + _strFieldSQL + " from " + _strTabeName;
                // The main report uses the select built from the added fields; any other selection
                // replaces it with the SQL from its file.
                if (_MainName != cmbNameSp.Text)
                {
                    strSql = GetSQL(cmbNameSp.Text);
                }
                comand.Connection = _fbCon;
                comand.CommandText = strSql;

                // Clearing the parameters stops @d and @d1 from the previous run from piling up on
                // the reused command.
                comand.Parameters.Clear();
                // Unbound first: the grid must not be bound while the table's columns are cleared.
                dataView.DataSource = null;
                _tableEx.Columns.Clear();

                // With prDate both bounds are midnight of their day, so picking the 5th for both
                // gives @d = @d1 = the 5th at 00:00. The report SQL must use the names @d and @d1.
                if (pr == TypeParams.prDate)
                {
                    DateTime dtM = DateTime.Parse(dtDateOt.Text);
                    comand.Parameters.Add("@d", FbDbType.TimeStamp).Value = dtM.Date;
                    dtM = DateTime.Parse(dtDateDo.Text);
                    comand.Parameters.Add("@d1", FbDbType.TimeStamp).Value = dtM.Date;
                }
                if (pr == TypeParams.prDateTime)
                {
                    // The date and the time come from separate pickers and are added together. A
                    // "to" day plus 23:59:59 gives the last second of that day. The date text is
                    // parsed in the current culture, the same culture the pickers display in; the
                    // time is the picker's own time of day, whatever its display.
                    DateTime dtM = DateTime.Parse(dtDateOt.Text);
                    TimeSpan ts = dtTimeOt.Value.TimeOfDay;
                    dtM = dtM + ts;
                    comand.Parameters.Add("@d", FbDbType.TimeStamp).Value =dtM;

                    dtM = DateTime.Parse(dtDateDo.Text);
                    ts = dtTimeDo.Value.TimeOfDay;
                    dtM = dtM + ts;
                    comand.Parameters.Add("@d1", FbDbType.TimeStamp).Value = dtM;
                }

                try
                {
                    // _fbCon must already have been supplied through dbConection, because the
                    // transaction is started on it.
                    comand.Transaction = _fbCon.BeginTransaction();

                    comand.ExecuteNonQuery();

                    FbDataAdapter adapter = new FbDataAdapter(comand);
                    _tableEx.Clear();
                    _tableEx.Columns.Clear();
                    // The table's columns were cleared, so Fill rebuilds them from the result set,
                    // and the grid auto-generates matching columns when it is bound on the next
                    // line.
                    adapter.Fill(_tableEx);
                    dataView.DataSource = _tableEx;
                    // A file report takes its captions and totals from its file. The main report
                    // takes the captions queued by AddField.
                    if (MainName != cmbNameSp.Text)
                    {
                        GetFieldCaption(cmbNameSp.Text);
                        GetSumField(cmbNameSp.Text);
                    }
                    else
                    {
                        AddDefSpColName(_tableEx);
                    }
                    // The commit happens only after the fill, captions and totals have succeeded;
                    // a failure in any of them goes to the catch block instead.
                    comand.Transaction.Commit(); 

                    ArangDataColumn(dataView, _tableEx);
                    adapter.Dispose();
                }
                catch (Exception ex)
                {
                    // On a database error, or a report file that does not match its result, the
                    // grid is left without columns and the transaction is rolled back.
                    dataView.Columns.Clear();
                    BRAVOVIO_Utils.ShowMessage(ex.Message, "Грешка", (int)BRAVOVIO_Utils.BRAVOVIOMsgButton.mbOK);
                    comand.Transaction.Rollback();
                }
		}

        private void ArangDataColumn(DataGridView dv, DataTable t)
        {
            for (int i = 0; i < t.Columns.Count; i++)
            {
                dv.Columns[i].HeaderText = t.Columns[i].Caption;
                dv.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                if (t.Columns[i].DataType == typeof(decimal) || t.Columns[i].DataType == typeof(double) || t.Columns[i].DataType == typeof(float))
                {
                    dv.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dv.Columns[i].DefaultCellStyle.Format = _strFormatDecimal;
                }
                if (t.Columns[i].DataType == typeof(int) || t.Columns[i].DataType == typeof(long))
                {
                    dv.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
            }
        }

        /// <summary>
        /// Assigns the AddField captions in queue order to result columns by position. This matches
        /// because the main select lists the fields in that same order.
        /// </summary>
        private void AddDefSpColName(DataTable t)
        {
            int index = 0;
            foreach (string strName in _qFieldCaption)
            {
                t.Columns[index].Caption = strName;
                index++;
            }
        }

        #endregion

        #region Combo Event

        /// <summary>
        /// Зареждане на named complete SQL
        /// </summary>
        private void GetSpNames()
        {
            // The main report is always entry 0 and every file in Dir follows it. Selecting index
            // 0 makes the main report the default after each reload.
            cmbNameSp.Items.Clear();
            cmbNameSp.Items.Add(_MainName);
            if (!Directory.Exists(_strDir))
            {
                Directory.CreateDirectory(_strDir);
            }
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(_strDir);
            System.IO.FileInfo[] files = dir.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                cmbNameSp.Items.Add(files[i].Name.ToString());
            }
            cmbNameSp.SelectedIndex = 0;
        }

        #endregion

        /// <summary>
        /// Init Form
        /// </summary>
        public void Execute()
        {
            // Dir, MainName and SetParams must be set before this call. prNone hides the range
            // controls, and prDate disables only the time pickers.
            GetSpNames();
            if (pr == TypeParams.prNone)
            {
                toolBarParam.Visible = false;
                dtTimeOt.Visible = false;
                dtTimeDo.Visible = false;
                dtDateOt.Visible = false;
                dtDateDo.Visible = false;
            }
            else
            {
                // prDateTime leaves all four pickers enabled and visible.
                if (pr == TypeParams.prDate)
                {
                    dtTimeOt.Enabled = false;
                    dtTimeDo.Enabled = false;
                }
            }
        }

        #region Delete File
        /// <summary>
        /// Изтриване на справка
        /// </summary>
        private void DeleteSp(string strName)
        {
            // The main report has no file and cannot be deleted. After confirmation the file is
            // removed and the list is reloaded, which moves the selection back to the main report.
            if (strName != _MainName)
            {
                if (BRAVOVIO_Utils.MessageBoxReturn("Желаете ли да изтриете ?", "Съобщение", (int)BRAVOVIO_Utils.BRAVOVIOMsgButton.mbYesNo))
                {
                    File.Delete(_strDir + "\\" + cmbNameSp.Text);
                    GetSpNames();
                }
            }
        }

        #endregion

        #region Buttons Click Events

        #region Print

        /// <summary>
        /// Print widths come from the grid columns at the same index, so the printout keeps the
        /// widths shown on screen.
        /// </summary>
        private void AddColumnToPrint(ref WelvoRa.WelvoRa p)
        {
            for (int i = 0; i < _tableEx.Columns.Count; i++)
            {
                p.AddColumns(_tableEx.Columns[i].ColumnName, _tableEx.Columns[i].Caption, dataView.Columns[i].Width);
            }
        }

        public bool SetPrintAutoSize
        {
            set
            {
                _printAutoSize = value;
            }
        }

        /// <summary>
        /// Takes effect on the next print, where the values go to SetMargins as they are.
        /// </summary>
        public void SetPrinterMargin(float dblMarginleft, float dblMargintTop)
        {
            _printMarginLef = dblMarginleft;
            _printmarginTop = dblMargintTop;
        }
        #endregion

        /// <summary>
        /// Създава нова справка
        /// </summary>
        /// <param name="o"></param>
		/// <param name="e"></param>
		private void btnNew_Clik(object o, EventArgs e)
		{
			// The editor receives the schema table, the main report name and the directory. After
			// the modal dialog closes, the list is reloaded so any newly saved report file
			// appears.
			BRAVOVIO_FormInformation f = new BRAVOVIO_FormInformation();
            f.TableName = _strTabeName;
            f.GetDataTable = _table;
            f._mainSp = _MainName;
            f.FileDir = _strDir;
            f.ShowDialog();
            f.Dispose();
            GetSpNames();
        }

        /// <summary>
        /// Редакция на справка
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void btnEdit_Clik(object o, EventArgs e)
        {
            // The main report exists only as the field list built by AddField and has no file to
            // edit.
            if (_MainName == cmbNameSp.Text)
            {
                BRAVOVIO_Utils.ShowMessage("Неможете да редактирате тази справка !", "Съобщение", (int)BRAVOVIO_Utils.BRAVOVIOMsgButton.mbOK);
                return;
            }
            BRAVOVIO_FormInformation f = new BRAVOVIO_FormInformation();
            f.Text = "Редакция на справка - " + cmbNameSp.Text;
            f.bolChecked = false;
            f.TableName = _strTabeName;
            f._mainSp = _MainName;
            f.GetDataTable = _table;
            f.FileDir = _strDir;
            f._strNameEdit = cmbNameSp.Text;
            // Loads the selected report's file into the editor before it is shown. The list is not
            // reloaded afterwards.
            f.EditInformation(_strDir + "\\" + cmbNameSp.Text);
            f.ShowDialog();
            f.Dispose();
        }

        private void btnDelete_Clik(object o, EventArgs e)
        {
            DeleteSp(cmbNameSp.Text);
        }

        /// <summary>
        /// Изход
        /// </summary>	
        private void btnExit_Clik(object o, EventArgs e)
		{
			Close();
		}
	
        /// <summary>
        /// Изпълнява избраният SQL
        /// </summary>
        private void btnExecute_Clik(object o, EventArgs e)
        {
            ExecuteSp();
        }

        /// <summary>
        /// Печат на данните в комбото
        /// </summary>
        private void btnPrintClik(object o, EventArgs e)
        {
            // Nothing is printed until a run has produced rows. A totals row, when present, is
            // part of _tableEx and is printed with the data.
            if (_tableEx.Rows.Count == 0)
            {
                return;
            }
            WelvoRa.WelvoRa emgp = new WelvoRa.WelvoRa();
            emgp.SetPrinter();
            emgp.SetAutoSize = _printAutoSize;
            emgp.SetMargins(_printMarginLef, _printmarginTop);
            emgp.Data = _tableEx.DefaultView;
            AddColumnToPrint(ref emgp);
            emgp.Title = "Справка : " + cmbNameSp.Text;
            emgp.Print();
        }

        /// <summary>
        /// Експорт
        /// </summary>
        private void Clik_Export(object o, EventArgs e)
        {
            // Index 0 is the main report, which has no file to export. An existing target file is
            // overwritten.
            if (cmbNameSp.SelectedIndex == 0)
            {
                return;
            }
            SaveFileDialog sd = new SaveFileDialog();
            sd.Title = "Експорт на справка";
            if (sd.ShowDialog() == DialogResult.OK)
            {
                File.Copy(_strDir + "\\" + cmbNameSp.Text, sd.FileName,true);
            }
            sd.Dispose();
        }

        /// <summary>
        /// Импорт
        /// </summary>
        private void Clik_Import(object o, EventArgs e)
        {
            // The chosen file is copied into Dir under its own name, replacing any report with the
            // same name, and then deleted from its source, so it is moved. The list is reloaded to
            // show it.
            if (!Directory.Exists(_strDir))
            {
                Directory.CreateDirectory(_strDir);
            }
            OpenFileDialog od = new OpenFileDialog();
            od.Title = "Импорт на справка";
            if (od.ShowDialog() == DialogResult.OK)
            {
                File.Copy(od.FileName, _strDir + "\\" + od.SafeFileName,true);
                File.Delete(od.FileName);
                GetSpNames();
            }
            od.Dispose();
        }
        #endregion
    }  
}
