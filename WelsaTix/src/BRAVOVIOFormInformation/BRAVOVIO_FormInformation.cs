/*
 * Lets the user build or edit a report over one table by checking fields to show, fields to sum
 * and an optional condition, then saves it as a tagged text file. Before the form is shown, a
 * caller sets TableName, FileDir and GetDataTable. For an edit, it also clears bolChecked, sets
 * _strNameEdit and calls EditInformation after GetDataTable, since loading checks items by
 * caption. Saving turns the checked captions into column names, writes the SQL line and the
 * caption lines, and returns OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using CalteNo;

namespace BRAVOVIOFormInformation
{
    /// <summary>
    /// Report editor. Writes a report file in FileDir named as the report: one SQL line, one
    /// caption line for each result column in order and one line for each summed column.
    /// </summary>
    public class BRAVOVIO_FormInformation : Form
    {
        #region Desiner

        private IContainer components;
        private ToolStrip toolStrip;
        private ToolStripButton btnSave;
        private ToolStripButton btnCancel;
        private Label lblName;
        private TextBox txtName;
        private Label lblFields;
        private CheckedListBox lstFields;
        private Label lblSum;
        private CheckedListBox lstSum;
        private Label lblWhere;
        private TextBox txtWhere;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRAVOVIO_FormInformation));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblFields = new System.Windows.Forms.Label();
            this.lstFields = new System.Windows.Forms.CheckedListBox();
            this.lblSum = new System.Windows.Forms.Label();
            this.lstSum = new System.Windows.Forms.CheckedListBox();
            this.lblWhere = new System.Windows.Forms.Label();
            this.txtWhere = new System.Windows.Forms.TextBox();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnCancel});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(464, 31);
            this.toolStrip.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(76, 28);
            this.btnSave.Text = "Запиши";
            this.btnSave.ToolTipText = "Запиши справката";
            // 
            // btnCancel
            // 
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(66, 28);
            this.btnCancel.Text = "Отказ";
            this.btnCancel.ToolTipText = "Отказ";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 42);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Име на справка";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(120, 39);
            this.txtName.MaxLength = 100;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(332, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblFields
            // 
            this.lblFields.AutoSize = true;
            this.lblFields.Location = new System.Drawing.Point(12, 70);
            this.lblFields.Name = "lblFields";
            this.lblFields.Text = "Полета";
            // 
            // lstFields
            // 
            this.lstFields.CheckOnClick = true;
            this.lstFields.Location = new System.Drawing.Point(12, 88);
            this.lstFields.Name = "lstFields";
            this.lstFields.Size = new System.Drawing.Size(216, 214);
            this.lstFields.TabIndex = 2;
            // 
            // lblSum
            // 
            this.lblSum.AutoSize = true;
            this.lblSum.Location = new System.Drawing.Point(236, 70);
            this.lblSum.Name = "lblSum";
            this.lblSum.Text = "Сума";
            // 
            // lstSum
            // 
            this.lstSum.CheckOnClick = true;
            this.lstSum.Location = new System.Drawing.Point(236, 88);
            this.lstSum.Name = "lstSum";
            this.lstSum.Size = new System.Drawing.Size(216, 214);
            this.lstSum.TabIndex = 3;
            // 
            // lblWhere
            // 
            this.lblWhere.AutoSize = true;
            this.lblWhere.Location = new System.Drawing.Point(12, 312);
            this.lblWhere.Name = "lblWhere";
            this.lblWhere.Text = "Условие (за период: @d и @d1)";
            // 
            // txtWhere
            // 
            this.txtWhere.Location = new System.Drawing.Point(12, 330);
            this.txtWhere.Name = "txtWhere";
            this.txtWhere.Size = new System.Drawing.Size(440, 20);
            this.txtWhere.TabIndex = 4;
            // 
            // BRAVOVIO_FormInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 364);
            this.Controls.Add(this.txtWhere);
            this.Controls.Add(this.lblWhere);
            this.Controls.Add(this.lstSum);
            this.Controls.Add(this.lblSum);
            this.Controls.Add(this.lstFields);
            this.Controls.Add(this.lblFields);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.toolStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BRAVOVIO_FormInformation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Нова справка";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Line prefixes of the report file. The text after the prefix is the SQL, a shown caption
        /// or a summed caption.
        /// </summary>
        public const string _TAG_SQL = "#SQL#";
        public const string _TAG_EX_FIELD = "#FIELD#";
        public const string _TAG_SUM = "#SUM#";

        /// <summary>
        /// Written after "from" in the saved SQL.
        /// </summary>
        private string _strTableName = "";
        /// <summary>
        /// The folder for report files. Each file is named after its report, with no extension.
        /// </summary>
        private string _strFileDir = "";
        /// <summary>
        /// Needed when saving, to turn the checked captions back into column names.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Name of the default report, which no file may take.
        /// </summary>
        public string _mainSp = "";
        /// <summary>
        /// True for a new report, whose name is checked; false for an edit of _strNameEdit.
        /// </summary>
        public bool bolChecked = true;
        /// <summary>
        /// The report being edited. When bolChecked is false, it is also the name of the file that
        /// is written.
        /// </summary>
        public string _strNameEdit = "";

        public BRAVOVIO_FormInformation()
        {
            InitializeComponent();
            // The designer code wires no toolbar clicks, so the handlers are attached here.
            btnSave.Click += new EventHandler(btnSave_Clik);
            btnCancel.Click += new EventHandler(btnCancel_Clik);
        }

        #region Properties

        public string TableName
        {
            set
            {
                _strTableName = value;
            }
        }

        public string FileDir
        {
            set
            {
                _strFileDir = value;
            }
        }

        /// <summary>
        /// The fields of the table: ColumnName is the field, Caption the text the user chooses.
        /// </summary>
        public DataTable GetDataTable
        {
            set
            {
                _table = value;
                // Both lists get the same captions in column order.
                lstFields.Items.Clear();
                lstSum.Items.Clear();
                foreach (DataColumn col in _table.Columns)
                {
                    lstFields.Items.Add(col.Caption);
                    lstSum.Items.Add(col.Caption);
                }
            }
        }
        #endregion

        /// <summary>
        /// Column name whose caption is strCaption; "" when no column has it.
        /// </summary>
        public static string GetFieldNameByCaption(string strCaption, DataTable t)
        {
            foreach (DataColumn col in t.Columns)
            {
                if (col.Caption == strCaption)
                {
                    // The first column with the caption wins if two share it.
                    return col.ColumnName;
                }
            }
            return "";
        }

        /// <summary>
        /// Зарежда справка за редакция
        /// </summary>
        public void EditInformation(string strPath)
        {
            // The edit keeps the file, so its name cannot be changed here.
            txtName.Text = _strNameEdit;
            // The file is read line by line. A line with none of the three prefixes is skipped.
            txtName.ReadOnly = true;
            using (StreamReader sr = new StreamReader(strPath))
            {
                string strLine = "";
                while ((strLine = sr.ReadLine()) != null)
                {
                    if (strLine.StartsWith(_TAG_SQL))
                    {
                        // The text after the first " where " in any case becomes the condition;
                        // for example "#SQL#select A, B from T where A > 1" gives index + 7 at "A
                        // > 1".
                        int index = strLine.IndexOf(" where ", StringComparison.OrdinalIgnoreCase);
                        if (index > -1)
                        {
                            txtWhere.Text = strLine.Substring(index + 7);
                        }
                    }
                    if (strLine.StartsWith(_TAG_EX_FIELD))
                    {
                        CheckCaption(lstFields, strLine.Remove(0, _TAG_EX_FIELD.Length));
                    }
                    if (strLine.StartsWith(_TAG_SUM))
                    {
                        CheckCaption(lstSum, strLine.Remove(0, _TAG_SUM.Length));
                    }
                }
                sr.Close();
            }
        }

        private void CheckCaption(CheckedListBox lst, string strCaption)
        {
            int index = lst.Items.IndexOf(strCaption);
            // A caption that is not among the table's columns is ignored, so that field is not
            // checked.
            if (index > -1)
            {
                lst.SetItemChecked(index, true);
            }
        }

        #region Buttons Click Events

        /// <summary>
        /// Записва справката
        /// </summary>
        private void btnSave_Clik(object o, EventArgs e)
        {
            // For an edit, the name box is read-only and the stored name is used.
            string strName = bolChecked ? txtName.Text.Trim() : _strNameEdit;
            if (strName == "" || lstFields.CheckedItems.Count == 0)
            {
                BRAVOVIO_Utils.ShowMessage("Въведете име и изберете полета !", "Съобщение", (int)BRAVOVIO_Utils.BRAVOVIOMsgButton.mbOK);
                return;
            }
            // A new report may not take the default report's name or the name of another report.
            if (bolChecked && (strName == _mainSp || File.Exists(_strFileDir + "\\" + strName)))
            {
                BRAVOVIO_Utils.ShowMessage("Справка с това име вече съществува !", "Съобщение", (int)BRAVOVIO_Utils.BRAVOVIOMsgButton.mbOK);
                return;
            }
            string strField = "";
            foreach (string strCaption in lstFields.CheckedItems)
            {
                // For captions "Име" and "Сума" of columns NAME and SUMA, this builds "NAME, SUMA,
                // ". The next line removes the final ", " and gives "select NAME, SUMA from T".
                strField += GetFieldNameByCaption(strCaption, _table) + ", ";
            }
            string strSql = "select " + strField.Remove(strField.Length - 2, 2) + " from " + _strTableName;
            if (txtWhere.Text.Trim() != "")
            {
                strSql += " where " + txtWhere.Text.Trim();
            }
            // The writer replaces an existing file, which is how an edit overwrites its report.
            using (StreamWriter sw = new StreamWriter(_strFileDir + "\\" + strName))
            {
                sw.WriteLine(_TAG_SQL + strSql);
                // CheckedItems keeps list order, so the caption lines follow the column order of
                // the SELECT.
                foreach (string strCaption in lstFields.CheckedItems)
                {
                    sw.WriteLine(_TAG_EX_FIELD + strCaption);
                }
                // Only a chosen field can be summed: the sum is found by its caption in the result.
                foreach (string strCaption in lstSum.CheckedItems)
                {
                    if (lstFields.CheckedItems.Contains(strCaption))
                    {
                        sw.WriteLine(_TAG_SUM + strCaption);
                    }
                }
                sw.Close();
            }
            // On a modal form this closes the window, and the caller sees OK only after the file
            // was written.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Clik(object o, EventArgs e)
        {
            // Closing a modal form this way leaves DialogResult as Cancel.
            Close();
        }
        #endregion
    }
}
