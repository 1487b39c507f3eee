/*
 * Prints the rows of a DataView as a paged table with a title, a shaded column-header band, framed
 * cells and a footer carrying the page number and a fixed text. Callers register columns as
 * parallel entries (field, caption, width, format), choose the printer, copies, preview and
 * orientation through SetPrinter, then call Print, which either opens the preview or runs one
 * print job per copy. Both paths drive the same PrintPage handler, which is called once per page
 * and resumes from _intCurentRow and _intPageCount. BeginPrint resets those two fields, so each
 * job starts again at the first row. Print does nothing until SetPrinter has supplied a printer
 * name, so SetPrinter has to run first.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;

namespace WelvoRa
{
    public class WelvoRa
    {

        /// <summary>
        /// Taken from PageBounds at the start of every page, so a change of orientation between
        /// jobs is picked up.
        /// </summary>
        private float _intPageHeigth;
        private float _intPageWidth;
        System.Drawing.Printing.PrintDocument _doc = new System.Drawing.Printing.PrintDocument();
        System.Windows.Forms.PrintPreviewDialog _preview = new System.Windows.Forms.PrintPreviewDialog();
        private string _strPrinterName = "";
        private int _intCopyCount = 1;
        /// <summary>
        /// Defaults only; each page overwrites both margins with the custom values or with the
        /// document's MarginBounds.
        /// </summary>
        private float _dblMarginLeft = 25.0f;
        private float _dblMarginTop = 25.0f;
        /// <summary>
        /// A value of -1 means no custom margin. Only the left value is tested, and both values are
        /// applied together.
        /// </summary>
        private float _dlbCustommarginLeft = -1.0f;
        private float _dlbCustommarginTop = -1.0f;
        /// <summary>
        /// The four lists are parallel, and index i in each describes the same column. They are
        /// filled only by AddColumns.
        /// </summary>
        System.Collections.ArrayList _listField;
        System.Collections.ArrayList _listNames;
        System.Collections.ArrayList _listSize;
        System.Collections.ArrayList _listFormat;
        /// <summary>
        /// Page number and next row to draw, kept across PrintPage calls so a page can continue
        /// where the previous one stopped.
        /// </summary>
        private int _intPageCount = 1;
        private int _intCurentRow = 0;
        /// <summary>
        /// Drawing cursor in the page's Graphics units, moved right across columns and down across
        /// rows.
        /// </summary>
        private float _X = 0;
        private float _Y = 0;
        System.Data.DataView _data;
        /// <summary>
        /// Shared by every DrawString call, so the alignment and trimming set for one cell stay in
        /// effect for the next draw until changed.
        /// </summary>
        System.Drawing.StringFormat _f = new StringFormat();
        System.Drawing.SizeF _sizeDetaiStr;
        System.Drawing.SizeF _sizeHeadarStr;
        System.Drawing.RectangleF _rec;
        string _strPRINT;
        string _strTitle;
        System.Drawing.Font _fontTitle;
        System.Drawing.Font _fontHeadar;
        System.Drawing.Font _fontDetail;
        bool _blnPreview = false;
        bool _CancelPrint = false;
        bool _bolAutoSize = false;
        string _strLogo = "BRAVOVIO Soft ©2008";

        /// <summary>
        /// Inizialize must run before the handlers are attached because it creates the column lists
        /// and copies the default page settings. The preview shares _doc, so showing it also fires
        /// BeginPrint and PrintPage.
        /// </summary>
        public WelvoRa()
        {
            Inizialize();
            _preview.Document = _doc;
            _doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintBravovio);
            _doc.BeginPrint += new System.Drawing.Printing.PrintEventHandler(_doc_BeginPrint);
        }

        /// <summary>
        /// When true, every page overwrites the stored column widths with equal shares of the page
        /// width less twice the left margin.
        /// </summary>
        public bool SetAutoSize
        {
            set
            {
                _bolAutoSize = value;
            }
        }
               
        public string PrinterName
        {
            get { return _strPrinterName; }
            set { _strPrinterName = value; }
        }

        public string Title
        {
            set { _strTitle = value; }
        }

        public System.Data.DataView Data
        {
            set { _data = value; }
        }

        /// <summary>
        /// strField must name a column of the view's table, because rows are read by that name and
        /// GetAligemt looks up its type there. dSize is the column width in the same units as the
        /// page bounds. The empty format makes the value print through ToString.
        /// </summary>
        public void AddColumns(string strField,string strDisplay,double dSize)
        {
            _listField.Add(strField);
            _listNames.Add(strDisplay);
            _listSize.Add(dSize);
            _listFormat.Add("");
        }

        /// <summary>
        /// strFormat is passed to string.Format with the cell value as argument 0, so it is a
        /// composite string such as "{0:N2}". If formatting throws, the raw value is printed.
        /// </summary>
        public void AddColumns(string strField, string strDisplay, double dSize,string strFormat)
        {
            _listField.Add(strField);
            _listNames.Add(strDisplay);
            _listSize.Add(dSize);
            _listFormat.Add(strFormat);
        }

        public void Preview()
        {
            _preview.ShowDialog();
        }

        /// <summary>
        /// Returns without output if the last SetPrinter dialog was cancelled, and shows a message
        /// if no printer name has been set. Exceptions raised by a job are reported in a message
        /// box instead of propagating.
        /// </summary>
        public void Print()
        {
            if (_CancelPrint) return;
            if (_strPrinterName == "")
            {
                MessageBox.Show("Нямате инсталиран принетр !");                
                return;
            }
            if (_blnPreview)
                Preview();
            else
            {
                try
                {
                    // Each iteration runs a whole job of one copy, which fires BeginPrint and
                    // restarts from the first row. SetPrinter's count in Copies is for a print from the preview.
                    _doc.PrinterSettings.Copies = 1;
                    for (int i = 0; i < _intCopyCount; i++)
                    {
                        _doc.Print();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        public bool PrintPreview
        {
            set {_blnPreview = value;}
        }

        /// <summary>
        /// Sizes the preview to the screen's working area and starts the document from the default
        /// printer's page settings, read through a temporary PrintDialog.
        /// </summary>
        private void Inizialize()
        {
            _preview.Bounds = Screen.GetWorkingArea(_preview);
            _preview.FindForm().Text = "Изглед";
            _strPrinterName = "";
            _intCopyCount = 1;
            _fontTitle = new Font("Arial", 10, FontStyle.Bold);
            _fontHeadar = new Font("Arial", 8, FontStyle.Bold);
            _fontDetail = new Font("Arial", 8, FontStyle.Regular);
            _listField = new System.Collections.ArrayList();
            _listNames = new System.Collections.ArrayList();
            _listSize = new System.Collections.ArrayList();
            _listFormat = new System.Collections.ArrayList();
            _X = _dblMarginLeft;
            _Y = _dblMarginTop;
            PrintDialog _p = new PrintDialog();
            _doc.DefaultPageSettings = _p.PrinterSettings.DefaultPageSettings;
            _p.Dispose();
        }

        /// <summary>
        /// Called once per page. Line heights come from measuring "A" in the detail and header
        /// fonts. The title and current time appear only on page 1, and the header band and
        /// captions repeat on every page. PrinterUnitConvert turns display units into hundredths of
        /// a millimetre, so 1 gives about 25, 0.2 gives 5.08, 0.85 gives 21.59 and 0.65 gives
        /// 16.51. Each row therefore advances 16.51 + 5.08 = 21.59, the same as the cell frame
        /// height.
        /// </summary>
        public void PrintBravovio(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.HasMorePages = false;
            _intPageHeigth = e.PageBounds.Height;
            _intPageWidth = e.PageBounds.Width;
            if (_dlbCustommarginLeft > -1)
            {
                _dblMarginLeft = _dlbCustommarginLeft;
                _dblMarginTop = _dlbCustommarginTop;
            }
            else
            {

                _dblMarginLeft = e.MarginBounds.Left;
                _dblMarginTop = e.MarginBounds.Top;
            }
            _sizeDetaiStr = e.Graphics.MeasureString("A", _fontDetail);
            _sizeHeadarStr = e.Graphics.MeasureString("A", _fontHeadar);
            SetAutoSizeField();
            //Print Page Header 
            _Y = _dblMarginTop;
            //Print Titles 
            if (_intPageCount == 1)
            {
                // Centres the title on the full page width, not between the margins.
                _X = (_intPageWidth - e.Graphics.MeasureString(_strTitle, _fontTitle).Width) / 2;
                _f.Alignment = StringAlignment.Near;
                e.Graphics.DrawString(_strTitle, _fontTitle, Brushes.Black, _X, _dblMarginTop, _f);
                e.Graphics.DrawString( System.DateTime.Now.ToString(), _fontHeadar, Brushes.Black, _intPageWidth-_dblMarginLeft - e.Graphics.MeasureString(System.DateTime.Now.ToString(), _fontHeadar).Width, _dblMarginTop+1);
            }

            if (_intPageCount ==1 )
            _Y = _Y + float.Parse(PrinterUnitConvert.
                                    Convert(1, PrinterUnit.Display, PrinterUnit.HundredthsOfAMillimeter).ToString());
            _X = _dblMarginLeft;
            double f;
            // The band spans the printable width under auto size, otherwise the sum of the column
            // widths.
            if (_bolAutoSize)
                f = this._intPageWidth - (_dblMarginLeft * 2);
            else
                f = GetFieldsWidht();

            //Draw rectangle for headers
            e.Graphics.FillRectangle(Brushes.Silver, _dblMarginLeft, _Y,
                              (float)f,
                              PrinterUnitConvert.
                                Convert(1, PrinterUnit.Display,
                                PrinterUnit.HundredthsOfAMillimeter));
            //Print Columns Headers
            for (int i = 0; i < _listField.Count; i++)
            {
                // GetField_X adds the previous column's width, so visiting columns in order walks
                // X across the row. For example, with widths 100 and 150 and margin 25, the
                // columns start at 25, 125 and 275.
                GetField_X(_listField.IndexOf(_listField[i]), ref _X);
                _f.Trimming = StringTrimming.EllipsisCharacter;
                _rec = new RectangleF(_X,
                           _Y,
                          float.Parse(_listSize[i].ToString()),
                          _sizeDetaiStr.Height);
                //Draw Column Headers
                e.Graphics.DrawString(
                       _listNames[i].ToString(),
                       _fontHeadar,
                       Brushes.Black,
                       this._rec,
                       _f);
            }
            System.Drawing.Pen _pen = Pens.Black;
            //Print Gride
            _Y = _Y + PrinterUnitConvert.
                     Convert(1, PrinterUnit.Display, PrinterUnit.HundredthsOfAMillimeter);
            _Y = _Y + (float.Parse(PrinterUnitConvert.
                         Convert(0.2, PrinterUnit.Display,
                         PrinterUnit.HundredthsOfAMillimeter).ToString()));
            float _rectHeigth = float.Parse(PrinterUnitConvert.
                         Convert(0.85, PrinterUnit.Display,
                         PrinterUnit.HundredthsOfAMillimeter).ToString());
            // _intCurentRow is incremented as soon as a row is taken, so after the loop it counts
            // the rows already drawn.
            for (int i = _intCurentRow; i < _data.Count; i++)
            {
                System.Data.DataRowView row = _data[i];
                _intCurentRow++;
                _X = _dblMarginLeft;
                for (int x = 0; x < _listField.Count; x++)
                {
                    GetField_X(_listField.IndexOf(
                                   _listField[x]), ref this._X);
                    _f.Trimming = StringTrimming.EllipsisCharacter;
                    _f.Alignment = GetAligemt(_listField[x].ToString());
                    _rec = new RectangleF(_X,
                           _Y,
                          float.Parse(_listSize[x].ToString()),
                          _sizeDetaiStr.Height);
                    _strPRINT = GetValuePrint(row[_listField[x].ToString()], _listFormat[x].ToString()).ToString();
                    e.Graphics.DrawString(_strPRINT,
                        _fontDetail, Brushes.Black, _rec, _f);
                    // The frame starts 5 units above the text box so the text sits inside it.
                    e.Graphics.DrawRectangle(_pen,_X,_Y-5,float.Parse(_listSize[x].ToString()),
                                  _rectHeigth);
                }
                _X = _dblMarginLeft;
                _Y = _Y + (float.Parse(PrinterUnitConvert.
                         Convert(0.65, PrinterUnit.Display,
                         PrinterUnit.HundredthsOfAMillimeter).ToString()));
                _Y = _Y + (float.Parse(PrinterUnitConvert.
                         Convert(0.2, PrinterUnit.Display,
                         PrinterUnit.HundredthsOfAMillimeter).ToString()));

                // The page ends once the next row would reach the footer band, which is two
                // header-font line heights above the bottom margin, and rows are left. HasMorePages
                // asks for another PrintPage call, and the early return leaves _intCurentRow
                // pointing at the first row not yet drawn, so the next page resumes there.
                if (_Y >= _intPageHeigth - (_dblMarginTop + (_sizeHeadarStr.Height * 2)) && _intCurentRow < _data.Count)
                {
                    _Y = _dblMarginTop;
                    e.HasMorePages = true;
                    e.Graphics.DrawString(_intPageCount.ToString(), _fontHeadar, Brushes.Black
                                              , _dblMarginLeft, _intPageHeigth - _dblMarginTop - (_sizeHeadarStr.Height));
                    e.Graphics.DrawString(_strLogo, _fontHeadar, Brushes.Black
                                              , _intPageWidth - e.Graphics.MeasureString(_strLogo, _fontDetail).Width-_dblMarginLeft, _intPageHeigth - _dblMarginTop - (_sizeHeadarStr.Height));
                    _intPageCount++;
                    return;
                }
            }
            // Reached when every row fits on this page, so the footer is drawn and no further page
            // is requested.
            e.Graphics.DrawString(_intPageCount.ToString(), _fontHeadar, Brushes.Black
                                          , _dblMarginLeft, _intPageHeigth - _dblMarginTop - (_sizeHeadarStr.Height));
            e.Graphics.DrawString(_strLogo, _fontHeadar, Brushes.Black
                                          , _intPageWidth - e.Graphics.MeasureString(_strLogo, _fontDetail).Width-_dblMarginLeft, _intPageHeigth - _dblMarginTop - (_sizeHeadarStr.Height));
            e.HasMorePages = false;
        }

        /// <summary>
        /// Column 0 starts at the left margin. Any other column moves X right by the width of the
        /// column before it, so callers must reset X to the margin at the start of each row.
        /// </summary>
        private void GetField_X(int intI, ref float X)
        {
            if (intI == 0) return;
            X = X + float.Parse(_listSize[intI - 1].ToString());
        }

        private float GetFieldsWidht()
        {
            float _width = 0;
            for (int i = 0; i < _listSize.Count; i++)
            {
                _width = _width + float.Parse(_listSize[i].ToString());
            }
            return _width;
        }

        /// <summary>
        /// Numeric columns are right-aligned and all others left-aligned. The type is read from the
        /// view's underlying table.
        /// </summary>
        private StringAlignment GetAligemt(string strCol)
        {
            Type colType = this._data.Table.Columns[strCol].DataType;
            if (colType == typeof(System.Int32) ||
                colType == typeof(System.Int16) ||
                colType == typeof(System.Int32) ||
                colType == typeof(System.Int64) ||
                colType == typeof(System.Decimal) ||
                colType == typeof(System.Single) ||
                colType == typeof(System.Double) )  
                return StringAlignment.Far;
            else
                return StringAlignment.Near;
        }

        /// <summary>
        /// Overwrites _listSize itself, so widths passed to AddColumns are lost once auto size
        /// runs. For example, a page 850 wide with margin 25 and 4 columns gives each column (850 -
        /// 50) / 4 = 200.
        /// </summary>
        private void SetAutoSizeField()
        {
            if (_bolAutoSize)
            {
                double _newSize = (this._intPageWidth - (this._dblMarginLeft * 2)) / _listSize.Count;
                for (int i = 0; i < _listSize.Count; i++)
                {
                    _listSize[i] = _newSize;
                }
            }
        }
        /// <summary>
        /// For a database null, the cell arrives as DBNull, whose ToString is empty, so the cell
        /// prints blank. On a formatting error the original object is returned and the caller calls
        /// ToString on it.
        /// </summary>
        private object GetValuePrint(object Val, string strFormat )
        {
            try
            {
                if (strFormat != "")
                {
                    return string.Format(strFormat, Val);
                }
                else
                {
                    return (Val.ToString());
                }
            }
            catch
            {
                return Val;
            }



        }
        
        /// <summary>
        /// Resets paging state at the start of each job or preview render. Without this, a print
        /// after a preview would begin past the last row and draw no rows.
        /// </summary>
        private void _doc_BeginPrint(object o, PrintEventArgs e)
        {
            if (e.Cancel) return;
            _intPageCount = 1;
            _intCurentRow = 0;
        }

        /// <summary>
        /// Pass -1 for the left value to go back to the printer's own margins.
        /// </summary>
        public void SetMargins(float dblLeft, float dblTop)
        {
            _dlbCustommarginLeft = dblLeft;
            _dlbCustommarginTop = dblTop;
        }

        /// <summary>
        /// Builds a modal dialog for the printer, copy count, preview flag and orientation. OK
        /// applies the choices to _doc and the fields read by Print, and Cancel sets _CancelPrint
        /// so Print returns without output. The copy selector has the control's default range of 0
        /// to 100, and a count of 0 is raised to 1. ReadOnly allows changes only through the
        /// arrows.
        /// </summary>
        public void SetPrinter()
        {
            Form _frm = new Form();
            _frm.Text = "Избор на принтер";
            _frm.FormBorderStyle = FormBorderStyle.FixedDialog;
            _frm.ControlBox = false;
            _frm.MaximizeBox = false;
            _frm.MinimizeBox = false;
            _frm.ShowInTaskbar = false;
            _frm.StartPosition = FormStartPosition.CenterParent;
            _frm.ClientSize = new Size(240, 130);

            Label _label1 = new Label();
            _label1.Parent = _frm;
            _label1.Text = "Принтер:";
            _label1.Location = new Point(8, 15);
            _label1.AutoSize = true;

            ComboBox _combo = new ComboBox();
            _combo.Parent = _frm;
            _combo.Location = new Point(62, 8);
            _combo.Size = new Size(170, 8);
            _combo.DropDownStyle = ComboBoxStyle.DropDownList;

            // The list is filled with installed printer names, and the document's current printer
            // is shown as the selection when it is the default printer.
            for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
            {
                _combo.Items.Add(PrinterSettings.InstalledPrinters[i]);
                if (_doc.PrinterSettings.IsDefaultPrinter)
                {
                    _combo.Text = _doc.PrinterSettings.PrinterName;
                }
            }
            CheckBox _chbox = new CheckBox();
            _chbox.Parent = _frm;
            _chbox.Location = new Point(62, 40 + 6);
            _chbox.Text = "Преглед";
            _chbox.AutoSize = true;

            Label _label2 = new Label();
            _label2.Parent = _frm;
            _label2.Location = new Point(150, 40 + 8);
            _label2.Text = "Копия:";
            _label2.AutoSize = true;

            NumericUpDown _nudown = new NumericUpDown();
            _nudown.Parent = _frm;
            _nudown.Location = new Point(192, 40);
            _nudown.Width = 40;
            _nudown.Value = 1;
            _nudown.ReadOnly = true;

            RadioButton _rb1 = new RadioButton();
            _rb1.Parent = _frm;
            _rb1.Location = new Point(140, 70);
            _rb1.Text = "Вертикално";
            _rb1.Checked = true;

            RadioButton _rb2 = new RadioButton();
            _rb2.Parent = _frm;
            _rb2.Location = new Point(14, 70);
            _rb2.Text = "Хоризонтално";

            Button _button1 = new Button();
            _button1.Parent = _frm;
            _button1.Text = "Да";
            _button1.Location = new Point(60, 100);
            _button1.Size = new Size(52, 22);
            _button1.DialogResult = DialogResult.OK;
            _frm.AcceptButton = _button1;

            Button _button2 = new Button();
            _button2.Parent = _frm;
            _button2.Text = "Отказ";
            _button2.Location = new Point(142, 100);
            _button2.Size = _button1.Size;
            _button2.DialogResult = DialogResult.Cancel;
            _frm.CancelButton = _button2;
            if (_frm.ShowDialog() == DialogResult.OK)
            {
                _CancelPrint = false;
                _strPrinterName = _combo.Text;
                _doc.PrinterSettings.PrinterName = _strPrinterName;
                _intCopyCount = short.Parse( _nudown.Value.ToString());
                _doc.PrinterSettings.Copies = short.Parse(_intCopyCount.ToString());
                if (_intCopyCount == 0) _intCopyCount = 1;
                _blnPreview = _chbox.Checked;
                // The landscape choice goes into the default page settings, so every page of later
                // jobs uses it.
                _doc.DefaultPageSettings.Landscape = _rb2.Checked;
            }
            else
                _CancelPrint = true;

            _frm.Dispose();
        }
        //Destructor
        ~WelvoRa()
        {
            // Releases the print document, fonts and string format when the object is finalized.
            _doc.Dispose();
            _preview = null;
            _strPrinterName = "";
            _intCopyCount = 1;
            _fontTitle.Dispose();
            _fontHeadar.Dispose();
            _fontDetail.Dispose();
            _listField = null;
            _listNames = null;
            _listSize = null;
            _listFormat = null;
            _intPageCount = 1;
            _intCurentRow = 0;
            _f.Dispose();
        }
    }
}
