/*
 * Holds SQL for several database update steps as the preset lines of public multiline text boxes,
 * one statement per line, so the statements are read from each box's Lines.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dentist
{
    /// <summary>
    /// Holds the statements of the update steps 103, 132, 133, 137, 138 and 147 (dentistUpdate),
    /// one statement a line: every line of a box is run.
    /// </summary>
    public class formSqlUpdate : Form
    {
        public TextBox sql103_1;
        public TextBox sql103_2;
        /// <summary>
        /// The four lines must run in order: AMB_INT is filled from AMB before AMB is dropped and
        /// its name reused.
        /// </summary>
        public TextBox sql132;
        public TextBox sql133;
        public TextBox sql137;
        /// <summary>
        /// Like sql147, this step ends by writing its own step number into DBVER row 1.
        /// </summary>
        public TextBox sql138;
        public TextBox sql147;
        private IContainer components = null;

        public formSqlUpdate()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            sql103_1 = new TextBox();
            sql103_2 = new TextBox();
            sql132 = new TextBox();
            sql133 = new TextBox();
            sql137 = new TextBox();
            sql138 = new TextBox();
            sql147 = new TextBox();
            SuspendLayout();
            sql103_1.Location = new Point(8, 8);
            sql103_1.Multiline = true;
            sql103_1.Name = "sql103_1";
            sql103_1.ScrollBars = ScrollBars.Both;
            sql103_1.Size = new Size(760, 80);
            sql103_1.WordWrap = false;
            sql103_1.Lines = new string[] {
                "ALTER TABLE PAZIENT ADD SERNAME VARCHAR(30)",
                "ALTER TABLE PAZIENT ADD SERFAMILY VARCHAR(30)"
            };
            sql103_2.Location = new Point(8, 96);
            sql103_2.Multiline = true;
            sql103_2.Name = "sql103_2";
            sql103_2.ScrollBars = ScrollBars.Both;
            sql103_2.Size = new Size(760, 80);
            sql103_2.WordWrap = false;
            sql103_2.Lines = new string[] {
                "UPDATE PAZIENT SET SERNAME=UPPER(NAME),SERFAMILY=UPPER(FAMILY)"
            };
            sql132.Location = new Point(8, 184);
            sql132.Multiline = true;
            sql132.Name = "sql132";
            sql132.ScrollBars = ScrollBars.Both;
            sql132.Size = new Size(760, 80);
            sql132.WordWrap = false;
            sql132.Lines = new string[] {
                "ALTER TABLE PAZIENT ADD AMB_INT INTEGER",
                "UPDATE PAZIENT SET AMB_INT=CAST(AMB AS INTEGER)",
                "ALTER TABLE PAZIENT DROP AMB",
                "ALTER TABLE PAZIENT ALTER AMB_INT TO AMB"
            };
            sql133.Location = new Point(8, 272);
            sql133.Multiline = true;
            sql133.Name = "sql133";
            sql133.ScrollBars = ScrollBars.Both;
            sql133.Size = new Size(760, 80);
            sql133.WordWrap = false;
            sql133.Lines = new string[] {
                "UPDATE PAZIENT SET IS_LN4=0",
                "UPDATE PAZIENT SET KOD_DARJABA='BG'",
                "UPDATE MANIPUL SET DO18=0,SPEZIAL=0"
            };
            sql137.Location = new Point(8, 360);
            sql137.Multiline = true;
            sql137.Name = "sql137";
            sql137.ScrollBars = ScrollBars.Both;
            sql137.Size = new Size(760, 80);
            sql137.WordWrap = false;
            sql137.Lines = new string[] {
                "INSERT INTO MKB10 (ID,KOD,NAME) VALUES (1,'K02.0','Кариес, ограничен в емайла')",
                "INSERT INTO MKB10 (ID,KOD,NAME) VALUES (2,'K02.1','Кариес на дентина')",
                "INSERT INTO MKB10 (ID,KOD,NAME) VALUES (3,'K04.0','Пулпит')",
                "INSERT INTO MKB10 (ID,KOD,NAME) VALUES (4,'K04.1','Некроза на пулпата')",
                "INSERT INTO MKB10 (ID,KOD,NAME) VALUES (5,'K04.5','Хроничен апикален периодонтит')",
                "INSERT INTO MKB10 (ID,KOD,NAME) VALUES (6,'K05.1','Хроничен гингивит')",
                "INSERT INTO MKB10 (ID,KOD,NAME) VALUES (7,'K07.3','Аномалии в положението на зъбите')",
                "INSERT INTO MKB10 (ID,KOD,NAME) VALUES (8,'K08.1','Загуба на зъби вследствие на злополука, екстракция или пародонтопатия')",
                "INSERT INTO KOD_SPECIAL (KOD,NAME) VALUES ('61','Дентална медицина')",
                "INSERT INTO KOD_SPECIAL (KOD,NAME) VALUES ('62','Детска дентална медицина')",
                "INSERT INTO KOD_SPECIAL (KOD,NAME) VALUES ('64','Орална хирургия')",
                "INSERT INTO KOD_SPECIAL (KOD,NAME) VALUES ('68','Лицево-челюстна хирургия')",
                "INSERT INTO KOD_TIPS_BL (KOD,NAME) VALUES ('61','Консултация')",
                "INSERT INTO KOD_TIPS_BL (KOD,NAME) VALUES ('62','Рентгенография')",
                "INSERT INTO KOD_TIPS_BL (KOD,NAME) VALUES ('63','Ортопантомография')",
                "INSERT INTO KOD_TIPS_BL (KOD,NAME) VALUES ('64','Лабораторно изследване')"
            };
            sql138.Location = new Point(8, 448);
            sql138.Multiline = true;
            sql138.Name = "sql138";
            sql138.ScrollBars = ScrollBars.Both;
            sql138.Size = new Size(760, 80);
            sql138.WordWrap = false;
            sql138.Lines = new string[] {
                "CREATE TABLE AMB_BL_119A (ID_LEKAR INT,ID_PAZIENT INT,ID_AMB INT,YEARS INT,NOMER INT,DATES DATE,KOD_SIDP_1 VARCHAR(2),KOD_SIDP_2 VARCHAR(2))",
                "CREATE TABLE AMB_BL_3 (ID_LEKAR INT,ID_PAZIENT INT,ID_AMB INT,YEARS INT,NOMER INT,DATES DATE,KOD_SIMP VARCHAR(5),KOD_VSD_1 VARCHAR(2),KOD_VSD_2 VARCHAR(2),MKB VARCHAR(10))",
                "CREATE TABLE AMB_BL_3A (ID_LEKAR INT,ID_PAZIENT INT,ID_AMB INT,YEARS INT,NOMER INT,DATES DATE,KOD_SIMP VARCHAR(5),KOD_VSD_1 VARCHAR(2),KOD_VSD_2 VARCHAR(2),MKB VARCHAR(10))",
                "CREATE TABLE AMB_BL_4_MDD (ID_LEKAR INT,ID_PAZIENT INT,ID_AMB INT,YEARS INT,NOMER INT,DATES DATE,KOD_1_1 VARCHAR(2),KOD_1_2 VARCHAR(2),KOD_2_1 VARCHAR(2),KOD_2_2 VARCHAR(2))",
                "CREATE TABLE AMB_BL_6 (ID_LEKAR INT,ID_PAZIENT INT,ID_AMB INT,YEARS INT,NOMER INT,DATES DATE,KOD_SIMP1 VARCHAR(9),KOD_SIMP2 VARCHAR(9),KOD_SIMP3 VARCHAR(9),KOD_SIMP4 VARCHAR(9),KOD_SIMP5 VARCHAR(9),MKB1 VARCHAR(10),MKB2 VARCHAR(10),MKB3 VARCHAR(10),MKB4 VARCHAR(10),TIP VARCHAR(5))",
                "update DBVER set VER='138' WHERE ID=1"
            };
            sql147.Location = new Point(8, 536);
            sql147.Multiline = true;
            sql147.Name = "sql147";
            sql147.ScrollBars = ScrollBars.Both;
            sql147.Size = new Size(760, 80);
            sql147.WordWrap = false;
            sql147.Lines = new string[] {
                "UPDATE MANIPUL SET FULL_KOD=KOD",
                "update DBVER set VER='147' WHERE ID=1"
            };
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(776, 624);
            Controls.Add(sql103_1);
            Controls.Add(sql103_2);
            Controls.Add(sql132);
            Controls.Add(sql133);
            Controls.Add(sql137);
            Controls.Add(sql138);
            Controls.Add(sql147);
            Name = "formSqlUpdate";
            Text = "formSqlUpdate";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
