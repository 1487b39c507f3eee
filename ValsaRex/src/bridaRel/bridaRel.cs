/*
 * Saves a report page layout to an XML file and rebuilds it from that file. SavePageProperty walks
 * the page's controls two levels deep, sections first and then the drawing components inside them,
 * and writes one element per control named by its full type name; a Save helper for each component
 * type fills in that element's values. Reading takes two calls that share the _xml field:
 * GetPageProperty loads the file and returns the size and margins, then GetDetaiPage finds the
 * five known sections and hands each to GetComponentPage, whose Create helpers build new
 * components from the stored values. The element names each Save helper writes must match,
 * spelling included, the names its Create counterpart reads.
 */
using System;

using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.IO;

using System.Data.OleDb;

using BravoVex;
using BelraDor;
using RallaRio;
using DrareZa;

using ValsaRex;


namespace bridaRel
{
    /// <summary>
    /// Keeps no layout between calls; its only state is the two XmlDocument fields, one for writing
    /// and one for reading.
    /// </summary>
    public class bridaRel
    {
        /// <summary>
        /// Document loaded by GetPageProperty and read again by GetDetaiPage. It stays null until
        /// GetPageProperty runs, and after a failed Load it is an empty document, so every section
        /// lookup in GetDetaiPage then finds nothing.
        /// </summary>
        private XmlDocument _xml;
        /// <summary>
        /// Document being built by SavePageProperty; it is created at the start of each save and
        /// set back to null once the file is written, so it holds nothing between calls.
        /// </summary>
        private XmlDocument _xmlCreate;

        /// <summary>
        /// Loads nothing, so GetPageProperty has to be called before GetDetaiPage, which otherwise
        /// dereferences a null _xml.
        /// </summary>
        public bridaRel()
        {

        }

        /// <summary>
        /// Overwrites _strFileName with the page as XML. The nesting mirrors the control tree: a
        /// root element named by the page's type, page size and margins as its children, then one
        /// element per page child control holding its Height, then one element per control inside
        /// that. Values are added only for the five exact types tested below; a control of any
        /// other type, including a subclass of one of them, still gets an empty element, which
        /// GetComponentPage later skips. _page supplies the controls and _pageS the size and
        /// margins.
        /// </summary>
        public void SavePageProperty(GalleNia.BRAVOVIO_Page _page, _PageProperty _pageS, string _strFileName)
        {
            // The old file is deleted before anything is built, so an exception later in this
            // method leaves no file at that path.
            if (File.Exists(_strFileName))
            { 
                File.Delete(_strFileName);
            }
            _xmlCreate = new XmlDocument();
            // Save writes the file in the encoding named in this declaration, windows-1251, and
            // Load reads it back by the same declaration.
            XmlNode docNode = _xmlCreate.CreateXmlDeclaration("1.0", "windows-1251", null);
            _xmlCreate.AppendChild(docNode);

            // Type.ToString gives the namespace plus the class name; the dots it contains are
            // allowed in XML element names, so the result is used directly as the tag.
            XmlNode _documentFile = _xmlCreate.CreateElement(_page.GetType().ToString());
            _xmlCreate.AppendChild(_documentFile);
            XmlNode _height = _xmlCreate.CreateElement("PageHeight");
            _height.AppendChild(_xmlCreate.CreateTextNode(_pageS.PageHeight.ToString()));
            _documentFile.AppendChild(_height);
            XmlNode _width = _xmlCreate.CreateElement("PageWidth");
            _width.AppendChild(_xmlCreate.CreateTextNode(_pageS.PageWidth.ToString()));
            _documentFile.AppendChild(_width);
            // Dotted names such as "Margin.Left" are plain element names. GetPageProperty looks
            // each one up by the same string, so the order they are written in does not matter.
            XmlNode _mlift = _xmlCreate.CreateElement("Margin.Left");
            _mlift.AppendChild(_xmlCreate.CreateTextNode(_pageS.Margin.Left.ToString()));
            _documentFile.AppendChild(_mlift);
            XmlNode _mright = _xmlCreate.CreateElement("Margin.Right");
            _mright.AppendChild(_xmlCreate.CreateTextNode(_pageS.Margin.Right.ToString()));
            _documentFile.AppendChild(_mright);
            XmlNode _mtop = _xmlCreate.CreateElement("Margin.Top");
            _mtop.AppendChild(_xmlCreate.CreateTextNode(_pageS.Margin.Top.ToString()));
            _documentFile.AppendChild(_mtop);
            XmlNode _mbottom = _xmlCreate.CreateElement("Margin.Bottom");
            _mbottom.AppendChild(_xmlCreate.CreateTextNode(_pageS.Margin.Bottom.ToString()));
            _documentFile.AppendChild(_mbottom);

            // First level: each direct child of the page. GetDetaiPage reads one back only if its
            // type name is one of the five section names it searches for.
            foreach (Control _panelpage in _page.Controls)
            {
                XmlNode _cPanelPage = _xmlCreate.CreateElement(_panelpage.GetType().ToString());
                _documentFile.AppendChild(_cPanelPage);

                // Height is the only value stored for a section; GetDetaiPage copies it back as
                // text without parsing it.
                XmlNode _cPanelHeight = _xmlCreate.CreateElement("Height");
                _cPanelHeight.AppendChild(_xmlCreate.CreateTextNode(_panelpage.Height.ToString()));
                _cPanelPage.AppendChild(_cPanelHeight);


                foreach (Control _comp in _panelpage.Controls)
                {
                    XmlNode _cContrll = _xmlCreate.CreateElement(_comp.GetType().ToString());
                    _cPanelPage.AppendChild(_cContrll);

                    // Exact type comparison rather than 'is', so at most one branch matches, and a
                    // derived control gets no values.
                    if (_comp.GetType() == typeof(bravovio_Shape))
                    {
                        SaveBravovioRegion(_xmlCreate, _cContrll, _comp as bravovio_Shape);
                    }
                    if (_comp.GetType() == typeof(bravovio_DrawText))
                    {
                        SaveBravovioText(_xmlCreate, _cContrll, _comp as bravovio_DrawText);
                    }
                    if (_comp.GetType() == typeof(bravovio_DrawDateTime))
                    {
                        SaveBravovioDateTime(_xmlCreate, _cContrll, _comp as bravovio_DrawDateTime);
                    }
                    if (_comp.GetType() == typeof(bravovio_drawCheckBox))
                    {
                        SaveBravovioChek(_xmlCreate, _cContrll, _comp as bravovio_drawCheckBox);
                    }
                    if (_comp.GetType() == typeof(bravovio_DrawLine))
                    {
                        SaveBravovioLine(_xmlCreate, _cContrll, _comp as bravovio_DrawLine);
                    }
                }
            }

            // Save writes the whole tree in one step; nothing reaches the disk before this line.
            _xmlCreate.Save(_strFileName);
            _xmlCreate = null;
        }

