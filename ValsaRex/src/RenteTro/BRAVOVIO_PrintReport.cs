/*
 * Prints or previews a banded report. The page geometry and section layouts come from a file read
 * through bridaRel, and rows come from a DataTable. Each PrintPage event works down the page
 * through title, header, detail rows, a closing section and the footer. The constructor does all
 * the work: it configures the PrintDocument, then either shows a modal preview or prints copyCount
 * times, and disposes everything before returning. State that carries across pages, such as the
 * row cursor, page number and end-of-detail flag, lives in fields that BeginPrint resets, so every
 * run starts at row 0.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Xml.Serialization;
using System.Data;
using bridaRel;
using ValsaRex;
using BravoVex;
using RallaRio;
using LorviLor;
using BelraDor;
using DrareZa;

namespace RenteTro
{
	public class BRAVOVIO_PrintReport
		{
  		private string strBRAVOVIO_Logo = "© 2008 Contoso Reports - www.contoso-reports.example";
		//--------- Object ---------------
		private  bravovio_pageStruct _PAGE;
		/// <summary>
		/// Section layouts; a null band Height means that band is absent and is skipped.
		/// </summary>
		private   DetailsPage    _PAGE_STRUCT ;
		private DataTable _table;	
		private PrintPreviewDialog _preview = new PrintPreviewDialog();
		private PrintDocument _doc = new PrintDocument();
		//--------- Object ---------------
		private float _PAGE_HEIGHT;
		private float _PAGE_WIDTH;
		private int _MARGIN_LEFT;
		private int _MARGIN_RIGHT;
		private int _MARGIN_TOP;
		private int _MARGIN_BOTTOM;
		private int _X;
		private int _Y;
		private float _PAGE_BOTTOM;
		//--------- Object ---------------
		private int _iCurrentRow;
		private int _iNumberPage;
		/// <summary>
		/// Heights are parsed once in the constructor and used to reserve room when deciding page
		/// breaks.
		/// </summary>
		private int _FOOTR_HEIGHT;
		private	int	_FINALDETAIL_HEIGHT;
		private	int	_DETAIL_HEIGHT;
		private int _HEDAR_HEIGHT;
		private int _TITLE_HEIGHT;
		//--------- Object ---------------
 		DataRow _R;
		/// <summary>
		/// Set once every row is printed, so later pages skip details and the closing section can
		/// print.
		/// </summary>
		private bool bolEndDetail;      
		//-----------------------------------    
	
		public BRAVOVIO_PrintReport(string strFilePath, 
		        bool bolPreview, 
			    string PrinterName, 
				int copyCount, 
				bool bolHorizontal, 
				DataTable table)
		{
		bridaRel.bridaRel _setings = new bridaRel.bridaRel();
		_PAGE = _setings.GetPageProperty(strFilePath);
		_PAGE_STRUCT = _setings.GetDetaiPage();  
		// Height is an object, so it is parsed through its text and must hold an integer.
		if (_PAGE_STRUCT.title.Height !=null) _TITLE_HEIGHT  =  int.Parse(_PAGE_STRUCT.title.Height.ToString());
		if (_PAGE_STRUCT.hedar.Height !=null) _HEDAR_HEIGHT  =  int.Parse(_PAGE_STRUCT.hedar.Height.ToString());
		if (_PAGE_STRUCT.detail.Height !=null) _DETAIL_HEIGHT  =  int.Parse(_PAGE_STRUCT.detail.Height.ToString());
		if (_PAGE_STRUCT.final.Height !=null) _FINALDETAIL_HEIGHT  =  int.Parse(_PAGE_STRUCT.final.Height.ToString());
		if (_PAGE_STRUCT.footer.Height!=null) _FOOTR_HEIGHT  =  int.Parse(_PAGE_STRUCT.footer.Height.ToString());
		// A null table becomes a one-row table with no columns, so the detail band still prints
		// once.
		if (table != null) _table = table;
		else 
			{
			_table = new DataTable();
			_table.Rows.Add(_table.NewRow());
			}
		PrintDialog d = new PrintDialog();
		// Page settings start from the default printer's settings, and then the printer name and
		// orientation are overwritten.
		_doc.DefaultPageSettings = d.PrinterSettings.DefaultPageSettings;
		_doc.PrinterSettings.PrinterName = PrinterName;
		_doc.DefaultPageSettings.Landscape = bolHorizontal;
		_doc.BeginPrint += new PrintEventHandler(_doc_BeginPrint);
		_doc.PrintPage += new PrintPageEventHandler(_doc_PrintPage);
		if (bolPreview ==true)
			{
			PreviewReport();
			}
		else if (bolPreview ==false)
			{
			// Each Print call raises BeginPrint, so every copy restarts from the first row.
			for (int i =0;i<copyCount;i++)
				{
				_doc.Print();
				}
			}	
		
		d.Dispose();
		// ShowDialog is modal, so the preview has finished before disposal.
		_preview.Dispose();
		_doc.Dispose();
	 	}
	  	private void _doc_BeginPrint(object o, PrintEventArgs e)
			{
			if (e.Cancel == true) return;
			_iNumberPage = 0;
			_iCurrentRow = 0;
			bolEndDetail = false;
			}
  		private void PreviewReport()
			{
		   	_preview.Text = "Изглед";
			_preview.Bounds = Screen.GetWorkingArea(_preview);
			_preview.Document = _doc;
			_preview.ShowDialog();
			}
		private void _doc_PrintPage(object o, PrintPageEventArgs e)
			{   
			e.HasMorePages = false;
			// Millimetres times dpi over 25.4 gives pixels, and dividing by dpi times 0.01 gives
			// hundredths of an inch, so dpi cancels out to mm / 0.254. For example, 297 mm becomes
			// about 1169.3.
			_PAGE_HEIGHT   = _PAGE.PageHeight 	* e.Graphics.DpiY /25.4F /(e.Graphics.DpiY *0.01F);
			_PAGE_WIDTH    = _PAGE.PageWidth 	* e.Graphics.DpiX /25.4F /(e.Graphics.DpiX *0.01F);		
			_MARGIN_TOP    = System.Convert.ToInt32(_PAGE.margin.Top * e.Graphics.DpiY /25.4F /(e.Graphics.DpiY *0.01F));
			_MARGIN_BOTTOM = System.Convert.ToInt32(_PAGE.margin.Bottom *e.Graphics.DpiY /25.4F /(e.Graphics.DpiY *0.01F));
			_MARGIN_LEFT   = System.Convert.ToInt32(_PAGE.margin.Left*e.Graphics.DpiX /25.4F /(e.Graphics.DpiX *0.01F));
			_MARGIN_RIGHT  = System.Convert.ToInt32(_PAGE.margin.Right * e.Graphics.DpiX /25.4F /(e.Graphics.DpiX *0.01F));		
			// Bottom of the usable area, above the bottom margin; sections and the footer are
			// placed against it.
			_PAGE_BOTTOM = _PAGE_HEIGHT - _MARGIN_BOTTOM;
			_X = _MARGIN_LEFT;  _Y = _MARGIN_TOP;
			//------------------------------------
			paintTitle(e);
			// A title that leaves no room for the header ends its page.
			if (e.HasMorePages) { paintFooter(e); return; }
			paintHeadar(e);
			paintDetail(e);
			paintDetailFinal(e);
			// A page that ends the report has not counted itself yet.
			if (e.HasMorePages == false) _iNumberPage ++;
			paintFooter(e);
			}
 		private void paintTitle(PrintPageEventArgs e)
			 { 
			// The title prints only on the first page; on later pages its height is zeroed.
			if (_iNumberPage >0)
				{
				_TITLE_HEIGHT=0;
				return;
				}	
			if (_PAGE_STRUCT.title.Height==null)  return;
			_R = FirstRow();
			paintComponent(_PAGE_STRUCT.title, _R, e);
			_Y = _Y + int.Parse(_PAGE_STRUCT.title.Height.ToString());
			// The header must fit below the title, or the page ends.
			if (_Y >= (_PAGE_BOTTOM - _HEDAR_HEIGHT))
				{
				_Y =_MARGIN_TOP;
				e.HasMorePages = true;
				_iNumberPage ++;
				return;
				}
			e.HasMorePages = false;
			} 		  
		private void paintHeadar(PrintPageEventArgs e)
			{
			 if (_PAGE_STRUCT.hedar.Height ==null)return;
			 _R = FirstRow();
			 paintComponent(_PAGE_STRUCT.hedar, _R, e);
			 _Y = _Y + int.Parse(_PAGE_STRUCT.hedar.Height.ToString());
			} 		
 
   		private void paintDetail(PrintPageEventArgs e)
			{
			if (_PAGE_STRUCT.detail.Height ==null) return;
			if (bolEndDetail == true) return;
			// Mirrors _iCurrentRow as the index of the row being drawn.
			int _numberRow = _iCurrentRow;
			while (_iCurrentRow < _table.Rows.Count)
				{
				_R = _table.Rows[_numberRow];
				_iCurrentRow ++;
				paintComponent(_PAGE_STRUCT.detail, _R, e);
				_Y = _Y + int.Parse(_PAGE_STRUCT.detail.Height.ToString());
				// A page break happens once there is no room for another detail band plus the
				// footer. For example, with a bottom of 1150, detail 20 and footer 40, the break
				// comes when _Y reaches 1090. The row just drawn is already counted.
				if (_Y >= (_PAGE_BOTTOM - _DETAIL_HEIGHT  - _FOOTR_HEIGHT))
					{
					_Y =_MARGIN_TOP;
					e.HasMorePages = true;
					_iNumberPage ++;
					return;
					}  
				_numberRow++;
				}
			bolEndDetail = true;
			e.HasMorePages = false;
			}
		private void paintFooter(PrintPageEventArgs e)
			{
			Font f = new Font(FontFamily.GenericSansSerif.Name, 9, FontStyle.Regular);
			// The fixed text is right-aligned to the right margin and drawn starting at
			// _PAGE_BOTTOM, inside the bottom margin.
			e.Graphics.DrawString(strBRAVOVIO_Logo, f, Brushes.Black,
			(_PAGE_WIDTH - _MARGIN_RIGHT - e.Graphics.MeasureString(strBRAVOVIO_Logo,f).Width) , _PAGE_BOTTOM)
		   ;
			f.Dispose();
			if (_PAGE_STRUCT.footer.Height ==null) return;
			_R = FirstRow();	
			// The footer is anchored to the page bottom, whatever _Y has reached.
			_Y = System.Convert.ToInt16((_PAGE_BOTTOM - _FOOTR_HEIGHT) );
			paintComponent(_PAGE_STRUCT.footer, _R, e);
			} 		
		private void paintDetailFinal(PrintPageEventArgs e)
			{
			if (_PAGE_STRUCT.final.Height == null)return;
			if(bolEndDetail ==false)return;
			// If the closing band does not fit, it moves to the next page. BeginPrint does not run
			// again, so bolEndDetail stays true and that page skips the details.
			if (_Y >= (_PAGE_BOTTOM -_FINALDETAIL_HEIGHT - _FOOTR_HEIGHT))
				{
				_Y =_MARGIN_TOP;
				e.HasMorePages = true;
				_iNumberPage ++;
				return;
				}
			_R = FirstRow(); // current row write data form FIRST RECORD 
			paintComponent(_PAGE_STRUCT.final, _R, e);
			_Y = _Y + int.Parse(_PAGE_STRUCT.final.Height.ToString());
			e.HasMorePages = false;
			}	
	   	private void paintComponent(DetailsPage._Height detal, DataRow r, PrintPageEventArgs e)
        	{
			if (detal.Height==null)return;
            // Components are painted from last to first. The checkbox is tested first because it
            // is also a bravovio_baseDraw.
            for (int i = detal._component.Count - 1; i >= 0; i--)
				{
				if (detal._component[i] is bravovio_drawCheckBox)// chekBox
					{
					string s = (detal._component[i] as bravovio_drawCheckBox).FieldName;
					bool bol = false; 
					if  (s != "" && s!=null)
						{
						// A value that does not parse leaves the tick off. Parsing accepts "True"
						// and "False" in any case.
						bool.TryParse(r[s].ToString(), out bol);
						(detal._component[i] as bravovio_drawCheckBox)._paintCurrent_(e, _X, _Y, bol);
						}
					else (detal._component[i] as bravovio_drawCheckBox)._paintCurrent_(e, _X, _Y, (detal._component[i] as bravovio_drawCheckBox).Checked);
					}				
				else if (detal._component[i] is bravovio_baseDraw)
					{
					string s = (detal._component[i] as bravovio_Shape).Field;
 					if (s !="" && s!=null)
						{
						bool bol = true; 
						// A failed parse sets bol to false, so an unparseable value hides the
						// shape. VisiblePaint stays on the component afterwards.
						bool.TryParse(r[s].ToString(), out bol);
 						(detal._component[i] as bravovio_Shape).VisiblePaint = bol;
						}
					(detal._component[i] as bravovio_baseDraw)._paintCurrent(e, _X, _Y);// shape
					}
				else if (detal._component[i] is bravovio_DrawText)// label
					{
					string s = (detal._component[i] as bravovio_DrawText).FieldName;
					string text ="";
					if  (s != "" && s!=null)
						{
						if ((detal._component[i] as bravovio_DrawText).SumField ==true)
							{
							// Totals the column across all rows, not only the current one.
							text = SumField(s);
							}
						else text = r[s].ToString();
						if ((detal._component[i] as bravovio_DrawText).FormatString != "")
							{
							decimal D= 0; 
							// Text that does not parse as a number is formatted as 0.
							decimal.TryParse(text, out D);
							text = string.Format((detal._component[i]  as bravovio_DrawText).FormatString, D);
							} 						
						(detal._component[i] as bravovio_DrawText)._paintCurrent(e, _X, _Y, text);
						}
					else 
						{
						// A page-number field gets the number of the page being printed.
						if(detal._component[i] as bravovio_DrawDateTime !=null 
						&& (detal._component[i] as bravovio_DrawDateTime).TypText  ==bravovio_DrawDateTime.TypeText.bravovioNumberPage)
							{
							(detal._component[i]  as bravovio_DrawDateTime).Text = _iNumberPage.ToString();
							}
   						(detal._component[i] as bravovio_DrawText)._paintCurrent(e, _X, _Y, (detal._component[i]  as bravovio_DrawText).Text);
						}
					} 
				else if (detal._component[i] is bravovio_DrawLine)
					{
					(detal._component[i] as bravovio_DrawLine)._paintCurrent(e, _X, _Y);
					} 				
				}
			}
		/// <summary>
		/// The row the title, header, closing and footer sections read: the first one, or an empty
		/// one when the table has no rows.
		/// </summary>
		private DataRow FirstRow()
			{
			return _table.Rows.Count > 0 ? _table.Rows[0] : _table.NewRow();
			}
		/// <summary>
		/// Values that do not parse add 0. For example, "2", "x" and "3" give "5".
		/// </summary>
		private string SumField(string strField)
			{
			decimal _Value = 0;
			decimal _Sum = 0;
			foreach(DataRow R  in _table.Rows)
				{
				decimal.TryParse(R[strField].ToString(), out _Value) ;
				_Sum += _Value;
				}
			return _Sum.ToString();
			}
		}// end class
	} // and namespace
