/*
 * A modal settings dialog with seven check boxes, each switching one option or correction for the
 * selected voyage's calculation. Callers set the Has... properties before showing it and read them
 * back afterwards. The properties read and write the check boxes directly, so the form keeps no
 * separate copy of the settings. OK and Cancel events from the DefaultDialog base set
 * DialogResult, which ends a modal ShowDialog call with that result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorreVio
{
    public class FormVoyageCalc : DefaultDialog
    {
        private CheckBox checkBoxConstantrpm;
        private CheckBox checkBoxDraftCorrection;
        private CheckBox checkBoxWindCorrection;
        private CheckBox checkBoxSwellCorrection;
        private CheckBox checkBoxUKCCorrection;
        private CheckBox checkBoxCurrentCorrection;
        private CheckBox checkBoxReduceCorrection;

		/// <summary>
		/// Stays null because InitializeComponent never assigns it, so Dispose only disposes it
		/// behind the null check.
		/// </summary>
		private Container components = null; 	// Required designer variable.

        public FormVoyageCalc()
        {
            InitializeComponent();
            // The base dialog raises these events from its own buttons; without these
            // subscriptions this form would never set DialogResult.
            this.CancelClicked += new DefaultDialog.ButtonClickDelegate(FormVoyageCalc_CancelClicked);
            this.OKClicked += new DefaultDialog.ButtonClickDelegate(FormVoyageCalc_OKClicked);
        }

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.checkBoxConstantrpm = new System.Windows.Forms.CheckBox();
            this.checkBoxDraftCorrection = new System.Windows.Forms.CheckBox();
            this.checkBoxWindCorrection = new System.Windows.Forms.CheckBox();
            this.checkBoxSwellCorrection = new System.Windows.Forms.CheckBox();
            this.checkBoxUKCCorrection = new System.Windows.Forms.CheckBox();
            this.checkBoxCurrentCorrection = new System.Windows.Forms.CheckBox();
            this.checkBoxReduceCorrection = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBoxConstantrpm
            // 
            this.checkBoxConstantrpm.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxConstantrpm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxConstantrpm.Location = new System.Drawing.Point(32, 32);
            this.checkBoxConstantrpm.Name = "checkBoxConstantrpm";
            this.checkBoxConstantrpm.Size = new System.Drawing.Size(360, 32);
            this.checkBoxConstantrpm.TabIndex = 2;
            this.checkBoxConstantrpm.Text = "Keep engine rpm constant during voyage";
            // 
            // checkBoxDraftCorrection
            // 
            this.checkBoxDraftCorrection.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDraftCorrection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxDraftCorrection.Location = new System.Drawing.Point(32, 70);
            this.checkBoxDraftCorrection.Name = "checkBoxDraftCorrection";
            this.checkBoxDraftCorrection.Size = new System.Drawing.Size(360, 32);
            this.checkBoxDraftCorrection.TabIndex = 3;
            this.checkBoxDraftCorrection.Text = "Correct for vessels average draft";
            // 
            // checkBoxWindCorrection
            // 
            this.checkBoxWindCorrection.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxWindCorrection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxWindCorrection.Location = new System.Drawing.Point(32, 108);
            this.checkBoxWindCorrection.Name = "checkBoxWindCorrection";
            this.checkBoxWindCorrection.Size = new System.Drawing.Size(360, 32);
            this.checkBoxWindCorrection.TabIndex = 4;
            this.checkBoxWindCorrection.Text = "Correct for wind resistance";
            // 
            // checkBoxSwellCorrection
            // 
            this.checkBoxSwellCorrection.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxSwellCorrection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxSwellCorrection.Location = new System.Drawing.Point(32, 146);
            this.checkBoxSwellCorrection.Name = "checkBoxSwellCorrection";
            this.checkBoxSwellCorrection.Size = new System.Drawing.Size(360, 32);
            this.checkBoxSwellCorrection.TabIndex = 5;
            this.checkBoxSwellCorrection.Text = "Correct for swell height, period and direction";
            // 
            // checkBoxUKCCorrection
            // 
            this.checkBoxUKCCorrection.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxUKCCorrection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxUKCCorrection.Location = new System.Drawing.Point(32, 184);
            this.checkBoxUKCCorrection.Name = "checkBoxUKCCorrection";
            this.checkBoxUKCCorrection.Size = new System.Drawing.Size(360, 32);
            this.checkBoxUKCCorrection.TabIndex = 6;
            this.checkBoxUKCCorrection.Text = "Correct for underkeel clearance (shallow water correction)";
            // 
            // checkBoxCurrentCorrection
            // 
            this.checkBoxCurrentCorrection.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxCurrentCorrection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxCurrentCorrection.Location = new System.Drawing.Point(32, 222);
            this.checkBoxCurrentCorrection.Name = "checkBoxCurrentCorrection";
            this.checkBoxCurrentCorrection.Size = new System.Drawing.Size(360, 32);
            this.checkBoxCurrentCorrection.TabIndex = 7;
            this.checkBoxCurrentCorrection.Text = "Correct for average current or tidal current";
            // 
            // checkBoxReduceCorrection
            // 
            this.checkBoxReduceCorrection.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxReduceCorrection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxReduceCorrection.Location = new System.Drawing.Point(32, 260);
            this.checkBoxReduceCorrection.Name = "checkBoxReduceCorrection";
            this.checkBoxReduceCorrection.Size = new System.Drawing.Size(360, 32);
            this.checkBoxReduceCorrection.TabIndex = 8;
            this.checkBoxReduceCorrection.Text = "Correct for distance and time to reduce engine rpm on arrival";
            // 
            // FormVoyageCalc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(504, 392);
            this.Controls.Add(this.checkBoxReduceCorrection);
            this.Controls.Add(this.checkBoxCurrentCorrection);
            this.Controls.Add(this.checkBoxUKCCorrection);
            this.Controls.Add(this.checkBoxSwellCorrection);
            this.Controls.Add(this.checkBoxWindCorrection);
            this.Controls.Add(this.checkBoxDraftCorrection);
            this.Controls.Add(this.checkBoxConstantrpm);
            this.Name = "FormVoyageCalc";
            this.Text = "Calculation settings (selected voyage only)";
            this.Controls.SetChildIndex(this.checkBoxConstantrpm, 0);
            this.Controls.SetChildIndex(this.checkBoxDraftCorrection, 0);
            this.Controls.SetChildIndex(this.checkBoxWindCorrection, 0);
            this.Controls.SetChildIndex(this.checkBoxSwellCorrection, 0);
            this.Controls.SetChildIndex(this.checkBoxUKCCorrection, 0);
            this.Controls.SetChildIndex(this.checkBoxCurrentCorrection, 0);
            this.Controls.SetChildIndex(this.checkBoxReduceCorrection, 0);
            this.ResumeLayout(false);

        }
		#endregion

        private void FormVoyageCalc_CancelClicked(object sender, System.EventArgs e)
        {
            // On a modal form, setting DialogResult closes it and makes ShowDialog return this
            // value.
            this.DialogResult = DialogResult.Cancel;
        }

        private void FormVoyageCalc_OKClicked(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        #region Helper functions
        /// <summary>
        /// Each property passes straight through to one check box's Checked state, so a value set
        /// before showing becomes the initial tick and a value read later is the user's choice.
        /// </summary>
        public bool HasFixedRpm
        {
            get { return this.checkBoxConstantrpm.Checked; }
            set { this.checkBoxConstantrpm.Checked = value; }
        }

        public bool HasCurrentCorrection
        {
            get { return this.checkBoxCurrentCorrection.Checked; }
            set { this.checkBoxCurrentCorrection.Checked = value; }
        }

        public bool HasDraftCorrection
        {
            get { return checkBoxDraftCorrection.Checked; }
            set { checkBoxDraftCorrection.Checked = value; }
        }

        public bool HasReduceCorrection
        {
            get { return checkBoxReduceCorrection.Checked; }
            set { checkBoxReduceCorrection.Checked = value; }
        }

        public bool HasSwellCorrection
        {
            get { return checkBoxSwellCorrection.Checked; }
            set { checkBoxSwellCorrection.Checked = value; }
        }

        public bool HasUKCCorrection
        {
            get { return checkBoxUKCCorrection.Checked; }
            set { checkBoxUKCCorrection.Checked = value; }
        }

        public bool HasWindCorrection
        {
            get { return checkBoxWindCorrection.Checked; }
            set { checkBoxWindCorrection.Checked = value; }
        }
        #endregion
    }
}