        /// <summary>
        /// Loads the file into _xml and returns the page height, width and margins. Every failure,
        /// from a missing file to a missing element or a non-numeric value, is swallowed; fields
        /// assigned before the failure keep their values and the rest keep the defaults of a new
        /// bravovio_pageStruct. For example, if PageWidth holds "abc", PageHeight is set while the
        /// width and margin are left unset. A failure after Load still leaves the file in _xml, so
        /// GetDetaiPage can read its sections.
        /// </summary>
        public bravovio_pageStruct GetPageProperty(string _strFileName)
        {
            bravovio_pageStruct _bravovioPageStruct = new bravovio_pageStruct();

            try
            {
                // _xml is replaced before Load, so a failed load leaves an empty document rather
                // than a previously loaded file.
                _xml = new XmlDocument();
                _xml.Load(_strFileName);

                // The element name must equal the page type's full name that SavePageProperty
                // wrote as the root, "GalleNia.BRAVOVIO_Page". If the name changes on
                // either side, the lookup returns null and every field stays at its default.
                XmlNode _nodPage = _xml.SelectNodes("GalleNia.BRAVOVIO_Page").Item(0);

                // The XmlNode indexer returns null when the named child is absent, so reading
                // InnerText then throws; the empty catch absorbs that too.
                _bravovioPageStruct.PageHeight = int.Parse(_nodPage["PageHeight"].InnerText);
                _bravovioPageStruct.PageWidth = int.Parse(_nodPage["PageWidth"].InnerText);

                // Padding takes left, top, right, bottom. The file's order, Left, Right, Top,
                // Bottom, differs, which is harmless because each value is found by its element
                // name.
                _bravovioPageStruct.margin = new System.Windows.Forms.Padding
                    (
                        int.Parse(_nodPage["Margin.Left"].InnerText)
                        , int.Parse(_nodPage["Margin.Top"].InnerText)
                        , int.Parse(_nodPage["Margin.Right"].InnerText)
                        , int.Parse(_nodPage["Margin.Bottom"].InnerText)
                    );
            }
            catch { }

            return _bravovioPageStruct;
        }
        /// <summary>
        /// Rebuilds the five report sections from the _xml loaded by GetPageProperty. Each section
        /// is searched for under the root by its type name, and only the first match is used; a
        /// missing section leaves that member of DetailsPage as the DetailsPage constructor made
        /// it. Height is copied as the raw string, and components are built with a null parent, so
        /// attaching them to a control falls to the caller.
        /// </summary>
        public DetailsPage GetDetaiPage()
        {
            DetailsPage Dp = new DetailsPage();

            // The path root/child works because SavePageProperty writes sections as direct
            // children of the page element.
            XmlNode _nodSection = _xml.SelectNodes("GalleNia.BRAVOVIO_Page/GalleNia.BRAVOVIO_PageFooter").Item(0);
            if (_nodSection != null)
            {
                Dp.footer.Height = _nodSection["Height"].InnerText;
                // The section node also holds its Height element; GetComponentPage ignores it
                // because it matches no component name.
                Dp.footer._component = GetComponentPage(_nodSection, null);
            }

            _nodSection = _xml.SelectNodes("GalleNia.BRAVOVIO_Page/GalleNia.BRAVOVIO_PageDetailFinal").Item(0);
            if (_nodSection != null)
            {
                Dp.final.Height = _nodSection["Height"].InnerText;
                Dp.final._component = GetComponentPage(_nodSection, null);
            }

            _nodSection = _xml.SelectNodes("GalleNia.BRAVOVIO_Page/GalleNia.BRAVOVIO_PageDetail").Item(0);
            if (_nodSection != null)
            {
                Dp.detail.Height = _nodSection["Height"].InnerText;
                Dp.detail._component = GetComponentPage(_nodSection, null);
            }

            _nodSection = _xml.SelectNodes("GalleNia.BRAVOVIO_Page/GalleNia.BRAVOVIO_PageHedar").Item(0);
            if (_nodSection != null)
            {
                Dp.hedar.Height = _nodSection["Height"].InnerText;
                Dp.hedar._component = GetComponentPage(_nodSection, null);
            }

            _nodSection = _xml.SelectNodes("GalleNia.BRAVOVIO_Page/GalleNia.BRAVOVIO_PageTitle").Item(0);
            if (_nodSection != null)
            {
                Dp.title.Height = _nodSection["Height"].InnerText;
                Dp.title._component = GetComponentPage(_nodSection, null);
            }

            return Dp;
        }
        /// <summary>
        /// Builds one component for each child element of x whose name is one of the five known
        /// full type names, keeping document order; any other child, such as Height, adds nothing.
        /// The names must equal what Type.ToString gave for the saved controls, so if a component
        /// class moves to another namespace, its saved entries are silently dropped on load.
        /// Exceptions from the Create helpers, such as one caused by a missing value element, are
        /// not caught here and stop the whole list. parent is passed to each component's
        /// constructor.
        /// </summary>
        public ArrayList GetComponentPage(XmlNode x, Control parent)
        {

            ArrayList _listComp = new ArrayList();

            foreach (XmlNode _nodComp in x)
            {
                // Reset for every node, so a non-matching element cannot add the previous node's
                // component again.
                Object _c = null;
                if (_nodComp.Name == "RallaRio.bravovio_Shape")
                {
                    _c = CreateBravovioRegion(_nodComp, parent);
                }

                if (_nodComp.Name == "BelraDor.bravovio_DrawText")
                {
                    _c = CreateBravovioText(_nodComp, parent);
                }

                if (_nodComp.Name == "BelraDor.bravovio_DrawDateTime")
                {
                    _c = CreateBravovioDateText(_nodComp, parent);
                }

                if (_nodComp.Name == "BravoVex.bravovio_drawCheckBox")
                {
                    _c = CreateBravovioCheck(_nodComp, parent);
                }

                if (_nodComp.Name == "DrareZa.bravovio_DrawLine")
                {
                    _c = CreateBravovioLine(_nodComp, parent);
                }

                if (_c != null)
                {
                    _listComp.Add(_c);
                }

            }

            return _listComp;
        }


