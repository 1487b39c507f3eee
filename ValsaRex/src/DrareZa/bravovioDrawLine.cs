/*
 * A movable, resizable line control that draws a horizontal or vertical line through the middle of
 * its bounds and can paint the same line onto a print page at an offset. Mouse handling works in
 * two steps. A mouse move near the far edge sets a resize cursor, and the next mouse down turns
 * that cursor into a resize; otherwise the mouse down starts a drag. Mouse up clears both modes.
 * The control's thickness follows the pen width, and its length is the other dimension.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Xml.Serialization;

namespace DrareZa
{
	public class bravovio_DrawLine:Control
	{
	public enum LineOrientation
		{
		Horizontal,
		Vertikal
		}
	/// <summary>
	/// True from a mouse down that starts a drag until mouse up; while set, mouse moves shift the
	/// control.
	/// </summary>
	protected bool _bol_muve;
	/// <summary>
	/// True from a mouse down made while a resize cursor was showing until mouse up.
	/// </summary>
	protected bool _bol_resize;	
	private LineOrientation _lineOrientation;
	/// <summary>
	/// Any name other than the two listed, including null, falls back to Horizontal.
	/// </summary>
	public LineOrientation FromString (string Name){
		if (Name =="Horizontal") return LineOrientation.Horizontal;
		if (Name == "Vertikal") return LineOrientation.Vertikal;
		return LineOrientation.Horizontal;
		}

		
	public struct _dPoint
		{
		public int X;
		public int Y;
		}
	/// <summary>
	/// Grab point in client coordinates, recorded on mouse down and used to keep the same spot
	/// under the pointer while dragging.
	/// </summary>
	public _dPoint p = new _dPoint();
	public Pen _pen = new Pen(Color.Black);

/*     ============= Construktor ==================     */
	public bravovio_DrawLine(Control parent)
	{
		Left = 0;Top = 0;
		Width = 60;
		// Evaluated while the pen still has its default width of 1, so the initial thickness is 3.
		Height = (System.Convert.ToInt16(_pen.Width + 2));
		_pen.Width = 1;
		_pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
		_lineOrientation = LineOrientation.Horizontal;
		MouseDown += new MouseEventHandler(baseMouseDown);
		MouseMove += new MouseEventHandler(baseMouseMove);
		MouseUp   += new MouseEventHandler(baseMouseUp);
		Paint     += new PaintEventHandler(basePaint);
		Enter  += new EventHandler  (_Enter);
		Leave  += new EventHandler  (_Enter);
		// Assigning Parent places the control on the parent surface; BringToFront then raises it
		// above earlier siblings.
		Parent = parent;
	 	BringToFront();
	}
	
	/// <summary>
	/// The copy is offset 10 right and 20 down from the source. Orientation is set before
	/// LineWidth, and both setters resize the thickness dimension.
	/// </summary>
	public bravovio_DrawLine(bravovio_DrawLine _s)
	{
		Left = _s.Left + 10;
		Top = _s.Top + 20;
		Height = _s.Height;
		Width = _s.Width;
		_pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
		MouseDown += new MouseEventHandler(baseMouseDown);
		MouseMove += new MouseEventHandler(baseMouseMove);
		MouseUp   += new MouseEventHandler(baseMouseUp);
		Paint     += new PaintEventHandler(basePaint);
		Enter  += new EventHandler  (_Enter);
		Leave  += new EventHandler  (_Enter);
		Parent = _s.Parent;
		LineColor = _s.LineColor;
		Orientation = _s.Orientation;
		LineWidth =_s.LineWidth;
	 
	}

	/// <summary>
	/// Same geometry as the screen paint, shifted by the control's Location plus the page offset X,
	/// Y.
	/// </summary>
	public void _paintCurrent(PrintPageEventArgs p, int X, int Y)
		
		{
		if (_lineOrientation == LineOrientation.Horizontal)
			{
			p.Graphics.DrawLine(_pen,     Location.X + X,        
									      Location.Y + Y + Height/2,
										  Location.X + X + ClientRectangle.Width,
										  Location.Y + Y + Height/2);
			}
		else
			{
			p.Graphics.DrawLine(_pen,     Location.X + X + + Width/2,        
									      Location.Y + Y,
										  Location.X + X + Width/2,
										  Location.Y + Y + Height);
			}
		}
	private void basePaint(object sender, PaintEventArgs e)
		{
		// While focused, the client area is hatched in the back colour so the selected line is
		// visible; Enter and Leave refresh to add or remove this.
		if (Focused == true)
			{
			Rectangle rr = ClientRectangle;
			System.Drawing.Drawing2D.HatchBrush hb = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent90,this.BackColor);
			e.Graphics.FillRectangle(hb, rr);
			hb.Dispose();
			}
		if (_lineOrientation == LineOrientation.Horizontal)
			{
			e.Graphics.DrawLine(_pen, 0,  Height/2, ClientRectangle.Width, Height/2);
			}
		else
			{
			e.Graphics.DrawLine(_pen, Width/2, 0,  Width/2, Height);
			}
		}

	private void _Enter(object o, EventArgs e)
		{
		Refresh();
		}

	private void baseMouseDown(object sender, MouseEventArgs e)
		{
		// Resizing starts only if the previous mouse move already set a resize cursor.
		if (Cursor == Cursors.SizeNS || Cursor == Cursors.SizeWE )
			{
			_bol_resize = true;
			}
		if (_bol_resize != true)
			{
			_bol_muve = true;
			// A drag starts only when not resizing, so one press never does both.
			p.X = e.X;p.Y=e.Y;
			Cursor.Current = Cursors.SizeAll;
			}
		Focus();
		}

	private void baseMouseMove(object sender, MouseEventArgs e)
		{
		if (_bol_muve == true)
				{
				// e is relative to the control, so adding the pointer's shift from the grab point
				// moves the control with the pointer. For example, if the grab was at (5,1) and
				// the pointer moves to (12,1), Left grows by 7.
				Left = Left + e.X - p.X;
				Top  = Top  + e.Y - p.Y;
				Cursor.Current = Cursors.SizeAll;
				}
		if (_bol_muve == false)
			{
			// The resize zone is within 10 pixels of the bottom edge for vertical lines, or of the
			// right edge for horizontal lines, so only the length can be stretched.
			if (e.Y >= Height - 10 && e.Y <= Height + 10 && (Orientation == LineOrientation.Vertikal))
				{
				Cursor = Cursors.SizeNS;
				 
				}
			else if (e.X >= Width - 10 && e.X <= Width + 10&& (Orientation == LineOrientation.Horizontal)) 
				{
				Cursor = Cursors.SizeWE;
				
				}
			else if(e.X != Width || e.Y != Height) 
				{
				Cursor = Cursors.Default;
				 
				}
			}
		if (_bol_resize == true && this.Cursor == Cursors.SizeNS)
			{
			// Positions under 10 are ignored, so dragging cannot shrink the length below 10.
			if (e.Y < 10 ) return;
			Height = e.Y;
			Refresh();
			} 
		if (_bol_resize == true && this.Cursor == Cursors.SizeWE)
			{
			if (e.X < 10 ) return;
			Width  =  e.X;
			Refresh();
			}
		}

	private void baseMouseUp(object sender, MouseEventArgs e)
		{
		_bol_muve = false;
		_bol_resize = false;
	    }
	public float LineWidth
		{
		get
			{
			return _pen.Width;
			}
		set
			{
			// The thickness dimension becomes pen width plus 2. For example, a width of 3 on a
			// horizontal line sets Height to 5.
			_pen.Width = value;
			if (_lineOrientation == LineOrientation.Vertikal)
				{
				Height = Height;
				Width = (System.Convert.ToInt16(_pen.Width+2));		
				}
			else
				{
				Height = (System.Convert.ToInt16(_pen.Width+2));
				}
			}

		}
	public Color LineColor
		{
		get
			{
			return _pen.Color;
			}
		set
			{
			_pen.Color = value;
			}
		}
	public LineOrientation Orientation
		{
		get 
			{
			return _lineOrientation;
			}
		set 
			{
			// Switching orientation carries the length over. For example, a vertical 3 by 60 line
			// turning horizontal gets Width 60, then Height equal to pen width plus 2.
			if (value == LineOrientation.Horizontal)
				{
				if (Height>Width) Width=Height;
				Height = (System.Convert.ToInt16(_pen.Width+2));					
				}
			else
				{
				if (Width>Height) Height=Width;
				Width = (System.Convert.ToInt16(_pen.Width+1));		
				}
			// Stored last, because the branches above need to resize from the old shape first.
			_lineOrientation = value;
			}			
		}
}
}
