/*
 * Base control for drawn shapes. On screen it outlines a rectangle or ellipse just inside its
 * bounds and shows a hatch fill while focused. It can also paint itself onto a print page at an
 * offset, optionally filled with its back colour. Mouse handling follows the edge-to-resize and
 * drag-to-move scheme: a mouse move near the bottom or right edge sets a resize cursor, the next
 * mouse down turns it into a resize or else starts a drag, and mouse up ends both. In this class,
 * the fill and visibility flags are read only by the print path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Xml.Serialization;

namespace LorviLor
{
	public class bravovio_baseDraw: Control
	{
	public enum TypeRegion
		{
		bravovioRectangle,
		bravovioElipse
		}
	protected bool _bol_muve;
	protected bool _bol_resize;	
	/// <summary>
	/// Selects the outline shape in both the screen and print paths.
	/// </summary>
	public TypeRegion  _bravovioRegion;
	public struct _dPoint
		{
		public int X;
		public int Y;
		}
	/// <summary>
	/// Grab point recorded on mouse down and used to keep the pointer over the same spot while
	/// dragging.
	/// </summary>
	public _dPoint p = new _dPoint();
	public Pen _pen = new Pen(Color.Black);
	/// <summary>
	/// When false, the print path draws only the outline.
	/// </summary>
	protected bool _bolFillRegion = true;
	/// <summary>
	/// When false, _paintCurrent returns without drawing anything.
	/// </summary>
	protected bool _bolVisible = true;
/*     ============= Construktor ==================     */
	public bravovio_baseDraw(Control parent)
		{
		Left = 0;Top = 00;
		Width = 60;   Height = 20;
		_pen.Width = 1;
		_pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
		_bravovioRegion = TypeRegion.bravovioRectangle;
		MouseDown += new MouseEventHandler(baseMouseDown);
		MouseMove += new MouseEventHandler(baseMouseMove);
		MouseUp   += new MouseEventHandler(baseMouseUp);
		Paint     += new PaintEventHandler(basePaint);
		Enter  += new EventHandler  (_Enter);
		Leave  += new EventHandler  (_Enter);
		this.BackColor = Color.White;
		Parent = parent;
	 	BringToFront();
		}
	/// <summary>
	/// Unknown names, including null, fall back to a rectangle.
	/// </summary>
	public TypeRegion FromString(string  Name)
		{
		if (Name =="bravovioRectangle") return TypeRegion.bravovioRectangle;
		if (Name	=="bravovioElipse") return TypeRegion.bravovioElipse;
		return TypeRegion.bravovioRectangle;		
		}
	
	/// <summary>
	/// The copy is offset 10 right and 10 down. The pen is reset to width 1 and the region is not
	/// copied here; subclasses copy those.
	/// </summary>
	public bravovio_baseDraw(bravovio_baseDraw _s)
	    {
		Left = _s.Left + 10;
		Top = _s.Top + 10;
		Width = _s.Width;
		Height = _s.Height;
		_pen.Width = 1;
		_pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
		MouseDown += new MouseEventHandler(baseMouseDown);
		MouseMove += new MouseEventHandler(baseMouseMove);
		MouseUp   += new MouseEventHandler(baseMouseUp);
		Paint     += new PaintEventHandler(basePaint);
		Enter  += new EventHandler  (_Enter);
		Leave  += new EventHandler  (_Enter);
		this.BackColor = _s.BackColor;		
		Parent = _s.Parent;
	 	}

	public void _paintCurrent(PrintPageEventArgs p, int X, int Y)
		
		{
		if (_bolVisible == false) return;
		Rectangle rr = new Rectangle(this.Left + X, this.Top + Y, this.Width, this.Height);
		// The shape is inset 1 pixel on each side. For example, a 60 by 20 control at page origin
		// (0,0) is drawn in (1,1,58,18).
		rr.Inflate(-1,-1);
		SolidBrush solBrush = new SolidBrush(this.BackColor);
		if (_bravovioRegion == TypeRegion.bravovioElipse)
			{
			if (_bolFillRegion == true) p.Graphics.FillEllipse(solBrush, rr);
			p.Graphics.DrawEllipse(_pen, rr);
			}
		else
			{ 
			if (_bolFillRegion == true) p.Graphics.FillRectangle(solBrush, rr);
			p.Graphics.DrawRectangle(_pen, rr);
			}
		solBrush.Dispose();
		rr.Inflate(1,1);
		}

	public void basePaint(object sender, PaintEventArgs e)
		{
		System.Drawing.Drawing2D.GraphicsPath _path = new System.Drawing.Drawing2D.GraphicsPath();	
		Rectangle rr = ClientRectangle;
		// The 1-pixel inset keeps the whole pen stroke inside the client area.
		rr.Inflate(-1,-1);	
		if (_bravovioRegion==TypeRegion.bravovioElipse )
			{
			e.Graphics.DrawEllipse(_pen, rr);
			}
		else
			{ 
			e.Graphics.DrawRectangle(_pen, rr);
			}
		rr.Inflate(1,1);	
		_path.AddRectangle(rr);
		// The clip region is reset on every paint to the full client rectangle, even for ellipses.
		Region = new Region(_path);
		_path.Dispose();
		if (Focused == true)
			{
			Rectangle r1 = rr;
			// The hatch is inset 3 pixels so the outline drawn 1 pixel in stays visible.
			r1.Inflate(-3,-3);
			System.Drawing.Drawing2D.HatchBrush hb = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent90,this.BackColor);
			if (_bravovioRegion==TypeRegion.bravovioElipse )
				{
				e.Graphics.FillEllipse(hb,r1);
				}
			else
				{ 
				e.Graphics.FillRectangle(hb, r1);
				}
			hb.Dispose();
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
			p.X = e.X;p.Y=e.Y;
			Cursor.Current = Cursors.SizeAll;
			}
		Focus();
		}

	private void baseMouseMove(object sender, MouseEventArgs e)
		{
		if (_bol_muve == true)
				{
				// Shifting by the pointer's distance from the grab point moves the control with
				// the pointer.
				Left = Left + e.X - p.X;
				Top  = Top  + e.Y - p.Y;
				Cursor.Current = Cursors.SizeAll;
			}
		if (_bol_muve == false)
			{
			// The bottom edge is tested first, so near the corner the resize is vertical. With the
			// default height of 20, any y of 10 or more is already in the zone.
			if (e.Y >= Height - 10 && e.Y <= Height + 10)
				{
				Cursor = Cursors.SizeNS;
				}
			else if (e.X >= Width - 10 && e.X <= Width + 10) 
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
			// Positions under 10 are ignored, so dragging cannot make either side smaller than 10.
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
	}// end class
}// end namespace