        /// <summary>
        /// Writes a shape's position, size, fill and line colours, line width, region kind, fill
        /// flag and VisibleField. CreateBravovioRegion reads these same ten element names.
        /// </summary>
        private void SaveBravovioRegion(XmlDocument doc, XmlNode nod, bravovio_Shape s)
        {
            XmlNode _comp_X = doc.CreateElement("X");
            _comp_X.AppendChild(doc.CreateTextNode(s.Location.X.ToString()));
            nod.AppendChild(_comp_X);

            XmlNode _comp_Y = doc.CreateElement("Y");
            _comp_Y.AppendChild(doc.CreateTextNode(s.Location.Y.ToString()));
            nod.AppendChild(_comp_Y);


            // Height is written before Width here, but both are read by name into new Size(Width,
            // Height), so the pair does not get swapped.
            XmlNode _comp_Height = doc.CreateElement("Height");
            _comp_Height.AppendChild(doc.CreateTextNode(s.Size.Height.ToString()));
            nod.AppendChild(_comp_Height);

            XmlNode _comp_Width = doc.CreateElement("Width");
            _comp_Width.AppendChild(doc.CreateTextNode(s.Size.Width.ToString()));
            nod.AppendChild(_comp_Width);

            XmlNode _comp_Color = doc.CreateElement("Color");
            // Color.Name is written and later read back with GetColor: a known colour by its
            // name, a custom ARGB colour by the hex string of its value.
            _comp_Color.AppendChild(doc.CreateTextNode(s.BackColor.Name));
            nod.AppendChild(_comp_Color);

            XmlNode _comp_LineColor = doc.CreateElement("LineColor");
            _comp_LineColor.AppendChild(doc.CreateTextNode(s.LineColor.Name));
            nod.AppendChild(_comp_LineColor);

            XmlNode _comp_LineWidth = doc.CreateElement("LineWidth");
            // Numbers and booleans are written with ToString in the current culture and read with
            // Parse in the current culture; the font size is read with either decimal mark, so
            // FontSize "8,25" from a comma-decimal culture loads under a dot-decimal one.
            _comp_LineWidth.AppendChild(doc.CreateTextNode(s.LineWidth.ToString()));
            nod.AppendChild(_comp_LineWidth);

            // The region is stored through ToString and restored with the shape's own FromString,
            // so those two must stay inverses of each other.
            XmlNode _comp_bravovioRegion = doc.CreateElement("bravovioRegion");
            _comp_bravovioRegion.AppendChild(doc.CreateTextNode(s.bravovioRegion.ToString()));
            nod.AppendChild(_comp_bravovioRegion);

            XmlNode _comp_Fill = doc.CreateElement("Fill");
            _comp_Fill.AppendChild(doc.CreateTextNode(s.FillRegion.ToString()));
            nod.AppendChild(_comp_Fill);

            XmlNode _comp_VField = doc.CreateElement("VisibleField");
            _comp_VField.AppendChild(doc.CreateTextNode(s.Field));
            nod.AppendChild(_comp_VField);
        }
        /// <summary>
        /// A line stores no back colour, unlike the other components; CreateBravovioLine reads only
        /// X, Y, Height, Width, LineColor, LineWidth and Orientation.
        /// </summary>
        private void SaveBravovioLine(XmlDocument doc, XmlNode nod, bravovio_DrawLine s)
        {
            XmlNode _comp_X = doc.CreateElement("X");
            _comp_X.AppendChild(doc.CreateTextNode(s.Location.X.ToString()));
            nod.AppendChild(_comp_X);

            XmlNode _comp_Y = doc.CreateElement("Y");
            _comp_Y.AppendChild(doc.CreateTextNode(s.Location.Y.ToString()));
            nod.AppendChild(_comp_Y);


            XmlNode _comp_Height = doc.CreateElement("Height");
            _comp_Height.AppendChild(doc.CreateTextNode(s.Size.Height.ToString()));
            nod.AppendChild(_comp_Height);

            XmlNode _comp_Width = doc.CreateElement("Width");
            _comp_Width.AppendChild(doc.CreateTextNode(s.Size.Width.ToString()));
            nod.AppendChild(_comp_Width);


            XmlNode _comp_LineColor = doc.CreateElement("LineColor");
            _comp_LineColor.AppendChild(doc.CreateTextNode(s.LineColor.Name));
            nod.AppendChild(_comp_LineColor);

            XmlNode _comp_LineWidth = doc.CreateElement("LineWidth");
            _comp_LineWidth.AppendChild(doc.CreateTextNode(s.LineWidth.ToString()));
            nod.AppendChild(_comp_LineWidth);

            // Orientation round-trips through ToString and the line's own FromString.
            XmlNode _comp_Orientation = doc.CreateElement("Orientation");
            _comp_Orientation.AppendChild(doc.CreateTextNode(s.Orientation.ToString()));
            nod.AppendChild(_comp_Orientation);
        }

