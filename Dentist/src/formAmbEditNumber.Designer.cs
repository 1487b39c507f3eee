using System;
using System.Data;
using System.Windows.Forms;
namespace Dentist
{
	class formAmbEditNumber : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.DateTimePicker dateAmb;
        public string _ID_LEKAR = "0";
        public string _ID_PAZIENT = "0";

        private System.Windows.Forms.Label label19;

        public System.Windows.Forms.TextBox txtAmbNo;
        public string _OLD_AMB_NOMER = "0";
        public System.DateTime _OLD_AMB_DATE;
        private System.Windows.Forms.Label label25;
         public bool is_from_load_amb = false;

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.IContainer components = null;

		public formAmbEditNumber()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        public static string _RES_AMB_NO = "0";
        public static bool is_ok = false;

        public static DateTime _RES_DATE_AMB;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.dateAmb = new System.Windows.Forms.DateTimePicker();
            this.label19 = new System.Windows.Forms.Label();
            this.txtAmbNo = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(122, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 16);
            this.label1.TabIndex = 485;
            this.label1.Text = "/";
            // 
            // dateAmb
            // 
            this.dateAmb.CustomFormat = "dd.MM.yyyy";
            this.dateAmb.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateAmb.Location = new System.Drawing.Point(136, 57);
            this.dateAmb.Name = "dateAmb";
            this.dateAmb.Size = new System.Drawing.Size(86, 20);
            this.dateAmb.TabIndex = 484;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label19.Location = new System.Drawing.Point(9, 9);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(169, 16);
            this.label19.TabIndex = 482;
            this.label19.Text = "АМБУЛАТОРЕН ЛИСТ";
            // 
            // txtAmbNo
            // 
            this.txtAmbNo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtAmbNo.ForeColor = System.Drawing.Color.Black;
            this.txtAmbNo.Location = new System.Drawing.Point(42, 57);
            this.txtAmbNo.MaxLength = 10;
            this.txtAmbNo.Name = "txtAmbNo";
            this.txtAmbNo.Size = new System.Drawing.Size(77, 20);
            this.txtAmbNo.TabIndex = 483;
            this.txtAmbNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAmbNo_KeyPress);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.BackColor = System.Drawing.Color.Transparent;
            this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label25.Location = new System.Drawing.Point(39, 42);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(19, 13);
            this.label25.TabIndex = 486;
            this.label25.Text = "№";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(135, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 487;
            this.label2.Text = "От дата";
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.button1.Location = new System.Drawing.Point(57, 83);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(152, 42);
            this.button1.TabIndex = 488;
            this.button1.Text = "Промени";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // formAmbEditNumber
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::Dentist.pazient_res.fon_new;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(270, 137);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateAmb);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.txtAmbNo);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.Black;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formAmbEditNumber";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Редакция номер и дата";
            this.Load += new System.EventHandler(this.formAmbEditNumber_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void txtAmbNo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
            e = dentistLib.isINT(sender, e);
		}

        private void formAmbEditNumber_Load(object sender, EventArgs e)
        {
            is_ok = false;

            txtAmbNo.Text = _OLD_AMB_NOMER;
            dateAmb.Value = _OLD_AMB_DATE;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            int no = 0;
            try
            {
                no = Convert.ToInt32(txtAmbNo.Text);
            }
            catch
            {
                MessageBox.Show("Невалиден номер!");
                return;
            }
            txtAmbNo.Text = no.ToString();

            if (is_from_load_amb)
                is_from_amb_List_true();
            else
                is_from_amb_List_false();
        }

        private void is_from_amb_List_false()
        {
            int no = 0;
            int amb_no = 0;
            try
            {
                no = Convert.ToInt32(txtAmbNo.Text);
                amb_no = no;
            }
            catch
            {
                MessageBox.Show("Невалидна година или номер!");
                return;
            }

            int years = dateAmb.Value.Year;
            
            if (((dateAmb.Value.Date.Month!= _OLD_AMB_DATE.Date.Month)||(dateAmb.Value.Date.Year != _OLD_AMB_DATE.Date.Year ))&&

                ((dateAmb.Value.Month != _OLD_AMB_DATE.Date.Month) || (dateAmb.Value.Year != _OLD_AMB_DATE.Date.Year)))
            {
                MessageBox.Show("Старата и новата дата са в различен период от месец и година! Това не е позволено - дейностите са с дата в различен период!");
                return;
            }
            
            string id_lekar = "0";
            string sql = "";
            bool by_lekar = false;
            if (dentistLib.getSrvOptFromNumber(5) == 1)
            {
                id_lekar = "0";
                sql = "select AMBLIST_NO from AMBLIST where YEARS=@years and AMBLIST_NO=@amb_no AND AMBLIST_NO!=@old_amb_no";
            }
            else
            {
                id_lekar = _ID_LEKAR;
                by_lekar = true;
                sql = "select AMBLIST_NO from AMBLIST where id_lekar=@id_lekar and YEARS=@years and AMBLIST_NO=@amb_no AND AMBLIST_NO!=@old_amb_no";
            }

            FirebirdSql.Data.FirebirdClient.FbDataAdapter da = new FirebirdSql.Data.FirebirdClient.FbDataAdapter(sql, MainForm.mainConn);
            if (by_lekar)
                da.SelectCommand.Parameters.AddWithValue("@id_lekar", id_lekar);
            da.SelectCommand.Parameters.AddWithValue("@years", years);
            da.SelectCommand.Parameters.AddWithValue("@amb_no", txtAmbNo.Text);
            da.SelectCommand.Parameters.AddWithValue("@old_amb_no", _OLD_AMB_NOMER);
            DataTable dt = new DataTable();
            da.Fill(dt);
            
            if (dt.Rows.Count > 0)
            {
                MessageBox.Show("Вече съществува този номер за Амбулаторен лист за тази година!");
                da.Dispose();
                dt.Dispose();
                return;
            }
            da.Dispose();
            dt.Dispose();

             //Прави se промяна на номера в таблици AMBLIST, AMBLIST_DEI, MANIPUL_PAZIENT, AMB_BL_119A, AMB_BL_3, AMB_BL_3A, AMB_BL_4_MDD, AMB_BL_6
             string[] query_amb1 = new string[9];
             string[] query_amb3 = new string[9];

            query_amb3[0] = "UPDATE AMBLIST SET AMBLIST_NO=" + amb_no + ",YEARS=" + (dateAmb.Value.Date.Year).ToString() + ",DATES='" + dateAmb.Value.Date.ToString(MainForm.formatDate) + "' WHERE AMBLIST_NO=" + _OLD_AMB_NOMER + " AND DATES='" + _OLD_AMB_DATE.Date.ToString(MainForm.formatDate) + "' AND YEARS=" + _OLD_AMB_DATE.Date.Year.ToString() + " AND ID_LEKAR=" + _ID_LEKAR + " AND ID_PAZIENT=" + _ID_PAZIENT;
            query_amb3[1] = "UPDATE AMBLIST_DEI SET ID_AMB=" + amb_no + ",YEARS=" + (dateAmb.Value.Date.Year).ToString() + " WHERE ID_AMB=" + _OLD_AMB_NOMER + " AND YEARS=" + _OLD_AMB_DATE.Date.Year.ToString() + " AND ID_LEKAR=" + _ID_LEKAR + " AND ID_PAZIENT=" + _ID_PAZIENT;
            query_amb3[2] = "UPDATE MANIPUL_PAZIENT SET AMB=" + amb_no + ",YEARS=" + (dateAmb.Value.Date.Year).ToString() + " WHERE AMB=" + _OLD_AMB_NOMER + " AND YEARS=" + _OLD_AMB_DATE.Date.Year.ToString() + " AND ID_LEKAR=" + _ID_LEKAR + " AND ID_PAZIENT=" + _ID_PAZIENT;
            query_amb3[3] = "UPDATE AMB_BL_119A SET ID_AMB=" + amb_no + ",YEARS=" + (dateAmb.Value.Date.Year).ToString() + " WHERE ID_AMB=" + _OLD_AMB_NOMER + " AND YEARS=" + _OLD_AMB_DATE.Date.Year.ToString() + " AND ID_LEKAR=" + _ID_LEKAR + " AND ID_PAZIENT=" + _ID_PAZIENT;
            query_amb3[4] = "UPDATE AMB_BL_3 SET ID_AMB=" + amb_no + ",YEARS=" + (dateAmb.Value.Date.Year).ToString() + " WHERE ID_AMB=" + _OLD_AMB_NOMER + " AND YEARS=" + _OLD_AMB_DATE.Date.Year.ToString() + " AND ID_LEKAR=" + _ID_LEKAR + " AND ID_PAZIENT=" + _ID_PAZIENT;
            query_amb3[5] = "UPDATE AMB_BL_3A SET ID_AMB=" + amb_no + ",YEARS=" + (dateAmb.Value.Date.Year).ToString() + " WHERE ID_AMB=" + _OLD_AMB_NOMER + " AND YEARS=" + _OLD_AMB_DATE.Date.Year.ToString() + " AND ID_LEKAR=" + _ID_LEKAR + " AND ID_PAZIENT=" + _ID_PAZIENT;
            query_amb3[6] = "UPDATE AMB_BL_4_MDD SET ID_AMB=" + amb_no + ",YEARS=" + (dateAmb.Value.Date.Year).ToString() + " WHERE ID_AMB=" + _OLD_AMB_NOMER + " AND YEARS=" + _OLD_AMB_DATE.Date.Year.ToString() + " AND ID_LEKAR=" + _ID_LEKAR + " AND ID_PAZIENT=" + _ID_PAZIENT;
            query_amb3[7] = "UPDATE AMB_BL_6 SET ID_AMB=" + amb_no + ",YEARS=" + (dateAmb.Value.Date.Year).ToString() + " WHERE ID_AMB=" + _OLD_AMB_NOMER + " AND YEARS=" + _OLD_AMB_DATE.Date.Year.ToString() + " AND ID_LEKAR=" + _ID_LEKAR + " AND ID_PAZIENT=" + _ID_PAZIENT;

            int brojach_amb = 0;
            try
            {
                brojach_amb = int.Parse(dentistLib.getBroiach(id_lekar.ToString(), "1", true));
            }
            catch
            {
                brojach_amb = 0;
            }
            if (amb_no > brojach_amb)
            {
                query_amb3[8] = "update DOCSBROI set NUMBER=" + amb_no + " where DOCS=1 and id_lekar=" + id_lekar.ToString();
            }

            for (int i = 0; i < query_amb1.Length; i++)
            {
                query_amb1[i] = query_amb3[i];
            }
            int returnValue = dentistLib.execSQLBig1(query_amb1, "Грешка при актуализацията!");
            if (returnValue == 1)
            {
                _RES_AMB_NO = txtAmbNo.Text;
                _RES_DATE_AMB = dateAmb.Value.Date;
                is_ok = true;
                Close();
            }
        }

        private void is_from_amb_List_true()
        {
            int no = 0;
            int years = 0;
            int amb_no = 0;
            try
            {
                no = Convert.ToInt32(txtAmbNo.Text);
                years = dateAmb.Value.Date.Year;
                amb_no = no;
            }
            catch
            {
                MessageBox.Show("Невалидна година или номер!");
                return;
            }
            

            string id_lekar = "0";
            string sql = "";
            bool by_lekar = false;
            if (dentistLib.getSrvOptFromNumber(5) == 1)
            {
                id_lekar = "0";
                sql = "select AMBLIST_NO from AMBLIST where YEARS=@years and AMBLIST_NO=@amb_no";
            }
            else
            {
                id_lekar = _ID_LEKAR;
                by_lekar = true;
                sql = "select AMBLIST_NO from AMBLIST where id_lekar=@id_lekar and YEARS=@years and AMBLIST_NO=@amb_no";
            }

            FirebirdSql.Data.FirebirdClient.FbDataAdapter da = new FirebirdSql.Data.FirebirdClient.FbDataAdapter(sql, MainForm.mainConn);
            if (by_lekar)
                da.SelectCommand.Parameters.AddWithValue("@id_lekar", id_lekar);
            da.SelectCommand.Parameters.AddWithValue("@years", years);
            da.SelectCommand.Parameters.AddWithValue("@amb_no", txtAmbNo.Text);
            DataTable dt = new DataTable();
            da.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    MessageBox.Show("Вече съществува този номер за Амбулаторен лист за тази година!");
                    da.Dispose();
                    dt.Dispose();
                    return;
                }
            da.Dispose();
            dt.Dispose();
            string txt_query="";
            int brojach_amb = 0;
            try
            {
                brojach_amb = int.Parse(dentistLib.getBroiach(id_lekar.ToString(), "1", true));
            }
            catch
            {
                brojach_amb = 0;
            }
            if (amb_no > brojach_amb)
            {
                    txt_query = "update DOCSBROI set NUMBER=" + amb_no + " where DOCS=1 and id_lekar=" + id_lekar.ToString();
                dentistLib.execSQL(txt_query, "Грешка при актуализирането на брояча към номер " + (amb_no).ToString() + ". Може да го направите ръчно от Броячи на документите!");
                
            }
             _RES_AMB_NO = txtAmbNo.Text;
             _RES_DATE_AMB = dateAmb.Value.Date;
            is_ok = true;
            Close();
        }
	}
}
