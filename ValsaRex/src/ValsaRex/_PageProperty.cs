/*
 * Keeps the page size and margins in millimetres, defaulting to A4 with 5 mm margins, and mirrors
 * each change onto the _page control in pixels as mm × dpi / 25.4, using the Graphics resolution.
 * Both _page and _G must be set before any setter runs. For example, 210 mm at 96 dpi becomes 794
 * pixels.
 */
using System;
using GalleNia;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace ValsaRex
{
public class _PageProperty
{
	private int _PageHeight = 297;
	private int _PageWidth = 210;
	
	private Padding pad = new Padding(5, 5, 5, 5);
		
 	public GalleNia.BRAVOVIO_Page _page;
  	public Graphics _G;

	
	
	
	public int PageHeight
		{
		get
			{
			return _PageHeight;
			}
		set
			{
			_PageHeight = value;
			_page.Height = System.Convert.ToInt16(value*_G.DpiY/25.4f);
			}
		}
	public int PageWidth
		{
		get
			{
			return _PageWidth;
			}
		set
			{
			_PageWidth = value;
			// Width is scaled with DpiX, as the left and right margins are.
			_page.Width = System.Convert.ToInt16(value*_G.DpiX/25.4f);
			}
		}
	
	
	public Padding Margin
		{
		get
			{
			return pad;
			}
		set
			{
			pad = value;
			_page.Padding = new Padding(
						System.Convert.ToInt16(value.Left*_G.DpiX/25.4f),
						System.Convert.ToInt16(value.Top*_G.DpiY/25.4f),
						System.Convert.ToInt16(value.Right*_G.DpiX/25.4f),
						System.Convert.ToInt16(value.Bottom*_G.DpiY/25.4f)
						);
			}
		}	
	 
	 
}
}