        /// <summary>
        /// Writes all text-box values. CreateBravovioText reads each key back verbatim, including
        /// the spellings "TextAlogment", "LineRight", "LineTop" and "LineBottom"; renaming a key on
        /// one side only makes the reader's lookup return null and throw on load.
        /// </summary>
        private void SaveBravovioText(XmlDocument doc, XmlNode nod, bravovio_DrawText s)
        {
            XmlNode _comp_X = doc.CreateElement("X");
            _comp_X.AppendChild(doc.CreateTextNode(s.Location.X.ToString()));
            nod.AppendChild(_comp_X);

            XmlNode _comp_Y = doc.CreateElement("Y");
            _comp_Y.AppendChild(doc.CreateTextNode(s.Location.Y.ToString()));
            nod.AppendChild(_comp_Y);


            XmlNode _comp_Height = doc.CreateElement("Height");
            _comp_Height.AppendChild(doc.CreateTextNode(s.Size.Height.ToString()));
            nod.AppendChild(_comp_Height);

            XmlNode _comp_Width = doc.CreateElement("Width");
            _comp_Width.AppendChild(doc.CreateTextNode(s.Size.Width.ToString()));
            nod.AppendChild(_comp_Width);

            XmlNode _comp_Color = doc.CreateElement("Color");
            _comp_Color.AppendChild(doc.CreateTextNode(s.BackColor.Name));
            nod.AppendChild(_comp_Color);

            XmlNode _comp_LineColor = doc.CreateElement("LineColor");
            _comp_LineColor.AppendChild(doc.CreateTextNode(s.LineColor.Name));
            nod.AppendChild(_comp_LineColor);

            XmlNode _comp_LineWidth = doc.CreateElement("LineWidth");
            _comp_LineWidth.AppendChild(doc.CreateTextNode(s.LineWidth.ToString()));
            nod.AppendChild(_comp_LineWidth);

            // The font is split into a name, a size and three style flags. GetFont rebuilds it
            // from these alone, so any other style bit, such as Strikeout, is not kept.
            XmlNode _comp_FontName = doc.CreateElement("FontName");
            _comp_FontName.AppendChild(doc.CreateTextNode(s.Font.Name));
            nod.AppendChild(_comp_FontName);

            XmlNode _comp_FontSize = doc.CreateElement("FontSize");
            _comp_FontSize.AppendChild(doc.CreateTextNode(s.Font.Size.ToString()));
            nod.AppendChild(_comp_FontSize);

            XmlNode _comp_Bold = doc.CreateElement("Bold");
            _comp_Bold.AppendChild(doc.CreateTextNode(s.Font.Bold.ToString()));
            nod.AppendChild(_comp_Bold);

            XmlNode _comp_Italic = doc.CreateElement("Italic");
            _comp_Italic.AppendChild(doc.CreateTextNode(s.Font.Italic.ToString()));
            nod.AppendChild(_comp_Italic);

            XmlNode _comp_UnderLine = doc.CreateElement("UnderLine");
            _comp_UnderLine.AppendChild(doc.CreateTextNode(s.Font.Underline.ToString()));
            nod.AppendChild(_comp_UnderLine);


            XmlNode _comp_ColorText = doc.CreateElement("ColorText");
            _comp_ColorText.AppendChild(doc.CreateTextNode(s.ColorText.Name));
            nod.AppendChild(_comp_ColorText);

            // A text made only of spaces would load as empty, because XmlDocument drops
            // whitespace-only text nodes while PreserveWhitespace is false, its default.
            // PerformEmtyStrign therefore stores "   " as "~3~".
            XmlNode _comp_Text = doc.CreateElement("Text");
            _comp_Text.AppendChild(doc.CreateTextNode(PerformEmtyStrign(s.Text)));
            nod.AppendChild(_comp_Text);

            XmlNode _comp_Separated = doc.CreateElement("Separated");
            _comp_Separated.AppendChild(doc.CreateTextNode(s.SeparatedText.ToString()));
            nod.AppendChild(_comp_Separated);

            XmlNode _comp_Data = doc.CreateElement("DataField");
            _comp_Data.AppendChild(doc.CreateTextNode(s.FieldName));
            nod.AppendChild(_comp_Data);

            XmlNode _comp_TextAlignment = doc.CreateElement("TextAlogment");
            _comp_TextAlignment.AppendChild(doc.CreateTextNode(s.TextAligment.ToString()));
            nod.AppendChild(_comp_TextAlignment);

            XmlNode _comp_LineAlignment = doc.CreateElement("LineAligment");
            _comp_LineAlignment.AppendChild(doc.CreateTextNode(s.LineAligment.ToString()));
            nod.AppendChild(_comp_LineAlignment);

            XmlNode _comp_LeftLine = doc.CreateElement("LeftLine");
            _comp_LeftLine.AppendChild(doc.CreateTextNode(s.LeftLine.ToString()));
            nod.AppendChild(_comp_LeftLine);
            XmlNode _comp_RightLine = doc.CreateElement("LineRight");
            _comp_RightLine.AppendChild(doc.CreateTextNode(s.RightLine.ToString()));
            nod.AppendChild(_comp_RightLine);
            XmlNode _comp_TopLine = doc.CreateElement("LineTop");
            _comp_TopLine.AppendChild(doc.CreateTextNode(s.TopLine.ToString()));
            nod.AppendChild(_comp_TopLine);
            XmlNode _comp_BottomLine = doc.CreateElement("LineBottom");
            _comp_BottomLine.AppendChild(doc.CreateTextNode(s.BottomLine.ToString()));
            nod.AppendChild(_comp_BottomLine);

            XmlNode _comp_SumField = doc.CreateElement("SumField");
            _comp_SumField.AppendChild(doc.CreateTextNode(s.SumField.ToString()));
            nod.AppendChild(_comp_SumField);

            // FormatString is stored as given, without checks, and CreateBravovioText assigns it
            // straight back.
            XmlNode _comp_FormatString = doc.CreateElement("Format");
            _comp_FormatString.AppendChild(doc.CreateTextNode(s.FormatString));
            nod.AppendChild(_comp_FormatString);
            XmlNode _comp_AutoSizeText = doc.CreateElement("AutoSize");
            _comp_AutoSizeText.AppendChild(doc.CreateTextNode(s.AutoSizeText.ToString()));
            nod.AppendChild(_comp_AutoSizeText);

            XmlNode _comp_Fill = doc.CreateElement("Fill");
            _comp_Fill.AppendChild(doc.CreateTextNode(s.FillRegion.ToString()));
            nod.AppendChild(_comp_Fill);
        }

