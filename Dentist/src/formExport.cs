/*
 * Exports the current doctor's patient rows (those whose ID_LEKAR equals splashForm.id_lekar) from
 * the PAZIENT table to an XML file, or inserts patients read from such a file back into that
 * table. button1 fills txtFile with a path from a save or open dialog, chosen by its caption.
 * button2 then runs export or import, also chosen by its caption, and switches its caption to the
 * close caption, so its next click closes the form. For export, the hidden txtId box holds 0 to
 * take all of the doctor's patients or a patient ID to take just one. The hidden txtName box
 * supplies the default file name for a single patient.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using FirebirdSql.Data.FirebirdClient;
using System.Security.Cryptography;

namespace Dentist
{
	/// <summary>
	/// Summary description for formExport.
	/// </summary>
	public class formExport : System.Windows.Forms.Form
	{
		/// <summary>
		/// AddExtension is false in the designer, so button1_Click appends ".xml" to the chosen
		/// name itself.
		/// </summary>
		private System.Windows.Forms.SaveFileDialog saveToXml;
		private System.Windows.Forms.ProgressBar progressBar1;
		public System.Windows.Forms.Button button1;
		public System.Windows.Forms.TextBox txtFile;
		public System.Windows.Forms.Label lblExport;
		public System.Windows.Forms.Button button2;
		private System.Windows.Forms.OpenFileDialog openFromXml;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Hidden box that must hold an integer: 0 exports all of the doctor's patients and any
        /// other value exports that single patient ID.
        /// </summary>
        public System.Windows.Forms.TextBox txtId;
        public System.Windows.Forms.TextBox txtName;
        private Label label1;

		public formExport()
		{			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// The caption decides the dialog: the save caption opens saveToXml, with "patients" or
		/// txtName as the default name, and the open caption opens openFromXml. Either way the
		/// chosen path lands in txtFile, which button2_Click and the export and import methods
		/// read.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if(button1.Text.Equals("Запиши в ..."))
			{
                if (Convert.ToInt32(this.txtId.Text) == 0)
                {
                    saveToXml.FileName = "patients";
                }
                else
                {
                    saveToXml.FileName = this.txtName.Text;
                }
                if (saveToXml.ShowDialog() == DialogResult.OK)
                {
                    // Reads the last four characters as the extension. "C:\d\p.xml" stays as it
                    // is, and "C:\d\p" becomes "C:\d\p.xml". Only ".xml" or ".XML" match exactly,
                    // so "p.Xml" becomes "p.Xml.xml".
                    int l = saveToXml.FileName.Length - 1;
                    string n = saveToXml.FileName[l - 3].ToString()
                        + saveToXml.FileName[l - 2].ToString()
                        + saveToXml.FileName[l - 1].ToString() 
                        + saveToXml.FileName[l].ToString()
                        ;

                    if (n.Equals(".xml")|| n.Equals(".XML"))
                    {
                        txtFile.Text = saveToXml.FileName;
                    }
                    else
                    {
                        txtFile.Text = saveToXml.FileName + ".xml";
                    }
                }
			}

			// Both caption tests run on every click, but a caption can match only one of them.
			if(button1.Text.Equals("Избери файл"))
			{
			      
				if(openFromXml.ShowDialog() == DialogResult.OK)
				{
					txtFile.Text = openFromXml.FileName;
				}
			}
		}

		/// <summary>
		/// opt 0 selects every patient of the current doctor, and any other value selects that
		/// patient ID. Builds an emg root with one patients element per row, each holding seventeen
		/// named column elements, then saves to the path in txtFile.
		/// </summary>
		private void createXmlFile(int opt)
		{
			XmlDocument xmlDoc = new XmlDocument();
			// XmlDocument.Save writes the file in the encoding named by this declaration, so
			// Cyrillic text is stored as windows-1251.
			XmlNode xnDoc = xmlDoc.CreateXmlDeclaration("1.0","windows-1251",null);
			xmlDoc.AppendChild(xnDoc);
			XmlNode rootNod = xmlDoc.CreateElement("emg");
			xmlDoc.AppendChild(rootNod);

			#region Dialects file
			try
			{
				string sqlCmd = "";
				if (opt == 0)
				{
					// The single-patient query also filters by doctor, so an ID that belongs to
					// another doctor exports no rows.
					sqlCmd = "SELECT * FROM PAZIENT WHERE ID_LEKAR=@id_lekar";
				}
				else
				{
					sqlCmd = "SELECT * FROM PAZIENT WHERE ID=@id and ID_LEKAR=@id_lekar";
				}
				FbDataAdapter da = new FbDataAdapter(sqlCmd, MainForm.mainConn);
				if (opt != 0)
				{
					da.SelectCommand.Parameters.AddWithValue("@id", opt);
				}
				da.SelectCommand.Parameters.AddWithValue("@id_lekar", splashForm.id_lekar);
				DataTable dt = new DataTable();
				da.Fill(dt);
				// Value runs from 0 to Count-1, hence Count-1 as the maximum. Math.Max keeps it at
				// 0 on an empty result, which still saves a file with only the root element.
				progressBar1.Maximum = Math.Max(dt.Rows.Count - 1, 0);
				for(int i = 0; i < dt.Rows.Count; i++)
				{
					progressBar1.Value = i;

                    XmlNode p = xmlDoc.CreateElement("patients");
				    rootNod.AppendChild(p);

				    XmlNode Name = xmlDoc.CreateElement("name");
				    // DBNull.ToString() gives an empty string, so NULL columns become empty
				    // elements. These element names are the ones importPazients reads back.
				    Name.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["NAME"].ToString()));
				    p.AppendChild(Name);

				    XmlNode prezime = xmlDoc.CreateElement("prezime");
				    prezime.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["PREZIME"].ToString()));
				    p.AppendChild(prezime);

				    XmlNode family = xmlDoc.CreateElement("family");
				    family.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["FAMILY"].ToString()));
				    p.AppendChild(family);

				    XmlNode egn = xmlDoc.CreateElement("egn");
				    egn.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["EGN"].ToString()));
				    p.AppendChild(egn);

				    XmlNode pol = xmlDoc.CreateElement("pol");
				    pol.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["POL"].ToString()));
				    p.AppendChild(pol);

				    XmlNode grajdan = xmlDoc.CreateElement("grajdan");
				    grajdan.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["GRAJDAN"].ToString()));
				    p.AppendChild(grajdan);

				    XmlNode phone = xmlDoc.CreateElement("phone");
				    phone.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["PHONE"].ToString()));
				    p.AppendChild(phone);

				    XmlNode gsm = xmlDoc.CreateElement("gsm");
				    gsm.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["GSM"].ToString()));
				    p.AppendChild(gsm);

				    XmlNode mail = xmlDoc.CreateElement("mail");
				    mail.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["MAIL"].ToString()));
				    p.AppendChild(mail);

				    XmlNode sity = xmlDoc.CreateElement("sity");
				    sity.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["SITY"].ToString()));
				    p.AppendChild(sity);

				    XmlNode street = xmlDoc.CreateElement("street");
				    street.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["STREET"].ToString()));
				    p.AppendChild(street);

				    XmlNode nom = xmlDoc.CreateElement("nom");
				    nom.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["NOM"].ToString()));
				    p.AppendChild(nom);

				    XmlNode vhod = xmlDoc.CreateElement("vhod");
				    vhod.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["VHOD"].ToString()));
				    p.AppendChild(vhod);

				    XmlNode etaj = xmlDoc.CreateElement("etaj");
				    etaj.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["ETAJ"].ToString()));
				    p.AppendChild(etaj);

				    XmlNode app = xmlDoc.CreateElement("app");
				    app.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["APP"].ToString()));
				    p.AppendChild(app);

				    XmlNode works = xmlDoc.CreateElement("works");
				    works.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["WORKS"].ToString()));
				    p.AppendChild(works);

				    XmlNode amb = xmlDoc.CreateElement("amb");
				    amb.AppendChild(xmlDoc.CreateTextNode(dt.Rows[i]["AMB"].ToString()));
				    p.AppendChild(amb);
				}
				da.Dispose();
				dt.Dispose();
			}
			catch (FirebirdSql.Data.FirebirdClient.FbException x)
			{
				MessageBox.Show(x.ToString());
			}
            #endregion
          
			// Save replaces any existing file at this path.
			xmlDoc.Save(txtFile.Text);
			xmlDoc.RemoveAll();
			MessageBox.Show("Експортът е завършен!");
		}




		/// <summary>
		/// Each /emg/patients node becomes one insert, with a new ID from the ID_PAZIENT sequence
		/// and the current doctor as ID_LEKAR. The file carries no IDs, so an import always creates
		/// new rows.
		/// </summary>
		private void importPazients()
		{
			#region Dialects

			XmlDocument xmlDoc = new XmlDocument();
			// With a null resolver, Load fetches no external DTDs or entities.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(txtFile.Text);    
			XmlNodeList nodeList = xmlDoc.SelectNodes("/emg/patients");

			// Value is incremented before each row, so after the last of N rows it equals N.
			progressBar1.Maximum = nodeList.Count;

			foreach (XmlNode node in nodeList)
			{
				progressBar1.Value++;

				string insertCommand =
						"insert into pazient (id,id_lekar,Name,Prezime,Family,EGN,Pol,Grajdan,Phone,GSM,Mail,Sity,Street,Nom,Vhod,Etaj,App,Works,Amb,SERNAME,SERFAMILY) values (NEXT VALUE FOR ID_PAZIENT,@id_lekar,@Name,@Prezime,@Family,@EGN,@Pol,@Grajdan,@Phone,@GSM,@Mail,@Sity,@Street,@Nom,@Vhod,@Etaj,@App,@Works,@Amb,@SERNAME,@SERFAMILY)";

				FbCommand myCommand = new FbCommand();
				myCommand.Connection = MainForm.mainConn;
				myCommand.Parameters.Add("@id_lekar", FbDbType.Integer).Value = splashForm.id_lekar;
				// Each element read here must be present in the node, since node["..."] yields
				// null for a missing child.
				myCommand.Parameters.Add("@Name", FbDbType.VarChar).Value = node["name"].InnerText;        
				myCommand.Parameters.Add("@Prezime", FbDbType.VarChar).Value = node["prezime"].InnerText;        
				myCommand.Parameters.Add("@Family", FbDbType.VarChar).Value = node["family"].InnerText;        
				myCommand.Parameters.Add("@EGN", FbDbType.VarChar).Value = node["egn"].InnerText;        
				myCommand.Parameters.Add("@Pol", FbDbType.VarChar).Value = node["pol"].InnerText;        
				myCommand.Parameters.Add("@Grajdan", FbDbType.VarChar).Value = node["grajdan"].InnerText;        
				myCommand.Parameters.Add("@Phone", FbDbType.VarChar).Value = node["phone"].InnerText;        
				myCommand.Parameters.Add("@GSM", FbDbType.VarChar).Value = node["gsm"].InnerText;        
				myCommand.Parameters.Add("@Mail", FbDbType.VarChar).Value = node["mail"].InnerText;        
				myCommand.Parameters.Add("@Sity", FbDbType.VarChar).Value = node["sity"].InnerText;        
				myCommand.Parameters.Add("@Street", FbDbType.VarChar).Value = node["street"].InnerText;        
				myCommand.Parameters.Add("@Nom", FbDbType.VarChar).Value = node["nom"].InnerText;        
				myCommand.Parameters.Add("@Vhod", FbDbType.VarChar).Value = node["vhod"].InnerText;        
				myCommand.Parameters.Add("@Etaj", FbDbType.VarChar).Value = node["etaj"].InnerText;        
				myCommand.Parameters.Add("@App", FbDbType.VarChar).Value = node["app"].InnerText;        
				myCommand.Parameters.Add("@Works", FbDbType.Text).Value = node["works"].InnerText;        
				
				// Amb is stored only when its text parses as an integer other than -1. "12" is
				// passed on as "12", while "abc" or "" makes Convert.ToInt32 throw, leaving -1, so
				// Amb is sent as null.
				int amb = -1;
				try
				{
					amb = Convert.ToInt32(node["amb"].InnerText);
				}
				catch
				{
					amb = -1;
				}

				if (amb == -1 || node["amb"].InnerText == "")
				{
					myCommand.Parameters.Add("@Amb", FbDbType.VarChar).Value = null;        
				}
				else
				{
					myCommand.Parameters.Add("@Amb", FbDbType.VarChar).Value = node["amb"].InnerText;        
				}

				// SERNAME and SERFAMILY receive upper-case copies of name and family.
				myCommand.Parameters.Add("@SERNAME", FbDbType.VarChar).Value = node["name"].InnerText.ToUpper();

				myCommand.Parameters.Add("@SERFAMILY", FbDbType.VarChar).Value = node["family"].InnerText.ToUpper();
				
				
				
				// Each patient gets its own transaction, begun once its values are read. A failed
				// insert is rolled back and reported, and the loop goes on, so rows already
				// imported stay committed.
				FbTransaction myTransaction = MainForm.mainConn.BeginTransaction();
				myCommand.Transaction = myTransaction;
				
				try
				{
					
					myCommand.CommandText = insertCommand;
					myCommand.ExecuteNonQuery();
					myTransaction.Commit();
				}
				catch (FbException x)
				{
					// A failed insert is undone and reported, and the loop continues with the next
					// patient.
					myTransaction.Rollback();
					MessageBox.Show(x.ToString());
				}
				myCommand.Dispose();
				myTransaction.Dispose();
			}
			MessageBox.Show("Импорта е завършен!");
			#endregion

		}


		/// <summary>
		/// The export caption is the designer default. After a run the caption becomes the close
		/// caption, so a second click calls Close() and neither operation repeats. Close() does not
		/// return early, but with that caption the later tests match nothing and only the cursor is
		/// reset.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			if(button2.Text == "Затвори")
			{
				this.Close();
			}

			// Export and import both need a path, so an empty txtFile stops here with a message.
			if(txtFile.Text == "")
			{
				MessageBox.Show("Не сте избрали файл!");
				return;
			}
			if(button2.Text == "ЕКСПОРТ")
			{
				this.Cursor = Cursors.WaitCursor;
                // Both branches pass the parsed txtId value, so 0 means all patients and anything
                // else means one ID.
                if (Convert.ToInt32(this.txtId.Text) == 0)
                {
                    createXmlFile(0);
                }
                else
                {
                    createXmlFile(Convert.ToInt32(this.txtId.Text));
                }
                
				button2.Text = "Затвори";
			}

			if(button2.Text == "ИМПОРТ")
			{
				this.Cursor = Cursors.WaitCursor;
				importPazients();
				button2.Text = "Затвори";
			}
			this.Cursor = Cursors.Default;
		
		}

        /// <summary>
        /// button1 and button2 both use this handler and button2_MouseLeave, so they act on sender
        /// rather than on a fixed button.
        /// </summary>
        private void button2_MouseHover(object sender, EventArgs e)
        {
            (sender as Button).BackgroundImage = pazient_res.bt_ora;
        }

        private void button2_MouseLeave(object sender, EventArgs e)
        {
            (sender as Button).BackgroundImage = pazient_res.bt_ora_dark;
        }


		#region region
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released, and only when disposing is true.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout: txtId and txtName are invisible, and button2 starts with the export
		/// caption.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formExport));
            this.txtFile = new System.Windows.Forms.TextBox();
            this.lblExport = new System.Windows.Forms.Label();
            this.saveToXml = new System.Windows.Forms.SaveFileDialog();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.openFromXml = new System.Windows.Forms.OpenFileDialog();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button2 = new System.Windows.Forms.Button();
            this.txtId = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtFile
            // 
            this.txtFile.BackColor = System.Drawing.Color.Gainsboro;
            this.txtFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFile.Location = new System.Drawing.Point(31, 91);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(318, 20);
            this.txtFile.TabIndex = 3;
            // 
            // lblExport
            // 
            this.lblExport.Location = new System.Drawing.Point(110, 124);
            this.lblExport.Name = "lblExport";
            this.lblExport.Size = new System.Drawing.Size(350, 22);
            this.lblExport.TabIndex = 4;
            this.lblExport.Text = "Експортират се само данните записани в полето \"Лични данни\"!";
            // 
            // saveToXml
            // 
            this.saveToXml.AddExtension = false;
            this.saveToXml.FileName = "patients";
            this.saveToXml.Filter = "XML file (*.xml)|*.xml";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(31, 198);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(429, 23);
            this.progressBar1.TabIndex = 6;
            // 
            // openFromXml
            // 
            this.openFromXml.Filter = "XML file (*.xml)|*.xml";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = pazient_res.imp;
            this.pictureBox1.Location = new System.Drawing.Point(22, 112);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(85, 80);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // button2
            // 
            this.button2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button2.BackgroundImage")));
            this.button2.Cursor = System.Windows.Forms.Cursors.Default;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.button2.Location = new System.Drawing.Point(193, 154);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(126, 30);
            this.button2.TabIndex = 5;
            this.button2.Text = "ЕКСПОРТ";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.MouseLeave += new System.EventHandler(this.button2_MouseLeave);
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button2.MouseHover += new System.EventHandler(this.button2_MouseHover);
            // 
            // txtId
            // 
            this.txtId.Location = new System.Drawing.Point(337, 146);
            this.txtId.Name = "txtId";
            this.txtId.Size = new System.Drawing.Size(100, 20);
            this.txtId.TabIndex = 8;
            this.txtId.Visible = false;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(337, 172);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(100, 20);
            this.txtName.TabIndex = 9;
            this.txtName.Visible = false;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(469, 54);
            this.label1.TabIndex = 10;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // button1
            // 
            this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.button1.Location = new System.Drawing.Point(355, 90);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(105, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Запиши в ...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.MouseLeave += new System.EventHandler(this.button2_MouseLeave);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.MouseHover += new System.EventHandler(this.button2_MouseHover);
            // 
            // formExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(493, 235);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.lblExport);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.button1);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formExport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Експорт";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion

    }
}
