/*
 * Builds a design surface for a report layout: a scrolling dark-gray container and five white
 * bands docked to the top, each painting its label at the top right and its current height in blue
 * at the bottom right. All five bands wire the same static mouse handlers on BRAVOVIO_Page, which
 * let the user drag a band's bottom edge to change its height. The drag state is a single static
 * flag, so it is shared by every band and only one drag is tracked at a time. Each size change
 * triggers a repaint so the height number stays current.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace GalleNia
{
	/// <summary>
	/// Container for the bands; AutoScroll adds scroll bars once the stacked bands outgrow the
	/// visible area.
	/// </summary>
	public class BRAVOVIO_Page : System.Windows.Forms.Panel
	{
		/// <summary>
		/// Set on any mouse press and cleared on release; mauseMuve resizes only while it is true
		/// and the cursor is SizeNS.
		/// </summary>
		public static bool _bol_muve=false;
		public BRAVOVIO_Page()
		{
			this.AutoScroll =true;
			this.Dock =DockStyle.Fill;
			this.BackColor=Color.DimGray;
			BorderStyle=BorderStyle.FixedSingle;	
		}
		/// <summary>
		/// Outside a drag, a pointer within 10 pixels of the bottom edge gets the SizeNS cursor:
		/// for a band 60 high, that is Y from 50 to 70. During a drag the band's height follows the
		/// pointer, so moving to Y 90 makes it 90 high. Positions above Y 16 are ignored, so a drag
		/// never makes a band shorter than 16.
		/// </summary>
		public static void mauseMuve(object o,MouseEventArgs e)
		{
			if(_bol_muve==true && (o as Panel).Cursor ==Cursors.SizeNS)
			{
				// A band that is already 14 or less high is reset to 16, and the drag ends.
				if((o as Panel).Height <=14)
				{
					_bol_muve=false;
					(o as Panel).Height=16;
					(o as Panel).Cursor=Cursors.Default;
				}
				else
				{
					_bol_muve=true;
					if(e.Y>=16)
					{
						(o as Panel).Height=e.Y;
						(o as Panel).Refresh();
					}
				}
			}
			else
			{
				// Any pointer position away from the edge band restores the default cursor.
				if(e.Y>=(o as Panel).Height-10 && e.Y<=((o as Panel).Height+10))
				{
					(o as Panel).Cursor=Cursors.SizeNS;
				}
				else if(e.X !=(o as Panel).Width || e.Y !=(o as Panel).Height)
				{
					(o as Panel).Cursor=Cursors.Default;
				}
			}
		}
		/// <summary>
		/// Pressing anywhere sets the flag; a resize starts only if the cursor is, or becomes,
		/// SizeNS while the button is held.
		/// </summary>
		public static void mauseDown(object o,MouseEventArgs e)
		{
			if(_bol_muve==false)
			{
				_bol_muve=true;				
			}
		}
		public static void mouseUp(object o,MouseEventArgs e)
		{
			_bol_muve=false;
		}
		/// <summary>
		/// Repaints on every size change, so the height label moves to the new bottom edge and
		/// shows the new number.
		/// </summary>
		public static void _Resize(object o,EventArgs e)
		{
			(o as Panel).Refresh();
		}
	}

	/// <summary>
	/// Band labelled "Title"; like the other four it starts 60 high and wires the shared handlers,
	/// so all five resize the same way.
	/// </summary>
	public class BRAVOVIO_PageTitle : System.Windows.Forms.Panel
		{
			public BRAVOVIO_PageTitle()
			{
				this.Dock=DockStyle.Top;
				this.Height=60;
				this.BackColor=SystemColors.Window;
				BorderStyle=BorderStyle.FixedSingle;
				this.Paint+=new PaintEventHandler(titlePaint);
				this.MouseMove+=new MouseEventHandler(BRAVOVIO_Page.mauseMuve);
				this.MouseDown+=new MouseEventHandler(BRAVOVIO_Page.mauseDown);
				this.MouseUp+=new MouseEventHandler(BRAVOVIO_Page.mouseUp);
				this.Resize+=new EventHandler(BRAVOVIO_Page._Resize);
			}
			/// <summary>
			/// The label's right edge meets the panel's right edge. The height text sits 1 pixel in
			/// from the right and 15 pixels above the bottom, which is Y 45 for a band 60 high.
			/// </summary>
			private void titlePaint(object o,PaintEventArgs p)
			{
				p.Graphics.DrawString("Title",
					this.Font,
					Brushes.Black,
					this.Width-(p.Graphics.MeasureString("Title",this.Font).Width),2);

				p.Graphics.DrawString(this.Height.ToString(),
					this.Font,
					Brushes.Blue,
					(this.Width-p.Graphics.MeasureString(this.Height.ToString(),this.Font).Width)-1,(this.Height-15)
					);	
			}
		}
	/// <summary>
	/// Band labelled "Hedar". Because the bands are docked to the top they stack vertically, and
	/// growing one pushes those below it down.
	/// </summary>
	public class BRAVOVIO_PageHedar : System.Windows.Forms.Panel
		{
			public BRAVOVIO_PageHedar()
			{
				this.Dock=DockStyle.Top;
				this.Height=60;
				this.BackColor=SystemColors.Window;
				BorderStyle=BorderStyle.FixedSingle;
				this.Paint+=new PaintEventHandler(hedarPaint);
				this.MouseMove+=new MouseEventHandler(BRAVOVIO_Page.mauseMuve);
				this.MouseDown+=new MouseEventHandler(BRAVOVIO_Page.mauseDown);
				this.MouseUp+=new MouseEventHandler(BRAVOVIO_Page.mouseUp);
				this.Resize+=new EventHandler(BRAVOVIO_Page._Resize);
			}
			private void hedarPaint(object o,PaintEventArgs p)
			{
				p.Graphics.DrawString("Hedar",
					this.Font,
					Brushes.Black,
					this.Width-(p.Graphics.MeasureString("Hedar",this.Font).Width),2);

				p.Graphics.DrawString(this.Height.ToString(),
					this.Font,
					Brushes.Blue,
					(this.Width-p.Graphics.MeasureString(this.Height.ToString(),this.Font).Width)-1,(this.Height-15)
					);	
			}
		}
	/// <summary>
	/// Band labelled "Detail", with the same size, colours and drag behaviour as the other bands.
	/// </summary>
	public class BRAVOVIO_PageDetail : System.Windows.Forms.Panel
		{
			public BRAVOVIO_PageDetail()
			{
				this.Dock=DockStyle.Top;
				this.Height=60;
				this.BackColor=SystemColors.Window;
				BorderStyle=BorderStyle.FixedSingle;
				this.Paint+=new PaintEventHandler(detailPaint);
				this.MouseMove+=new MouseEventHandler(BRAVOVIO_Page.mauseMuve);
				this.MouseDown+=new MouseEventHandler(BRAVOVIO_Page.mauseDown);
				this.MouseUp+=new MouseEventHandler(BRAVOVIO_Page.mouseUp);
				this.Resize+=new EventHandler(BRAVOVIO_Page._Resize);
			}
			private void detailPaint(object o,PaintEventArgs p)
			{
				p.Graphics.DrawString("Detail",
					this.Font,
					Brushes.Black,
					this.Width-(p.Graphics.MeasureString("Detail",this.Font).Width),2);

				p.Graphics.DrawString(this.Height.ToString(),
					this.Font,
					Brushes.Blue,
					(this.Width-p.Graphics.MeasureString(this.Height.ToString(),this.Font).Width)-1,(this.Height-15)
					);
			}
		}
	/// <summary>
	/// Band labelled "Footer"; its paint code matches the other bands and differs only in the label
	/// text.
	/// </summary>
	public class BRAVOVIO_PageFooter : System.Windows.Forms.Panel
		{
			public BRAVOVIO_PageFooter()
			{
				this.Dock=DockStyle.Top;
				this.Height=60;
				this.BackColor=SystemColors.Window;
				BorderStyle=BorderStyle.FixedSingle;
				this.Paint+=new PaintEventHandler(footerPaint);
				this.MouseMove+=new MouseEventHandler(BRAVOVIO_Page.mauseMuve);
				this.MouseDown+=new MouseEventHandler(BRAVOVIO_Page.mauseDown);
				this.MouseUp+=new MouseEventHandler(BRAVOVIO_Page.mouseUp);
				this.Resize+=new EventHandler(BRAVOVIO_Page._Resize);
			}
			private void footerPaint(object o,PaintEventArgs p)
			{
				p.Graphics.DrawString("Footer",
					this.Font,
					Brushes.Black,
					this.Width-(p.Graphics.MeasureString("Footer",this.Font).Width),2);

				p.Graphics.DrawString(this.Height.ToString(),
					this.Font,
					Brushes.Blue,
					(this.Width-p.Graphics.MeasureString(this.Height.ToString(),this.Font).Width)-1,(this.Height-15)
					);
			}
		}
	/// <summary>
	/// Band labelled "DetailFinal"; this longer label is still right-aligned, because its width is
	/// measured before drawing.
	/// </summary>
	public class BRAVOVIO_PageDetailFinal : System.Windows.Forms.Panel
		{
			public BRAVOVIO_PageDetailFinal()
			{
				this.Dock=DockStyle.Top;
				this.Height=60;
				this.BackColor=SystemColors.Window;
				BorderStyle=BorderStyle.FixedSingle;
				this.Paint+=new PaintEventHandler(finalPaint);
				this.MouseMove+=new MouseEventHandler(BRAVOVIO_Page.mauseMuve);
				this.MouseDown+=new MouseEventHandler(BRAVOVIO_Page.mauseDown);
				this.MouseUp+=new MouseEventHandler(BRAVOVIO_Page.mouseUp);
				this.Resize+=new EventHandler(BRAVOVIO_Page._Resize);
			}
			private void finalPaint(object o,PaintEventArgs p)
			{
				p.Graphics.DrawString("DetailFinal",
						this.Font,
					Brushes.Black,
					this.Width-(p.Graphics.MeasureString("DetailFinal",this.Font).Width),2);

				p.Graphics.DrawString(this.Height.ToString(),
					this.Font,
					Brushes.Blue,
					(this.Width-p.Graphics.MeasureString(this.Height.ToString(),this.Font).Width)-1,(this.Height-15)
					);
			}
		}
}