        /// <summary>
        /// Has the same layout as the text writer, but without Text, DataField or SumField, and
        /// with an added TypText. The date format is stored under the same "Format" key that a text
        /// box uses for its FormatString.
        /// </summary>
        private void SaveBravovioDateTime(XmlDocument doc, XmlNode nod, bravovio_DrawDateTime s)
        {
            XmlNode _comp_X = doc.CreateElement("X");
            _comp_X.AppendChild(doc.CreateTextNode(s.Location.X.ToString()));
            nod.AppendChild(_comp_X);

            XmlNode _comp_Y = doc.CreateElement("Y");
            _comp_Y.AppendChild(doc.CreateTextNode(s.Location.Y.ToString()));
            nod.AppendChild(_comp_Y);


            XmlNode _comp_Height = doc.CreateElement("Height");
            _comp_Height.AppendChild(doc.CreateTextNode(s.Size.Height.ToString()));
            nod.AppendChild(_comp_Height);

            XmlNode _comp_Width = doc.CreateElement("Width");
            _comp_Width.AppendChild(doc.CreateTextNode(s.Size.Width.ToString()));
            nod.AppendChild(_comp_Width);

            XmlNode _comp_Color = doc.CreateElement("Color");
            _comp_Color.AppendChild(doc.CreateTextNode(s.BackColor.Name));
            nod.AppendChild(_comp_Color);

            XmlNode _comp_LineColor = doc.CreateElement("LineColor");
            _comp_LineColor.AppendChild(doc.CreateTextNode(s.LineColor.Name));
            nod.AppendChild(_comp_LineColor);

            XmlNode _comp_LineWidth = doc.CreateElement("LineWidth");
            _comp_LineWidth.AppendChild(doc.CreateTextNode(s.LineWidth.ToString()));
            nod.AppendChild(_comp_LineWidth);

            XmlNode _comp_FontName = doc.CreateElement("FontName");
            _comp_FontName.AppendChild(doc.CreateTextNode(s.Font.Name));
            nod.AppendChild(_comp_FontName);

            XmlNode _comp_FontSize = doc.CreateElement("FontSize");
            _comp_FontSize.AppendChild(doc.CreateTextNode(s.Font.Size.ToString()));
            nod.AppendChild(_comp_FontSize);

            XmlNode _comp_Bold = doc.CreateElement("Bold");
            _comp_Bold.AppendChild(doc.CreateTextNode(s.Font.Bold.ToString()));
            nod.AppendChild(_comp_Bold);

            XmlNode _comp_Italic = doc.CreateElement("Italic");
            _comp_Italic.AppendChild(doc.CreateTextNode(s.Font.Italic.ToString()));
            nod.AppendChild(_comp_Italic);

            XmlNode _comp_UnderLine = doc.CreateElement("UnderLine");
            _comp_UnderLine.AppendChild(doc.CreateTextNode(s.Font.Underline.ToString()));
            nod.AppendChild(_comp_UnderLine);


            XmlNode _comp_ColorText = doc.CreateElement("ColorText");
            _comp_ColorText.AppendChild(doc.CreateTextNode(s.ColorText.Name));
            nod.AppendChild(_comp_ColorText);

            XmlNode _comp_FormatDataTime = doc.CreateElement("Format");
            _comp_FormatDataTime.AppendChild(doc.CreateTextNode(s.FormatDataTime));
            nod.AppendChild(_comp_FormatDataTime);

            // Spelled "TextAligment", matching CreateBravovioDateText, not the "TextAlogment" used
            // for plain text.
            XmlNode _comp_TextAlignment = doc.CreateElement("TextAligment");
            _comp_TextAlignment.AppendChild(doc.CreateTextNode(s.TextAligment.ToString()));
            nod.AppendChild(_comp_TextAlignment);

            XmlNode _comp_LineAlignment = doc.CreateElement("LineAligment");
            _comp_LineAlignment.AppendChild(doc.CreateTextNode(s.LineAligment.ToString()));
            nod.AppendChild(_comp_LineAlignment);


            XmlNode _comp_LeftLine = doc.CreateElement("LeftLine");
            _comp_LeftLine.AppendChild(doc.CreateTextNode(s.LeftLine.ToString()));
            nod.AppendChild(_comp_LeftLine);
            XmlNode _comp_RightLine = doc.CreateElement("LineRight");
            _comp_RightLine.AppendChild(doc.CreateTextNode(s.RightLine.ToString()));
            nod.AppendChild(_comp_RightLine);
            XmlNode _comp_TopLine = doc.CreateElement("LineTop");
            _comp_TopLine.AppendChild(doc.CreateTextNode(s.TopLine.ToString()));
            nod.AppendChild(_comp_TopLine);
            XmlNode _comp_BottomLine = doc.CreateElement("LineBottom");
            _comp_BottomLine.AppendChild(doc.CreateTextNode(s.BottomLine.ToString()));
            nod.AppendChild(_comp_BottomLine);

            XmlNode _comp_Separated = doc.CreateElement("Separated");
            _comp_Separated.AppendChild(doc.CreateTextNode(s.SeparatedText.ToString()));
            nod.AppendChild(_comp_Separated);

            // TypText is written with ToString and restored with the component's
            // TypeTextFromString.
            XmlNode _comp_TypText = doc.CreateElement("TypText");
            _comp_TypText.AppendChild(doc.CreateTextNode(s.TypText.ToString()));
            nod.AppendChild(_comp_TypText);

            XmlNode _comp_AutoSizeText = doc.CreateElement("AutoSize");
            _comp_AutoSizeText.AppendChild(doc.CreateTextNode(s.AutoSizeText.ToString()));
            nod.AppendChild(_comp_AutoSizeText);

            XmlNode _comp_Fill = doc.CreateElement("Fill");
            _comp_Fill.AppendChild(doc.CreateTextNode(s.FillRegion.ToString()));
            nod.AppendChild(_comp_Fill);

        }

