/*
 * Builds small modal WinForms dialogs in code: a one-line text prompt, a message box with an icon
 * and one button, and a yes/no box. It also supplies KeyPress handlers that limit a TextBox to
 * integers or decimal numbers, plus string and DataTable helpers. The dialogs share the icon codes
 * declared at the top and one sizing rule: the form grows to fit an auto-sized label, and the
 * buttons are then placed from the final size. A second class passes settings and fields to a
 * WelsaTix information form, then runs and shows it through Execute.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using FirebirdSql.Data.FirebirdClient;

namespace CalteNo
{
    public class BRAVOVIO_Utils
    {
        /// <summary>
        /// Icon codes for the int parameter of ShowMessage and MessageBoxReturn; 0 has no case in
        /// their switches, so it gets the same WinLogo icon as any unknown code.
        /// </summary>
        public const int msNone = 0;
        /// <summary>
        ///     1
        /// </summary>
        public const int msInformation = 1;
        /// <summary>
        ///    2
        /// </summary>
        public const int msQuestion = 2;
        /// <summary>
        ///    3
        /// </summary>
        public const int msWarining = 3;
        /// <summary>
        ///    4
        /// </summary>
        public const int msError = 4;
        /// <summary>
        ///    5
        /// </summary>
        public const int msWinLogo = 5;
        /// <summary>
        /// Buttons of the message dialogs, passed as their int.
        /// </summary>
        public enum BRAVOVIOMsgButton { mbOK, mbYesNo };

        /// <summary>
        /// Shows a modal prompt with a label and a text box preset to strQuery, and returns true
        /// only when the OK button is clicked; MaxLen caps how many characters can be typed.
        /// </summary>
        public static bool InputQuery(ref string strQuery, string strInfo, string strLabrl, int MaxLen)
        {
            Form fr = new Form();
            fr.Size = new Size(190, 110);
            fr.MinimizeBox = false;
            fr.MaximizeBox = false;
            fr.FormBorderStyle = FormBorderStyle.FixedDialog;
            fr.StartPosition = FormStartPosition.CenterParent;
            fr.ShowInTaskbar = false;
            fr.Text = strInfo;

            Label lb = new Label();
            lb.Parent = fr;
            lb.AutoSize = true;
            lb.Location = new Point(10, 5);
            lb.Text = strLabrl;

            TextBox tx = new TextBox();
            tx.Parent = fr;
            tx.MaxLength = MaxLen;
            tx.Location = new Point(10, 20);
            tx.Width = 165;
            tx.Text = strQuery;

            Button btnYes = new Button();
            btnYes.Parent = fr;
            btnYes.Text = "Да";
            btnYes.Location = new Point(10, 50);
            // Giving each button a DialogResult makes a click close the modal form with that
            // result, which the checks below read.
            btnYes.DialogResult = DialogResult.OK;

            Button btnNo = new Button();
            btnNo.Parent = fr;
            btnNo.Text = "Не";
            btnNo.Location = new Point(100, 50);
            btnNo.DialogResult = DialogResult.No;
            
            fr.ShowDialog();
            fr.Close();
            fr.Dispose();
            // Only OK writes the typed text back; No, or closing from the title bar (a Cancel
            // result), returns false and leaves strQuery as it was passed in.
            if (fr.DialogResult == DialogResult.OK)
            {
                strQuery = tx.Text;
                return true;
            }
            else if (fr.DialogResult == DialogResult.No)
                return false;
            return false;
        }

        /// <summary>
        /// Shows a modal notice with an icon chosen by im, the message in an auto-sized label and a
        /// single button; the form starts at 200×110 and grows to fit the label before the button
        /// is placed.
        /// </summary>
        public static void ShowMessage(string strMessage, string strInfo, int im)
        {
            int Start_X = 0;
            int Label_X = 10;
            Form fr = new Form();
            fr.Size = new Size(200, 110);
            fr.MinimizeBox = false;
            fr.MaximizeBox = false;            
            fr.FormBorderStyle = FormBorderStyle.FixedDialog;
            if (fr.ParentForm == null)
                fr.StartPosition = FormStartPosition.CenterScreen;
            else fr.StartPosition = FormStartPosition.CenterParent;
            fr.ShowInTaskbar = false;
            fr.Text = strInfo;

            // Start_X is the horizontal room kept for the icon; the label starts at 40, to its
            // right.
            Start_X = 30;
            
            PictureBox Pic = new PictureBox();
            Pic.Parent = fr;
            Pic.Location = new Point(5, 5);
            Pic.Size = new Size(20, 20);
            Pic.AutoSize = true;
            System.Drawing.Icon i;
            switch (im)
            {
                case msInformation:
                    i = System.Drawing.SystemIcons.Information;
                    break;
                case msQuestion:
                    i = System.Drawing.SystemIcons.Question;
                    break;
                case msWarining:
                    i = System.Drawing.SystemIcons.Warning;
                    break;
                case msError:
                    i = System.Drawing.SystemIcons.Error;
                    break;
                case msWinLogo:
                    i = System.Drawing.SystemIcons.WinLogo;
                    break;
                default:
                    i = System.Drawing.SystemIcons.WinLogo;
                    break;
            }
            Pic.Image = i.ToBitmap();
            Pic.Width = Start_X;
            Label_X = 40;

            Label lb = new Label();
            lb.Text = strMessage;
            lb.AutoSize = true;
            lb.Parent = fr;
            lb.Top = 10;
            lb.Left = Label_X;
            
            // The form grows once the label is 30 pixels or taller: for a 40-pixel label, 40 + 80
            // >= 110, so the height becomes 110 + 40 - 25 = 125.
            if (lb.Height + 80 >= fr.Height)
            {
                fr.Height = fr.Height + lb.Height - 25;
            }
            // A 100-pixel label gives 100 + 30 + 20 = 150, under 200, so the label is centred at
            // (200 - 100 + 30) / 2 = 65; a 180-pixel label instead widens the form to 180 + 30 +
            // 25 = 235.
            if (lb.Width + Start_X + 20 >= fr.Width)
            {
                fr.Width = lb.Width + Start_X + 25;
            }
            else
            {
                lb.Left = (fr.Width - lb.Width + Start_X) / 2;
            }
            
            Button btnYes = new Button();
            btnYes.Parent = fr;
            btnYes.Text = "Да";
            btnYes.Left = (fr.Width - btnYes.Width) / 2;
            btnYes.Top = fr.Height - btnYes.Height - 40;
            // As the form's cancel button it also answers the Escape key.
            fr.CancelButton = btnYes;
           
            fr.ShowDialog();
            fr.Close();
            fr.Dispose();
        }

        /// <summary>
        /// Yes/no form of ShowMessage on a form 220 pixels wide that returns true only for the OK
        /// button; a negative ms leaves out the icon, so the label starts at 10 and no icon room is
        /// kept.
        /// </summary>
        public static bool MessageBoxReturn(string strMessage, string strInfo, int ms)
        {
            int Start_X = 0;
            int Label_X = 10;
            Form fr = new Form();
            fr.Size = new Size(220, 110);
            fr.MinimizeBox = false;
            fr.MaximizeBox = false;
            fr.FormBorderStyle = FormBorderStyle.FixedDialog;
            fr.StartPosition = FormStartPosition.CenterParent;
            fr.ShowInTaskbar = false;
            fr.Text = strInfo;

            if (ms > -1)
            {
                Start_X = 30;

                PictureBox Pic = new PictureBox();
                Pic.Parent = fr;
                Pic.Location = new Point(5, 5);
                Pic.Size = new Size(20, 20);
                Pic.AutoSize = true;
                Icon i = SystemIcons.WinLogo;
                switch (ms)
                {
                    case msInformation:
                        i = System.Drawing.SystemIcons.Information;
                        break;
                    case msQuestion:
                        i = System.Drawing.SystemIcons.Question;
                        break;
                    case msWarining:
                        i = System.Drawing.SystemIcons.Warning;
                        break;
                    case msError:
                        i = System.Drawing.SystemIcons.Error;
                        break;
                    case msWinLogo:
                        i = System.Drawing.SystemIcons.WinLogo;
                        break;
                    default:
                        i = System.Drawing.SystemIcons.WinLogo;
                        break;
                }
                Pic.Image = i.ToBitmap();
                Pic.Width = Start_X;
                Label_X = 40;
            }

            Label lb = new Label();
            lb.Text = strMessage;
            lb.AutoSize = true;
            lb.Parent = fr;
            lb.Top = 10;
            lb.Left = Label_X;

            if (lb.Height + 80 >= fr.Height)
            {
                fr.Height = fr.Height + lb.Height - 25;
            }
            if (lb.Width + Start_X + 20 >= fr.Width)
            {
                fr.Width = lb.Width + Start_X + 25;
            }
            else
            {
                // Centred in the space right of the icon, as in ShowMessage.
                lb.Left = (fr.Width - lb.Width + Start_X) / 2;
            }

            Button btnYes = new Button();
            btnYes.Parent = fr;
            btnYes.Text = "Да";
            // Both buttons are placed from the final width: with 220 pixels and 75-pixel buttons,
            // the first lands at (220 - 150 - 40) / 2 = 15 and the second at (220 + 75 - 37 - 10)
            // / 2 = 124.
            btnYes.Left = (fr.Width - btnYes.Width * 2 - 40) / 2;
            btnYes.Top = fr.Height - btnYes.Height - 40;
            btnYes.DialogResult = DialogResult.OK;

            Button btnNo = new Button();
            btnNo.Parent = fr;
            btnNo.Text = "Не";
            btnNo.Left = (fr.Width + btnYes.Width - (btnYes.Width / 2) - 10) / 2;
            btnNo.Top = fr.Height - btnYes.Height - 40;
            btnNo.DialogResult = DialogResult.No;

            fr.ShowDialog();
            fr.Close();
            fr.Dispose();
            // Clicking No and closing the form both give false, so callers can't tell them apart.
            if (fr.DialogResult == DialogResult.OK)
                return true;
            else if (fr.DialogResult == DialogResult.No)
                return false;
            return false;
        }

        /// <summary>
        /// Click handler that moves the sender's form to (1, 1) and sizes it to its Parent control
        /// less 10 pixels each way; the sender must be a Control whose form has a Parent.
        /// </summary>
        public static void ClikToolMenu(object o, EventArgs e)
        {
            (o as Control).FindForm().Top = 1;
            (o as Control).FindForm().Left =1;
            (o as Control).FindForm().Width =(o as Control).FindForm().Parent.Width - 10;
            (o as Control).FindForm().Height = (o as Control).FindForm().Parent.Height - 10;
        }
        /// <summary>
        /// Same sizing for a handler whose sender is the form itself, without moving it.
        /// </summary>
        public static void ShowForm(object o, EventArgs e)
        {
            (o as Form).Height = (o as Form).Parent.Height - 10;
            (o as Form).Width = (o as Form).Parent.Width - 10;
        }
        /// <summary>
        /// Lets only digits and backspace (character code 8) through; setting Handled keeps any
        /// other key out of the TextBox.
        /// </summary>
        public static void KeyPressInt(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0'  | e.KeyChar > '9') & e.KeyChar != 8)
            {
                e.Handled = true;
                return;
            }
        }
        /// <summary>
        /// Like KeyPressDouble, but a '-' is also accepted once, at any position.
        /// </summary>
        public static void KeyPressDoubleMinus(object o, KeyPressEventArgs e)
        {
            // The current culture's currency decimal separator decides which key counts as the
            // decimal point.
            string strTemp = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator.ToString();

            if ((e.KeyChar < '0' | e.KeyChar > '9') & e.KeyChar != 8 & e.KeyChar.ToString() != strTemp & e.KeyChar.ToString() != "-")
            {
                e.Handled = true;
                return;
            }

            // PosString counts the separators already typed, so a second one is refused.
            if (e.KeyChar.ToString() == strTemp && BRAVOVIO_Utils.PosString((o as TextBox).Text, strTemp) > 0)
            {
                e.Handled = true;
                return;
            }
            if (e.KeyChar.ToString() == "-" && BRAVOVIO_Utils.PosString((o as TextBox).Text, "-") > 0)
            {
                e.Handled = true;
                return;
            }
        }
        /// <summary>
        /// Accepts digits, backspace and at most one decimal separator; the sender must be a
        /// TextBox.
        /// </summary>
        public static void KeyPressDouble(object o, KeyPressEventArgs e)
        {
            string strTemp = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator.ToString();

            if ((e.KeyChar < '0' | e.KeyChar > '9') & e.KeyChar != 8 & e.KeyChar.ToString() != strTemp)
            {
                e.Handled = true;
                return;
            }

            if (e.KeyChar.ToString() == strTemp && BRAVOVIO_Utils.PosString((o as TextBox).Text, strTemp) > 0)
            {
                e.Handled = true;
                return;
            }           
        }
        /// <summary>
        /// Counts the characters of strText that equal strF, e.g. 2 for ("a-b-c", "-"); an strF
        /// longer than one character never matches and gives 0.
        /// </summary>
        public static int PosString(string strText, string strF)
        {
            int RetV = 0;
            for (int i = 0; i < strText.Length; i++)
                if (strText[i].ToString() == strF)
                    RetV++;
            return RetV;
        }
        /// <summary>
        /// Appends a row with DBNull in every column; a column that doesn't allow nulls makes this
        /// throw.
        /// </summary>
        public static void AddEmptyRow(System.Data.DataTable t)
        {
            System.Data.DataRow nrw = t.NewRow();
            for (int i = 0; i < t.Columns.Count; i++)
                nrw[i] = DBNull.Value;
            t.Rows.Add(nrw);
        }
        /// <summary>
        /// Returns the zero-based field intField of strText split at Raz, collecting characters
        /// while the separator count equals intField. For ("a;bc;d", ';', 1) that gives "bc"; an
        /// empty field or an index past the last field gives an empty string.
        /// </summary>
        public static string  GetTextFieldValue(string strText, char Raz, int intField)
        {
            string str = "";
            int intCurrentField = 0;

            for (int i = 0; i < strText.Length; i++)
            {
                if (strText[i] == Raz) intCurrentField++;
                if (intCurrentField == intField && strText[i] != Raz)
                    str = str + strText[i];
            }
            return str;
        }
    }    
}

namespace GarveFen
{
    /// <summary>
    /// Wraps one WelsaTix.BRAVOVIO_FormInformationEx made in the constructor; every member hands
    /// its value straight to that form, so settings count only if made before Execute.
    /// </summary>
    public class GarveFen
    {
        WelsaTix.BRAVOVIO_FormInformationEx _frmEx;

        public GarveFen()
        {
            _frmEx = new WelsaTix.BRAVOVIO_FormInformationEx();
        }

        public FbConnection  DbConnection { set { _frmEx.dbConection = value ; } }
        public string main_TableName { set { _frmEx.TabeName = value; } }
        public string main_Name { set { _frmEx.MainName = value; } }
        public string save_Dir { set { _frmEx.Dir = value; } }
         
        public void AddField(string strField, string strDisplay, Type type)
        {
            _frmEx.AddField(strField, strDisplay, type);
        }

        public string SetFromatDecimal { set { _frmEx.FormatDecimal = value; } }

        public WelsaTix.TypeParams SetParams { set { _frmEx.SetParams = value; } }

        public bool SetPrintAutoSize { set { _frmEx.SetPrintAutoSize = value; } }

        public void SetPrinterMargin(float dblMarginleft, float dblMargintTop)
        {
            _frmEx.SetPrinterMargin(dblMarginleft, dblMargintTop);
        }

        /// <summary>
        /// Runs the form's own Execute, then shows it modally and closes it once the dialog
        /// returns.
        /// </summary>
        public void Execute()
        {
            _frmEx.Execute();
            _frmEx.ShowDialog();
            _frmEx.Close();
        }
    }
}
