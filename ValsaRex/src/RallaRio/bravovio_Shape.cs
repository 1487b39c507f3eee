/*
 * Shape control that gives drawn shapes a default 150 by 100 size and exposes the base pen,
 * outline type, fill and visibility flags, plus a data-field name, as properties. The copy
 * constructor copies these after the base has copied position, size and back colour.
 */
using System.Drawing;
using System.Windows.Forms;
using LorviLor;

namespace RallaRio
{
public class bravovio_Shape :bravovio_baseDraw
		{
		/// <summary>
		/// Column name; when set, the report parses this column of the current row as a boolean and
		/// writes the result to VisiblePaint before printing.
		/// </summary>
		protected string DataField = "";
		public bravovio_Shape(Control p) : base(p)
			{
			Height = 100;
			Width = 150;
			}
		public bravovio_Shape(bravovio_Shape  _s):base(_s)			
			{
			LineWidth = _s.LineWidth;
			LineColor = _s.LineColor;
			bravovioRegion = _s.bravovioRegion;
			FillRegion = _s.FillRegion;
			Field = _s.Field;
			VisiblePaint = _s.VisiblePaint;
			}
		public float LineWidth
			{
			get
				{
				return _pen.Width;
				}
			set
				{
				// Changes only the pen. The control is not resized, unlike the line control.
				_pen.Width = value ;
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
		public TypeRegion bravovioRegion
			{
			get 
				{
				return _bravovioRegion;
				}
			set 
			{
				_bravovioRegion = value;
				}			
			}
		
		
		public bool FillRegion	
			{
			get 
				{
				return _bolFillRegion;
				}
			set 
				{
				_bolFillRegion = value;
				}			
			}
		
		public string Field	
			{
			get 
				{
				return DataField;
				}
			set 
				{
				DataField = value;
				}			
			}
		public bool VisiblePaint	
			{
			get 
				{
				return _bolVisible;
				}
			set 
				{
				_bolVisible = value;
				}			
			}
		
			}
}