        /// <summary>
        /// Writes position, size, colours, line width, the checked state and DataField for a check
        /// box.
        /// </summary>
        private void SaveBravovioChek(XmlDocument doc, XmlNode nod, bravovio_drawCheckBox s)
        {
            XmlNode _comp_X = doc.CreateElement("X");
            _comp_X.AppendChild(doc.CreateTextNode(s.Location.X.ToString()));
            nod.AppendChild(_comp_X);

            XmlNode _comp_Y = doc.CreateElement("Y");
            _comp_Y.AppendChild(doc.CreateTextNode(s.Location.Y.ToString()));
            nod.AppendChild(_comp_Y);

            XmlNode _comp_Height = doc.CreateElement("Height");
            _comp_Height.AppendChild(doc.CreateTextNode(s.Size.Height.ToString()));
            nod.AppendChild(_comp_Height);

            XmlNode _comp_Width = doc.CreateElement("Width");
            _comp_Width.AppendChild(doc.CreateTextNode(s.Size.Width.ToString()));
            nod.AppendChild(_comp_Width);

            XmlNode _comp_Color = doc.CreateElement("Color");
            _comp_Color.AppendChild(doc.CreateTextNode(s.BackColor.Name));
            nod.AppendChild(_comp_Color);

            XmlNode _comp_LineColor = doc.CreateElement("LineColor");
            _comp_LineColor.AppendChild(doc.CreateTextNode(s.LineColor.Name));
            nod.AppendChild(_comp_LineColor);

            XmlNode _comp_LineWidth = doc.CreateElement("LineWidth");
            _comp_LineWidth.AppendChild(doc.CreateTextNode(s.LineWidth.ToString()));
            nod.AppendChild(_comp_LineWidth);

            // The spelling "Cheked" is the stored key that CreateBravovioCheck reads.
            XmlNode _comp_Checked = doc.CreateElement("Cheked");
            _comp_Checked.AppendChild(doc.CreateTextNode(s.Checked.ToString()));
            nod.AppendChild(_comp_Checked);

            XmlNode _comp_Data = doc.CreateElement("DataField");
            _comp_Data.AppendChild(doc.CreateTextNode(s.FieldName));
            nod.AppendChild(_comp_Data);
        }


