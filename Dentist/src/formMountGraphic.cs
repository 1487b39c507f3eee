/*
 * Shows one doctor's booked visits in a multi-day calendar for a chosen date range. On load, the
 * two pickers are set to today and six days later. Each change to either picker runs
 * showGraphicHours, which queries HOURS joined with PAZIENT for the doctor in splashForm.id_lekar,
 * turns each row into a locked Appointment in m_Appointments, and repaints the view. The DayView
 * then raises ResolveAppointments for the range it draws, and the handler picks matching visits
 * from m_Appointments. That list is the only state shared between the query and the view's
 * callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using System.Drawing;
using Calendar;

namespace Dentist
{
    public class formMountGraphic : Form
    {
        #region Member Variables
        private IContainer components = null;
        private DateTimePicker dateOt;
        private StatusStrip statusStrip1;
        private DayView dayView0;
        private Label label1;
        private Label label2;
        /// <summary>
        /// Holds the visits from the last load. showGraphicHours rebuilds it and
        /// dayView0_ResolveAppointments only reads it, so the view shows no visits until a load has
        /// filled it.
        /// </summary>
        private List<Appointment> m_Appointments = new List<Appointment>();

        private DateTimePicker dateTo;
        #endregion
        #region Constructor

        public formMountGraphic()
        {
            InitializeComponent();
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        
        #region Form Designer generated code

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Calendar.DrawTool drawTool = new Calendar.DrawTool();
            dayView0 = new Calendar.DayView();
            dateOt = new System.Windows.Forms.DateTimePicker();
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            dateTo = new System.Windows.Forms.DateTimePicker();
            SuspendLayout();

            // 
            // dayView0
            // 
            drawTool.DayView = dayView0;
            dayView0.ActiveTool = drawTool;
            dayView0.AllowInplaceEditing = false;
            dayView0.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            dayView0.DaysToShow = 7;
            dayView0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            dayView0.Location = new System.Drawing.Point(0, 29);
            dayView0.Name = "dayView0";
            dayView0.SelectionEnd = new System.DateTime(((long)(0)));
            dayView0.SelectionStart = new System.DateTime(((long)(0)));
            dayView0.Size = new System.Drawing.Size(898, 574);
            dayView0.StartDate = new System.DateTime(((long)(0)));
            dayView0.TabIndex = 270;
            dayView0.Text = "dayView1";
            dayView0.WorkingHourEnd = 0;
            dayView0.WorkingHourStart = 0;
            dayView0.WorkingMinuteEnd = 0;
            dayView0.WorkingMinuteStart = 0;
            dayView0.ResolveAppointments += new ResolveAppointmentsEventHandler(dayView0_ResolveAppointments);
            // 
            // dateOt
            // 
            dateOt.CustomFormat = "dd.MM.yyyy";
            dateOt.Location = new System.Drawing.Point(102, 3);
            dateOt.Name = "dateOt";
            dateOt.Size = new System.Drawing.Size(101, 20);
            dateOt.TabIndex = 265;
            dateOt.Format = DateTimePickerFormat.Custom;
            dateOt.ValueChanged += new EventHandler(dateTo_ValueChanged);
            // 
            // statusStrip1
            // 
            statusStrip1.Location = new System.Drawing.Point(0, 606);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(898, 22);
            statusStrip1.TabIndex = 266;
            statusStrip1.Text = "statusStrip1";

            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label1.Location = new System.Drawing.Point(8, 7);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(89, 13);
            label1.TabIndex = 271;
            label1.Text = "За период от:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label2.Location = new System.Drawing.Point(211, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(25, 13);
            label2.TabIndex = 272;
            label2.Text = "до:";
            // 
            // dateTo
            // 
            dateTo.CustomFormat = "dd.MM.yyyy";
            dateTo.Location = new System.Drawing.Point(242, 3);
            dateTo.Name = "dateTo";
            dateTo.Size = new System.Drawing.Size(101, 20);
            dateTo.TabIndex = 273;
            dateTo.Format = DateTimePickerFormat.Custom;
            dateTo.ValueChanged += new EventHandler(dateTo_ValueChanged);
            // 
            // formMountGraphic
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(237)))), ((int)(((byte)(241)))));
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            ClientSize = new System.Drawing.Size(898, 628);
            Controls.Add(dateTo);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(dayView0);
            Controls.Add(statusStrip1);
            Controls.Add(dateOt);
            ForeColor = System.Drawing.Color.Black;
            Name = "formMountGraphic";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Седмичен график";
            Load += new EventHandler(formMountGraphic_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        #endregion
        /// <summary>
        /// Every reload goes through here, from both picker handlers and the Load handler, and
        /// always targets dayView0.
        /// </summary>
        public void loadDates()
        {
            showGraphicHours(dayView0);
        }
        public void showGraphicHours(DayView dayV)
        {
            // dayV.StartDate is set again below from the same picker. Because loadDates passes
            // dayView0, both assignments reach the same view.
            dayView0.StartDate = dateOt.Value;
            // Counts both ends, so 1st to 7th gives 7 days. The time of day is ignored because
            // only the Date parts are subtracted. An end before the start shows the start day.
            dayView0.DaysToShow = Math.Max(1, dateTo.Value.Date.Subtract(dateOt.Value.Date).Days + 1);
            
            // The list is emptied first so repeated reloads do not duplicate visits.
            m_Appointments.Clear();
            // The format is applied again on every load so that dateOt.Text, which is bound below
            // as a query parameter, follows MainForm.formatDate.
            dateOt.Format = DateTimePickerFormat.Custom;
            dateOt.CustomFormat = MainForm.formatDate;
            dayV.StartDate = dateOt.Value;
            FbDataAdapter adapterSeac;
            DataTable dtSeacalka = new DataTable();
            // Only the current doctor's visits whose DATES lies between the two picker dates, both
            // ends included, are read, ordered by the HOURS text. The join drops visits with no
            // matching PAZIENT row. Later code reads columns by position, so the select list order
            // must not change.
            adapterSeac = new FbDataAdapter("SELECT HOURS.ID,HOURS.ID_PAZIENT,HOURS.ID_LEKAR,HOURS.DATES,HOURS.HOURS,HOURS.BEL,HOURS.NAME,HOURS.FAMILY,HOURS.BEL,HOURS.PHONE,HOURS.TIME_PREGLED FROM HOURS, PAZIENT WHERE DATES>=@dateOt and DATES<=@dateTo and HOURS.ID_LEKAR=@idLekar and HOURS.ID_PAZIENT=PAZIENT.ID ORDER BY HOURS.HOURS", MainForm.mainConn);
            // The dates are bound as the pickers' display text, so MainForm.formatDate decides the
            // text the DATES comparison receives.
            adapterSeac.SelectCommand.Parameters.AddWithValue("@dateOt", dateOt.Text);
            adapterSeac.SelectCommand.Parameters.AddWithValue("@dateTo", dateTo.Text);
            adapterSeac.SelectCommand.Parameters.AddWithValue("@idLekar", splashForm.id_lekar);
            adapterSeac.Fill(dtSeacalka);
            for (int i = 0; i < dtSeacalka.Rows.Count; i++)
            {
                Appointment app = new Appointment();
                string sTime = dtSeacalka.Rows[i][4].ToString();//"09:00";
                // HOURS is read as fixed "hh:mm": characters 0–1 are the hour and 3–4 the minutes.
                // A value shorter than five characters throws here.
                string hh = sTime[0].ToString() + sTime[1].ToString();
                string mm = sTime[3].ToString() + sTime[4].ToString();
                // DATES is parsed from its text form, and its time part is replaced by the time
                // read from HOURS.
                System.DateTime itemDate = Convert.ToDateTime(dtSeacalka.Rows[i][3].ToString());
                System.DateTime startDate = new DateTime(itemDate.Year, itemDate.Month, itemDate.Day, Convert.ToInt32(hh), Convert.ToInt32(mm), 0);
                app.StartDate = startDate;
                // Visits whose TIME_PREGLED is empty or not a whole number get 30 minutes.
                int sTimePregled = 30;
                try
                {
                    sTimePregled = Convert.ToInt32(dtSeacalka.Rows[i][10].ToString());
                }
                catch 
                {
                    sTimePregled = 30;
                }
                // Example: a start of 09:30 with TIME_PREGLED "45" ends at 10:15, and with an
                // empty TIME_PREGLED it ends at 10:00.
                app.EndDate = startDate.AddMinutes(sTimePregled);
                app.BorderColor = Color.Silver;
                app.Color = Color.LightBlue;
                app.Locked = true;
                // Column 8 is HOURS.BEL selected a second time, so the title shows the same notes
                // as Belejki.
                app.Title = dtSeacalka.Rows[i][6].ToString() + " " + dtSeacalka.Rows[i][7].ToString() + " /" + dtSeacalka.Rows[i][8].ToString() + "/";
                // The row's keys and raw fields are stored on the appointment. sTimePregled keeps
                // the original text, not the parsed duration.
                app.idHour = dtSeacalka.Rows[i][0].ToString();
                app.idPazient = dtSeacalka.Rows[i][1].ToString();
                app.sTime = dtSeacalka.Rows[i][4].ToString();
                
                app.Belejki = dtSeacalka.Rows[i][5].ToString();
                app.uName = dtSeacalka.Rows[i][6].ToString();
                app.uFamily = dtSeacalka.Rows[i][7].ToString();
                app.uPhone = dtSeacalka.Rows[i][9].ToString();
                app.sTimePregled = dtSeacalka.Rows[i][10].ToString();
                

                m_Appointments.Add(app);

            }
            // If any row throws, execution never reaches these lines, and m_Appointments keeps
            // only the rows added before the failure.
            adapterSeac.Dispose();
            dtSeacalka.Dispose();

            // The view repaints so it shows the rebuilt list.
            dayV.Invalidate();

            
        }

        void formMountGraphic_Load(object sender, EventArgs e)
        {
            // Both pickers get the shared format before their values are set. The form is
            // maximized only after the loads have run.
            dateOt.Format = DateTimePickerFormat.Custom;
            dateOt.CustomFormat = MainForm.formatDate;
            // Setting this reloads right away, while dateTo still holds its previous value.
            dateOt.Value = DateTime.Now;
            dateTo.Format = DateTimePickerFormat.Custom;
            dateTo.CustomFormat = MainForm.formatDate;
            // Six days after today gives a seven-day span under the both-ends count used for
            // DaysToShow, which matches the designer's setting of 7.
            dateTo.Value = DateTime.Now.AddDays(6);
            loadDates();

            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// The day view asks for its visits here. The list is filtered from the one built by
        /// showGraphicHours and does not query the database again.
        /// </summary>
        private void dayView0_ResolveAppointments(object sender, ResolveAppointmentsEventArgs args)
        {
            // The view receives a new list on each call rather than m_Appointments itself, so a
            // later Clear in showGraphicHours does not empty a list the view already holds.
            List<Appointment> list = new List<Appointment>();

            foreach (Appointment item in m_Appointments)
            {
                // An appointment is matched only by its start. One that starts before
                // args.StartDate is left out even if it runs into the range.
                if (item.StartDate >= args.StartDate && item.StartDate <= args.EndDate)
                    list.Add(item);
            }

            args.Appointments = list;
        }

        private void dateTo_ValueChanged(object sender, EventArgs e)
        {
            // Both pickers use this handler. Setting either Value in the Load handler already
            // reloads before the explicit loadDates call.
            loadDates();
        }


    }
}
