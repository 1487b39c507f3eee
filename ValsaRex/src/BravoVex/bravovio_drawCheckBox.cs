/*
 * A square shape control that draws a check tick over its outlined box when checked, both on
 * screen and on a print page. The screen path runs the base shape painting and then adds the tick.
 * The print path draws the box at a page offset and takes the checked state as an argument, so a
 * report can supply a value read from its data row instead of the control's own state.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Xml.Serialization;
using RallaRio;

namespace BravoVex
{
	public class bravovio_drawCheckBox : bravovio_Shape
	{
	/// <summary>
	/// Backing field for Checked; the screen paint handler reads it directly.
	/// </summary>
	private bool bol_Cheked = false;
	private string strFieldName;
	/*     ============= Construktor ==================     */
	public bravovio_drawCheckBox(Control p) : base(p)
		{
		// Overrides the 150 by 100 size that the shape base constructor sets.
		Height = 30; Width = 30;
		_bravovioRegion = TypeRegion.bravovioRectangle;
		// This handler calls the base paint itself before drawing the tick, so the tick always
		// lands on top of the box.
		Paint += new PaintEventHandler(_basePaint);
		BringToFront();
		}
		
	/// <summary>
	/// The base copy constructor copies size, position, pen, region and flags; only the check state
	/// and field name are copied here.
	/// </summary>
	public bravovio_drawCheckBox (bravovio_drawCheckBox _s):base(_s)
		{
		Checked	 = _s.Checked;
		FieldName = _s.FieldName;
		Paint += new PaintEventHandler(_basePaint);
		}
	/*     ============= Methods ==================     */	

	public  void _paintCurrent_(PrintPageEventArgs p, int X, int Y, bool bolCheked)
		{
		// The box is drawn first through the base print method, at Location shifted by X and Y.
		this._paintCurrent(p, X, Y);
		if (bolCheked)
			{
			// The tick is drawn with a 5-pixel pen and round joins; it starts pen width plus 4 in
			// from the top-left, bottoms out at the middle and ends as far in from the top-right.
			Pen newPen = new Pen(Brushes.Black, 5);
			newPen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
			p.Graphics.DrawLine(newPen,     Location.X + X + _pen.Width + 4, 
											Location.Y + Y + _pen.Width + 4,
											Location.X + X + Width/2, 
											Location.Y + Y + (Height - (_pen.Width + 4)));
			p.Graphics.DrawLine(newPen,     Location.X + X + Width/2, 
											Location.Y + Y + (Height - (_pen.Width + 4)),
											Location.X + X + Width - (_pen.Width + 4), 
											Location.Y + Y + (_pen.Width + 4));
			newPen.Dispose();
			}
		}
	public void _basePaint(object sender, PaintEventArgs e)
		{
		basePaint(sender, e);
		// Worked example for a 30 by 30 box with a 1-pixel pen: the tick runs from (5,5) down to
		// (15,25) and back up to (25,5).
		if (bol_Cheked)
			{
			Pen newPen = new Pen(Brushes.Black, 5);
			newPen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
			e.Graphics.DrawLine(newPen, _pen.Width + 4, _pen.Width + 4, Width/2, Height - (_pen.Width + 4));
			e.Graphics.DrawLine(newPen, Width/2, Height - (_pen.Width + 4), Width - (_pen.Width + 4), _pen.Width + 4);
			newPen.Dispose();
			}
		}
	/*     ============= Properties ==================     */	

	public bool Checked
		{
		get 
			{
			return bol_Cheked;
			}
		set
			{
			bol_Cheked = value;
			// Invalidate queues a repaint, so the tick appears or disappears without an explicit
			// refresh.
			Invalidate();
			}
		}	
	/// <summary>
	/// Not used for painting here; the report reads this column from the current row and parses it
	/// as a boolean to decide the tick.
	/// </summary>
	public string FieldName
		{
		get 
			{
			return strFieldName ;
			}
		set 
			{
			strFieldName  = value;
			}
		}	
	}// end class
}// end namespace