        /// <summary>
        /// Inverse of SaveBravovioRegion. Every value element must exist and parse. A missing one
        /// makes the indexer return null and InnerText throw, and an unparsable number throws
        /// FormatException; neither is caught here or in GetComponentPage.
        /// </summary>
        private bravovio_Shape CreateBravovioRegion(XmlNode x, Control parent)
        {
            bravovio_Shape _newShape = new bravovio_Shape(parent);

            _newShape.Location = new Point(int.Parse(x["X"].InnerText), int.Parse(x["Y"].InnerText));

            _newShape.Size = new Size(int.Parse(x["Width"].InnerText), int.Parse(x["Height"].InnerText));
            _newShape.BackColor = GetColor(x["Color"].InnerText);
            _newShape.LineColor = GetColor(x["LineColor"].InnerText);
            _newShape.LineWidth = int.Parse(x["LineWidth"].InnerText);
            _newShape.bravovioRegion = _newShape.FromString(x["bravovioRegion"].InnerText);
            _newShape.FillRegion = Boolean.Parse(x["Fill"].InnerText);
            _newShape.Field = x["VisibleField"].InnerText;
            return _newShape;
        }
        /// <summary>
        /// Inverse of SaveBravovioText; it reads every element that method writes and fails in the
        /// same ways as CreateBravovioRegion when one is missing or malformed.
        /// </summary>
        private bravovio_DrawText CreateBravovioText(XmlNode x, Control parent)
        {
            bravovio_DrawText _newText = new bravovio_DrawText(parent);

            _newText.Location = new Point(int.Parse(x["X"].InnerText), int.Parse(x["Y"].InnerText));

            _newText.Size = new Size(int.Parse(x["Width"].InnerText), int.Parse(x["Height"].InnerText));
            _newText.BackColor = GetColor(x["Color"].InnerText);

            _newText.LineColor = GetColor(x["LineColor"].InnerText);
            _newText.LineWidth = int.Parse(x["LineWidth"].InnerText);


            // Boolean.Parse accepts "True" and "False" in any letter case, which covers what
            // bool.ToString wrote for the three style flags.
            System.Drawing.Font _f = GetFont
                (
                    x["FontName"].InnerText
                    , float.Parse(x["FontSize"].InnerText.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture)
                    , Boolean.Parse(x["Bold"].InnerText)
                    , Boolean.Parse(x["Italic"].InnerText)
                    , Boolean.Parse(x["UnderLine"].InnerText)
                );
            _newText.Font = _f;

            _newText.ColorText = GetColor(x["ColorText"].InnerText);
            // GetPreformString turns an encoded "~n~" back into n spaces; any other text is kept
            // as read.
            _newText.Text = GetPreformString(x["Text"].InnerText);
            _newText.SeparatedText = Boolean.Parse(x["Separated"].InnerText);
            _newText.FieldName = x["DataField"].InnerText;

            // This key uses the "TextAlogment" spelling that the text writer uses; the date-time
            // reader looks for "TextAligment" instead.
            _newText.TextAligment = _newText.FromString(x["TextAlogment"].InnerText);
            _newText.LineAligment = _newText.FromString(x["LineAligment"].InnerText);

            _newText.LeftLine = Boolean.Parse(x["LeftLine"].InnerText);
            _newText.RightLine = Boolean.Parse(x["LineRight"].InnerText);
            _newText.TopLine = Boolean.Parse(x["LineTop"].InnerText);
            _newText.BottomLine = Boolean.Parse(x["LineBottom"].InnerText);

            _newText.SumField = Boolean.Parse(x["SumField"].InnerText);
            _newText.FormatString = x["Format"].InnerText;

            _newText.AutoSizeText = Boolean.Parse(x["AutoSize"].InnerText);
            _newText.FillRegion = Boolean.Parse(x["Fill"].InnerText);

            return _newText;
        }
        /// <summary>
        /// Inverse of SaveBravovioDateTime. The shared "Format" key fills FormatDataTime here,
        /// while for a text box it fills FormatString.
        /// </summary>
        private bravovio_DrawDateTime CreateBravovioDateText(XmlNode x, Control parent)
        {
            bravovio_DrawDateTime _newText = new bravovio_DrawDateTime(parent);

            _newText.Location = new Point(int.Parse(x["X"].InnerText), int.Parse(x["Y"].InnerText));

            _newText.Size = new Size(int.Parse(x["Width"].InnerText), int.Parse(x["Height"].InnerText));
            _newText.BackColor = GetColor(x["Color"].InnerText);

            _newText.LineColor = GetColor(x["LineColor"].InnerText);
            _newText.LineWidth = int.Parse(x["LineWidth"].InnerText);


            System.Drawing.Font _f = GetFont
                (
                    x["FontName"].InnerText
                    , float.Parse(x["FontSize"].InnerText.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture)
                    , Boolean.Parse(x["Bold"].InnerText)
                    , Boolean.Parse(x["Italic"].InnerText)
                    , Boolean.Parse(x["UnderLine"].InnerText)
                );
            _newText.Font = _f;

            _newText.ColorText = GetColor(x["ColorText"].InnerText);
            _newText.FormatDataTime = x["Format"].InnerText;

            _newText.TextAligment = _newText.FromString(x["TextAligment"].InnerText);
            _newText.LineAligment = _newText.FromString(x["LineAligment"].InnerText);

            _newText.LeftLine = Boolean.Parse(x["LeftLine"].InnerText);
            _newText.RightLine = Boolean.Parse(x["LineRight"].InnerText);
            _newText.TopLine = Boolean.Parse(x["LineTop"].InnerText);
            _newText.BottomLine = Boolean.Parse(x["LineBottom"].InnerText);

            _newText.SeparatedText = Boolean.Parse(x["Separated"].InnerText);

            // Restored through the component's own TypeTextFromString, the counterpart of the
            // ToString the writer used.
            _newText.TypText = _newText.TypeTextFromString(x["TypText"].InnerText);

            _newText.FillRegion = Boolean.Parse(x["Fill"].InnerText);
            _newText.AutoSizeText = Boolean.Parse(x["AutoSize"].InnerText);

            return _newText;
        }

