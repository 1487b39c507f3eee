/*
 * A Windows Forms control shows a text string inside a rectangle with optional borders, and the
 * user can drag and resize it with the mouse. It paints itself on screen through its Paint
 * handler. _paintCurrent draws the same layout onto a printed page at a given offset, using
 * supplied data in place of Text. A subclass fills the text from a stored date and time or with a
 * page-number value. Two structs carry per-section heights and page size with margins.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
namespace BelraDor
{
	/// <summary>
	/// Mouse handlers share the drag and resize flags and the anchor point p. Both the screen and
	/// print paint paths read the same border, alignment and autosize settings.
	/// </summary>
	public class bravovio_DrawText:System.Windows.Forms.Control
	{
		/// <summary>
		/// Only _paintCurrent reads this flag. On screen the control's own BackColor shows as the
		/// background.
		/// </summary>
		protected bool _bolFillRegion=true;
		/// <summary>
		/// Set by baseMouseDown when a drag starts and cleared by baseMouseUp.
		/// </summary>
		protected bool _bol_muve;
		/// <summary>
		/// Set by baseMouseDown only when baseMouseMove has already switched the cursor to a resize
		/// cursor.
		/// </summary>
		protected bool _bol_resize;
		protected	bool _bolLineRigth;
		protected	bool _bolLineLeft;
		protected	bool _bolLineTop;
		protected	bool _bolLineBottom;
		protected bool _bolSeparatedText;
		protected bool _bolAutoSize;
		protected bool _bolSumField;
		protected System.Drawing.StringAlignment _strAligment;
		protected System.Drawing.StringAlignment _strLineAligment;
		protected string _strFormatString="";
		/// <summary>
		/// A single StringFormat is reused by both paint paths, which copy the two alignment fields
		/// into it just before each DrawString.
		/// </summary>
		protected StringFormat _strFormat = new StringFormat();
		private string strFieldName;
		/// <summary>
		/// Pointer position in client coordinates at mouse-down, used as the drag anchor.
		/// </summary>
		public _dPoint p = new _dPoint();
		public struct _dPoint
		{
			public int	X;  
			public int	Y;  
		}
		SolidBrush drawBrush = new SolidBrush(Color.Black); 
		public Pen _pen = new Pen(Color.Black);
		/// <summary>
		/// Recreated on every focused paint so the hatch uses the current BackColor.
		/// </summary>
		HatchBrush _focusBruch= new HatchBrush(HatchStyle.Percent90, Color.White);
		/// <summary>
		/// Parent is assigned near the end, which adds the control to the parent's Controls. Enter
		/// and Leave share one handler, so the focus hatch is drawn or removed on both.
		/// </summary>
		public bravovio_DrawText(Control parent) : base()
		{
			Left=0;Top=0;Width=60;Height=20;
			_pen.Width=1;
			_pen.EndCap=System.Drawing.Drawing2D.LineCap.Round;
			Font = new Font("Arial", 8.5f, FontStyle.Regular );
			Text="Текст";
			this.MouseDown+=new System.Windows.Forms.MouseEventHandler(baseMouseDown);
			this.MouseMove += new MouseEventHandler(baseMouseMove);
			this.MouseUp+=new System.Windows.Forms.MouseEventHandler(this.baseMouseUp);
			this.Paint += new PaintEventHandler(basePaint);
			this.Enter+=new EventHandler(_Enter);
			this.Leave+=new EventHandler(_Enter);
			this.BackColor=Color.White;
			this.Parent=parent;
			this.BringToFront();
		}
		/// <summary>
		/// Copies every visible setting and offsets the copy by 10 px right and down, so it does
		/// not cover the source exactly.
		/// </summary>
		public bravovio_DrawText(bravovio_DrawText _s)
		{
			Left=_s.Left+10;Top=_s.Top+10;Width=_s.Width;Height=_s.Height;
			_pen.Width=_s.LineWidth;
			_pen.EndCap=System.Drawing.Drawing2D.LineCap.Round;
			Text=_s.Text;
			Font=_s.Font;
			this.MouseDown+=new System.Windows.Forms.MouseEventHandler(baseMouseDown);
			this.MouseMove += new MouseEventHandler(this.baseMouseMove);
			this.MouseUp+=new System.Windows.Forms.MouseEventHandler(this.baseMouseUp);
			this.Paint += new PaintEventHandler(basePaint);
			this.Enter+=new EventHandler(this._Enter);
			this.Leave+=new EventHandler(this._Enter);
			this.Parent=_s.Parent;
			this.AutoSizeText=_s.AutoSizeText;
			this.FillRegion=_s.FillRegion;
			this.BackColor=_s.BackColor;
			this.ColorText=_s.ColorText;
			this.LeftLine=_s.LeftLine;
			this.TopLine=_s.TopLine;
			this.RightLine=_s.RightLine;
			this.BottomLine=_s.BottomLine;
			this.LineWidth=_s.LineWidth;
			this.LineColor=_s.LineColor;
			this.TextAligment=_s.TextAligment;
			this.LineAligment=_s.LineAligment;
			this.SeparatedText=_s.SeparatedText;
			this.FieldName=_s.FieldName;
			this.SumField=_s.SumField;
			this.FormatString=_s.FormatString;
		}
		#region Funtchion LoadPageSetting
		/// <summary>
		/// Matches the enum member names "Center", "Far" and "Near". Any other string, including
		/// null, yields Near.
		/// </summary>
		public System.Drawing.StringAlignment FromString(string Name)
		{
			if(Name==StringAlignment.Center.ToString()){return StringAlignment.Center;}
			if(Name==StringAlignment.Far.ToString()){return StringAlignment.Far;}
			if(Name==StringAlignment.Near.ToString()){return StringAlignment.Near;}
			return StringAlignment.Near;
		}

		#endregion
		#region Funtchion Paint
		/// <summary>
		/// X and Y shift the control's Location onto the page. With autosize, width is measured for
		/// strData plus one extra "A", which gives a character of slack, and height for strData
		/// alone. Both go through Convert.ToInt16, so sizes beyond the Int16 range throw.
		/// </summary>
		public void _paintCurrent(PrintPageEventArgs p,int X,int Y,string strData)
		{
			Rectangle c;
			c= (!this._bolAutoSize)?(new Rectangle(this.Location.X+X,this.Location.Y+Y,this.Width,this.Height)):(new Rectangle(this.Location.X+X,this.Location.Y+Y,Convert.ToInt16(p.Graphics.MeasureString(strData+"A",this.Font).Width),Convert.ToInt16(p.Graphics.MeasureString(strData,this.Font).Height)));
			SolidBrush s = new SolidBrush(this.BackColor);

			if(this._bolFillRegion){p.Graphics.FillRectangle(s,c);}
			s.Dispose();
			if(!this._bolSeparatedText)
			{
				_strFormat.Alignment = this._strAligment;
				_strFormat.LineAlignment = this._strLineAligment;
				p.Graphics.DrawString(strData,this.Font,this.drawBrush,c,_strFormat);
			}

			if(this._bolLineLeft){p.Graphics.DrawLine(_pen,c.X,c.Y,c.X,c.Y+c.Height);}
			if(this._bolLineRigth){p.Graphics.DrawLine(_pen,c.X+c.Width,c.Y,c.Width+c.X,c.Y+c.Height);}
			if(this._bolLineTop){p.Graphics.DrawLine(_pen,c.X,c.Y,c.X+c.Width,c.Y);}
			if(this._bolLineBottom){p.Graphics.DrawLine(_pen,c.X,c.Y+c.Height,c.Width+c.X,c.Height+c.Y);}

			if(this._bolSeparatedText)
			{
				// Borders are already drawn at this point. The early return only skips the
				// per-character pass and avoids dividing by zero below.
				if(strData.Length==0){return;}
				SizeF str = p.Graphics.MeasureString(Text,this.Font);float strH=str.Height;
				// this.Width/L is integer division, so the cell width is truncated. For example,
				// Width 60 and 7 characters give cells of 8 px, with each glyph placed a third of
				// a cell in.
				int L = strData.Length; float SizeSym = this.Width/L;
				for(int i=0; i<L; i++)
				{
					p.Graphics.DrawString(strData[i].ToString(),this.Font,this.drawBrush,c.X+SizeSym*i+SizeSym/3, c.Y+(this.Height-strH)/2);
					// Cell dividers appear only when the left border is on, and never before the
					// first cell.
					if(this._bolLineLeft && i>0){p.Graphics.DrawLine(_pen,c.X+SizeSym*i+1,c.Y+1,c.X+SizeSym*i+1,c.Y+this.ClientRectangle.Height);}
				}
			}
        }
		/// <summary>
		/// When autosize is on, the handler resizes the control to the measured text during the
		/// paint itself. Borders are drawn 2 px inside the right and bottom client edges.
		/// </summary>
		private void basePaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Rectangle s,rec;
			if(this.Focused)
			{
				s = this.ClientRectangle;
				s.Inflate(-3,-3);
				_focusBruch.Dispose();
				_focusBruch = new HatchBrush(HatchStyle.Percent90,this.BackColor);
				// While focused, a hatch in the back colour fills the client area inset by 3 px on
				// each side.
				e.Graphics.FillRectangle(_focusBruch,s);
			}
			if(!_bolAutoSize)
			{
				rec = this.ClientRectangle;
			}
			else
			{
				rec = new Rectangle(0,0,Convert.ToInt16(e.Graphics.MeasureString(this.Text+"A",this.Font).Width),Convert.ToInt16(e.Graphics.MeasureString(this.Text,this.Font).Height));
				this.Height=rec.Height;
				this.Width=rec.Width;
			}
			// This is the negative half of the pen width, rounded by Convert.ToInt32 to even.
			// Width 1 gives -0.5, which becomes 0, while width 3 gives -1.5, which becomes -2. The
			// result shrinks the text rectangle so the text clears the borders.
			int lineWidth = Convert.ToInt32(_pen.Width*-1/2);
			
			if(!this._bolSeparatedText)
			{
				rec.Inflate(lineWidth,lineWidth);
				_strFormat.Alignment = this._strAligment;
				_strFormat.LineAlignment = this._strLineAligment;
				e.Graphics.DrawString(this.Text,this.Font,this.drawBrush,rec,_strFormat);
			}

			if(this._bolLineLeft){e.Graphics.DrawLine(_pen,0,0,0,this.ClientRectangle.Height-2);}
			if(this._bolLineRigth){e.Graphics.DrawLine(_pen,this.ClientRectangle.Width-2,0,this.ClientRectangle.Width-2,this.ClientRectangle.Height-2);}
			if(this._bolLineTop){e.Graphics.DrawLine(_pen,0,0,this.ClientRectangle.Width-2,0);}
			if(this._bolLineBottom){e.Graphics.DrawLine(_pen,0,this.ClientRectangle.Height-2,this.ClientRectangle.Width-2,this.ClientRectangle.Height-2);}

			if(this._bolSeparatedText)
			{
				if(this.Text.Length==0){return;}
				SizeF str = e.Graphics.MeasureString(Text,this.Font);float strH=str.Height;
				int L = Text.Length; float SizeSym = this.Width/L;
				for(int i=0; i<L; i++)
				{						
					e.Graphics.DrawString(Text[i].ToString(),this.Font,this.drawBrush,SizeSym*i+SizeSym/3, (this.Height-strH)/2);
					if(this._bolLineLeft && i>0){e.Graphics.DrawLine(_pen,SizeSym*i+1,0,SizeSym*i+1,this.ClientRectangle.Height-2);}
				}
			}
        }
		/// <summary>
		/// Refresh repaints at once, so the focus hatch follows focus changes.
		/// </summary>
		private void _Enter(object o ,System.EventArgs e)
		{
			this.Refresh();
		}
		#endregion
		#region Funtchion Event
		/// <summary>
		/// The resize cursor is set by baseMouseMove as the pointer nears an edge. So pressing
		/// there starts a resize, and pressing anywhere else starts a move. Focus raises Enter,
		/// which repaints the hatch.
		/// </summary>
		private void baseMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.Cursor==Cursors.SizeNS || this.Cursor==Cursors.SizeWE){this._bol_resize=true;}
			if(!this._bol_resize)
			{
				_bol_muve=true;
				p.X = e.X; 
				p.Y = e.Y;    
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeAll;
			}
			this.Focus();
		}
		private void baseMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{   
			if (this._bol_muve)
			{
				// The control moves by the pointer's offset from the anchor. Because e is in
				// client coordinates of the moving control, the anchor stays under the pointer.
				// Anchor (5,5) with the pointer at (8,6) moves the control 3 right and 1 down.
				this.Left = this.Left + e.X -this.p.X; 
				this.Top = this.Top + e.Y - this.p.Y; 
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeAll;
			}        
			if (!this._bol_muve)
			{
				// The bottom band is tested first, so at the bottom-right corner the cursor
				// becomes SizeNS.
				if(e.Y>=(this.Height-10) && e.Y<=(this.Height+10)){ this.Cursor=Cursors.SizeNS;}
				else
					if(e.X>=(this.Width-10) && e.X<=(this.Width+10)){ this.Cursor=Cursors.SizeWE;}
					else
						if(e.X!=this.Width || e.Y!=this.Height){ this.Cursor=Cursors.Default;}
			}

			// This branch runs after the cursor check. Height follows e.Y, which keeps the pointer
			// inside the bottom band and so keeps the cursor at SizeNS.
			if(this._bol_resize  && this.Cursor == Cursors.SizeNS)
			{
				// Pointer positions below 10 px are ignored, so the control is never resized
				// smaller than 10 px this way.
				if(e.Y<10){return;}
				this.Height=e.Y;
				this.Refresh();
			}
			if(this._bol_resize  && this.Cursor == Cursors.SizeWE)
			{
				if(e.X<10){return;}
				this.Width=e.X;
				this.Refresh();
			}
	
		}
		/// <summary>
		/// Releasing the button ends both a move and a resize. The cursor shape is left for the
		/// next mouse move to update.
		/// </summary>
		private void baseMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_bol_muve=false;
			_bol_resize=false;
		}
		#endregion
		#region Funtchion Property
		/// <summary>
		/// Gets or sets a color.
		/// </summary>
		[
		Category("BRAVOVIO зарезирвировано"),
		Description("Color of shape.")
		]	
		public System.Drawing.Color ColorText 
		{get {return drawBrush.Color;} set {drawBrush.Color = value;}}

		/// <summary>
		/// Border flags are read by both paint paths. Like the other setters here, they do not
		/// repaint, so a change shows at the next paint.
		/// </summary>
		[
		Category("BRAVOVIO зарезирвировано"),
		Browsable(true),
		DesignOnly(true),
		Description("Position.")
		]	
		[PropertyTab("BRAVOVIO Свойства")]
		public bool LeftLine {get {return _bolLineLeft;} set {_bolLineLeft = value;}}
		[
		Category("BRAVOVIO зарезирвировано"),
		Browsable(true),
		DesignOnly(true),
		Description("Position.")
		]	
		[PropertyTab("BRAVOVIO Свойства")]
		public bool TopLine {get {return _bolLineTop;} set {_bolLineTop = value;}}
		[
		Category("BRAVOVIO зарезирвировано"),
		Browsable(true),
		DesignOnly(true),
		Description("Position.")
		]	
		[PropertyTab("BRAVOVIO Свойства")]
		public bool RightLine {get {return _bolLineRigth;} set {_bolLineRigth = value;}}
		[
		Category("BRAVOVIO зарезирвировано"),
		Browsable(true),
		DesignOnly(true),
		Description("Position.")
		]	
		[PropertyTab("BRAVOVIO Свойства")]
		public bool BottomLine {get {return _bolLineBottom;} set {_bolLineBottom = value;}}
		/// <summary>
		/// The pen width sets the border thickness and also the text inset computed in basePaint.
		/// </summary>
		[
		Category("BRAVOVIO зарезирвировано"),
		Browsable(true),
		DesignOnly(true),
		Description("Position.")
		]	
		[PropertyTab("BRAVOVIO Свойства")]
		public float LineWidth {get {return _pen.Width;} set {_pen.Width = value;}}

		[
		Category("BRAVOVIO зарезирвировано"),
		Browsable(true),
		DesignOnly(true),
		Description("Position.")
		]	
		[PropertyTab("BRAVOVIO Свойства")]
		public System.Drawing.Color LineColor {get {return _pen.Color;} set {_pen.Color = value;}}

		[
		Category("BRAVOVIO зарезирвировано"),
		Description("Position.")
		]	
		public System.Drawing.StringAlignment TextAligment {get {return _strAligment;} set {_strAligment = value;}}

		[
		Category("BRAVOVIO зарезирвировано"),
		Description("Position.")
		]	
		public System.Drawing.StringAlignment LineAligment {get {return _strLineAligment;} set {_strLineAligment = value;}}

		/// <summary>
		/// When true, whole-string drawing is skipped and each character is drawn in its own
		/// equal-width cell.
		/// </summary>
		[
		Category("BRAVOVIO зарезирвировано"),
		Browsable(true),
		DesignOnly(true),
		Description("Position.")
		]	
		[PropertyTab("BRAVOVIO Свойства")]
		public bool SeparatedText {get {return _bolSeparatedText;} set {_bolSeparatedText = value;}}

		[
		Category("BRAVOVIO зарезирвировано"),
		Browsable(true),
		DesignOnly(true),
		Description("Position.")
		]	
		[PropertyTab("BRAVOVIO Свойства")]
		public string FieldName {get {return strFieldName;} set {strFieldName = value;}}

		[
		Category("BRAVOVIO зарезирвировано"),
		Browsable(true),
		DesignOnly(true),
		Description("Position.")
		]	
		[PropertyTab("BRAVOVIO Свойства")]
		public bool SumField {get {return _bolSumField;} set {_bolSumField = value;}}

		[
		Category("BRAVOVIO зарезирвировано"),
		Browsable(true),
		DesignOnly(true),
		Description("Position.")
		]	
		[PropertyTab("BRAVOVIO Свойства")]
		public string FormatString {get {return _strFormatString;} set {_strFormatString = value;}}

		/// <summary>
		/// When true, basePaint resizes the control to the measured text on each paint, overriding
		/// Width and Height.
		/// </summary>
		[
		Category("BRAVOVIO зарезирвировано"),
		Browsable(true),
		DesignOnly(true),
		Description("Position.")
		]	
		[PropertyTab("BRAVOVIO Свойства")]
		public bool AutoSizeText {get {return _bolAutoSize;} set {_bolAutoSize = value;}}
		
		[
		Category("BRAVOVIO зарезирвировано"),
		Browsable(true),
		DesignOnly(true),
		Description("Position.")
		]	
		[PropertyTab("BRAVOVIO Свойства")]
		public bool FillRegion {get {return _bolFillRegion;} set {_bolFillRegion = value;}}
		#endregion
	}
}
#region usde enum cusline
#region bravovioDrawDateTime
namespace BelraDor
{
	/// <summary>
	/// Text comes either from a date and time formatted with _strFormatDateTime or from the literal
	/// "1".
	/// </summary>
	public class bravovio_DrawDateTime:bravovio_DrawText
	{	
		public enum TypeText
		{
			bravovioDateTime, bravovioNumberPage
		};
		/// <summary>
		/// Defaults to bravovioDateTime, the first enum member.
		/// </summary>
		TypeText _typ;
		/// <summary>
		/// Unrecognised names fall back to bravovioDateTime.
		/// </summary>
		public  TypeText TypeTextFromString(string Name)
		{
			if(Name=="bravovioDateTime"){return TypeText.bravovioDateTime;}
			if(Name=="bravovioNumberPage"){return TypeText.bravovioNumberPage;}
			return bravovio_DrawDateTime.TypeText.bravovioDateTime;
		}

		/// <summary>
		/// Captured once when the instance is created. Later format or type changes re-render this
		/// fixed time, not the current time.
		/// </summary>
		private DateTime dt = DateTime.Now;
		protected string _strFormatDateTime="dd.MM.yyyy HH:mm";
		public bravovio_DrawDateTime(Control p)
			:base(p)
		{
			ColorText=Color.Black;
			this.Text = DateTime.Now.ToString(_strFormatDateTime);
		}
		/// <summary>
		/// FormatDataTime is copied before TypText, so the type setter decides the final Text.
		/// </summary>
		public bravovio_DrawDateTime(bravovio_DrawDateTime _s)
			:base(_s)
		{
			this.FormatDataTime=_s.FormatDataTime;
			this.TypText=_s.TypText;
		}
		public string FormatDataTime
		{
				get{return _strFormatDateTime;}
				// Changing the format immediately rewrites Text from dt, even when the type is
				// bravovioNumberPage.
				set{_strFormatDateTime=value; Text = dt.ToString(_strFormatDateTime);}
		}
		public bravovio_DrawDateTime.TypeText TypText
		{
			get{return this._typ;}
			set{this._typ=value;
				// Any type other than bravovioDateTime sets Text to "1".
				if(this._typ==TypeText.bravovioDateTime) {Text = dt.ToString(_strFormatDateTime);} else
				{Text = "1";}
			}
		}
	}
}
#endregion
#endregion
namespace ValsaRex
{
	#region bravovio_pageDetailStruct
	/// <summary>
	/// Holds five section heights typed as object, so readers must cast them.
	/// </summary>
	public  struct bravovio_pageDetailStruct
	{
		public object titleHeight,HedarHeight,DetailHeight,FooterHeight,FinalHeight;
	}
	#endregion
	#region bravovio_pageSetting
	/// <summary>
	/// Page height and width are in floating-point units, and margin holds the four edge paddings.
	/// </summary>
	public struct bravovio_pageStruct
	{
		public float PageHeight;
		public float PageWidth;
		public System.Windows.Forms.Padding margin;
	}
	#endregion
}
