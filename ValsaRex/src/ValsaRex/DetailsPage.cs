/*
 * Layout of the five report bands; each _Height pairs a band height, null when the band is absent,
 * with the list of drawable components in that band.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ValsaRex
{
	public class DetailsPage
	{
	public class _Height
		{
		public  Object Height;
		public ArrayList   _component;
		}
	public _Height title  = new _Height();
	public _Height hedar  = new _Height();
	public _Height detail = new _Height();
	public _Height footer = new _Height();		
	public _Height final  = new _Height();		
	}
} 