        /// <summary>
        /// Inverse of SaveBravovioChek; it reads the nine elements that method writes, including
        /// the "Cheked" key.
        /// </summary>
        private bravovio_drawCheckBox CreateBravovioCheck(XmlNode x, Control parent)
        {
            bravovio_drawCheckBox _newCheck = new bravovio_drawCheckBox(parent);

            _newCheck.Location = new Point(int.Parse(x["X"].InnerText), int.Parse(x["Y"].InnerText));

            _newCheck.Size = new Size(int.Parse(x["Width"].InnerText), int.Parse(x["Height"].InnerText));
            _newCheck.BackColor = GetColor(x["Color"].InnerText);

            _newCheck.LineColor = GetColor(x["LineColor"].InnerText);
            _newCheck.LineWidth = int.Parse(x["LineWidth"].InnerText);

            _newCheck.Checked = Boolean.Parse(x["Cheked"].InnerText);
            _newCheck.FieldName = x["DataField"].InnerText;
            return _newCheck;
        }

        /// <summary>
        /// Inverse of SaveBravovioLine. No Color is read, so the line keeps whatever back colour
        /// its constructor gives it.
        /// </summary>
        private bravovio_DrawLine CreateBravovioLine(XmlNode x, Control parent)
        {
            bravovio_DrawLine _newLine = new bravovio_DrawLine(parent);

            _newLine.Location = new Point(int.Parse(x["X"].InnerText), int.Parse(x["Y"].InnerText));

            _newLine.Size = new Size(int.Parse(x["Width"].InnerText), int.Parse(x["Height"].InnerText));

            _newLine.LineColor = GetColor(x["LineColor"].InnerText);
            _newLine.Orientation = _newLine.FromString(x["Orientation"].InnerText);
            _newLine.LineWidth = int.Parse(x["LineWidth"].InnerText);
            return _newLine;
        }


        /// <summary>
        /// Builds a font from the name and size in the regular style, then adds each requested
        /// style by creating a new Font from the previous one with that flag OR-ed in. For example,
        /// bold plus underline goes Regular, then Bold, then Bold | Underline; italic is skipped
        /// when its flag is false.
        /// </summary>
        private Font GetFont(string Name, float size, Boolean bolBold, Boolean bolItalic, Boolean bolUnderLine)
        {
            Font _f = new Font(Name, size);

            if (bolBold)
            {
                _f = new Font(_f, _f.Style | FontStyle.Bold);
            }
            if (bolItalic)
            {
                _f = new Font(_f, _f.Style | FontStyle.Italic);
            }
            if (bolUnderLine)
            {
                _f = new Font(_f, _f.Style | FontStyle.Underline);
            }
            return _f;
        }

        /// <summary>
        /// Reverses Color.Name as the save writes it: a known colour by its name, a custom one by
        /// its ARGB value in hex, such as "ff123456".
        /// </summary>
        private Color GetColor(string s)
        {
            int argb;
            // HexNumber parsing maps eight hex digits onto the full int range, so "ff123456"
            // becomes the negative int whose bits are 0xFF123456, and FromArgb keeps ff as the
            // alpha. Any text that is not pure hex falls through to FromName.
            if (int.TryParse(s, System.Globalization.NumberStyles.HexNumber, null, out argb)) return Color.FromArgb(argb);
            // FromName resolves a known colour name; for a name it does not know, it returns a
            // colour whose ARGB components are all zero rather than throwing.
            return Color.FromName(s);
        }

        /// <summary>
        /// Encodes a text made only of spaces as "~n~", n being its length, so that it survives the
        /// XML round trip; any other text, including the empty string, is returned unchanged. For
        /// example, "  " becomes "~2~" and " a" stays " a". Only the space character counts, so a
        /// text that contains a tab is kept as it is. s must not be null, since its Length is read
        /// first.
        /// </summary>
        private String PerformEmtyStrign(String s)
        {
            if (s.Length == 0)
            {
                return s;
            }

            // Counts the spaces; x equals Length only when every character is a space.
            int x = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == ' ') x++;
            }

            if (x == s.Length)
            {
                return "~" + s.Length.ToString() + "~";
            }
            return s;
        }

        /// <summary>
        /// Reverses PerformEmtyStrign. A text that both starts and ends with "~" and holds a
        /// number between them is taken as an encoded space count; a genuine text such as "~x~"
        /// is returned as it is.
        /// </summary>
        private String GetPreformString(String s)
        {
            // An empty text is returned at once; this is also what an empty element, such as one
            // holding an empty Text, loads as.
            if (s.Length == 0)
            {
                return s;
            }

            // A single "~" has length 1 and satisfies both checks, then holds no number.
            // Turns "~3~" into " 3 " and parses it as 3; the parse accepts the surrounding spaces.
            int x;
            // A text that was typed as, say, "~5~" also matches and loads as five spaces, because
            // nothing distinguishes it from an encoded count.
            if (s.StartsWith("~") && s.EndsWith("~") && int.TryParse(s.Replace('~', ' '), out x))
            {
                s = "";
                // Builds x spaces. A negative count, as in "~-2~", makes the loop run zero times
                // and gives an empty text.
                for (int i = 0; i < x; i++)
                {
                    s += " ";
                }
                return s;
            }

            return s;
        }
    }
}
