namespace SPAC
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
	using System.Drawing;

    public partial class Form1: Form
    {
        private IContainer components = null;
        
        ///     Function <c>Dispose</c> standard method for disposing of GUI elements.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        ///     Function <c>InitializeComponent</c> standard method for initializing all of the GUI elements.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.CommLogListBox = new System.Windows.Forms.ListBox();
            this.SpacSettings_button1 = new System.Windows.Forms.Button();
            this.ConnectedToSA_textBox1 = new System.Windows.Forms.TextBox();
            this.ConnectToSA_button1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.GroupIdx_textBox1 = new System.Windows.Forms.TextBox();
            this.StartInstrumentInterface_button1 = new System.Windows.Forms.Button();
            this.ServerIPtextBox1 = new System.Windows.Forms.TextBox();
            this.lstClients = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 =  ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.Clear_button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 236);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 25);
            this.label1.TabIndex = 29;
            this.label1.Text = "Comm Log";
            // 
            // CommLogListBox
            // 
            this.CommLogListBox.FormattingEnabled = true;
            this.CommLogListBox.HorizontalScrollbar = true;
            this.CommLogListBox.ItemHeight = 24;
            this.CommLogListBox.Location = new System.Drawing.Point(22, 277);
            this.CommLogListBox.Name = "CommLogListBox";
            this.CommLogListBox.Size = new System.Drawing.Size(900, 388);
            this.CommLogListBox.TabIndex = 42;
            this.CommLogListBox.Leave += new System.EventHandler(this.CommLogListBox_Leave);
            // 
            // SpacSettings_button1
            // 
            this.SpacSettings_button1.Location = new System.Drawing.Point(950, 428);
            this.SpacSettings_button1.Name = "SpacSettings_button1";
            this.SpacSettings_button1.Size = new System.Drawing.Size(143, 65);
            this.SpacSettings_button1.TabIndex = 43;
            this.SpacSettings_button1.Text = "Settings";
            this.SpacSettings_button1.UseVisualStyleBackColor = true;
            this.SpacSettings_button1.Click += new System.EventHandler(this.SpacSettings_button1_Click);
            // 
            // ConnectedToSA_textBox1
            // 
            this.ConnectedToSA_textBox1.Location = new System.Drawing.Point(950, 98);
            this.ConnectedToSA_textBox1.Multiline = true;
            this.ConnectedToSA_textBox1.Name = "ConnectedToSA_textBox1";
            this.ConnectedToSA_textBox1.ReadOnly = true;
            this.ConnectedToSA_textBox1.Size = new System.Drawing.Size(143, 65);
            this.ConnectedToSA_textBox1.TabIndex = 44;
            this.ConnectedToSA_textBox1.Text = "Connect to SA";
            this.ConnectedToSA_textBox1.TextAlign = HorizontalAlignment.Center;
            // 
            // ConnectToSA_button1
            // 
            this.ConnectToSA_button1.Location = new System.Drawing.Point(950, 18);
            this.ConnectToSA_button1.Name = "ConnectToSA_button1";
            this.ConnectToSA_button1.Size = new System.Drawing.Size(143, 65);
            this.ConnectToSA_button1.TabIndex = 45;
            this.ConnectToSA_button1.Text = "Connect to SA";
            this.ConnectToSA_button1.UseVisualStyleBackColor = true;
            this.ConnectToSA_button1.Click += new System.EventHandler(this.ConnectToSA_button1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(977, 191);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 25);
            this.label2.TabIndex = 48;
            this.label2.Text = "Group Idx";
            // 
            // GroupIdx_textBox1
            // 
            this.GroupIdx_textBox1.Location = new System.Drawing.Point(972, 221);
            this.GroupIdx_textBox1.Name = "GroupIdx_textBox1";
            this.GroupIdx_textBox1.Size = new System.Drawing.Size(106, 29);
            this.GroupIdx_textBox1.TabIndex = 47;
            this.GroupIdx_textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GroupIdx_textBox1_KeyPress);
            this.GroupIdx_textBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GroupIdx_textBox1_KeyUp);
            // 
            // StartInstrumentInterface_button1
            // 
            this.StartInstrumentInterface_button1.Location = new System.Drawing.Point(950, 299);
            this.StartInstrumentInterface_button1.Name = "StartInstrumentInterface_button1";
            this.StartInstrumentInterface_button1.Size = new System.Drawing.Size(143, 91);
            this.StartInstrumentInterface_button1.TabIndex = 49;
            this.StartInstrumentInterface_button1.Text = "Start Instrument Interface";
            this.StartInstrumentInterface_button1.UseVisualStyleBackColor = true;
            this.StartInstrumentInterface_button1.Click += new System.EventHandler(this.StartInstrumentInterface_button1_Click);
            // 
            // ServerIPtextBox1
            // 
            this.ServerIPtextBox1.Location = new System.Drawing.Point(714, 232);
            this.ServerIPtextBox1.Name = "ServerIPtextBox1";
            this.ServerIPtextBox1.Size = new System.Drawing.Size(184, 29);
            this.ServerIPtextBox1.TabIndex = 50;
            // 
            // lstClients
            // 
            this.lstClients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lstClients.Location = new System.Drawing.Point(22, 18);
            this.lstClients.Name = "lstClients";
            this.lstClients.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstClients.Size = new System.Drawing.Size(900, 198);
            this.lstClients.TabIndex = 51;
            this.lstClients.UseCompatibleStateImageBehavior = false;
            this.lstClients.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "End Point";
            this.columnHeader1.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "ID";
            this.columnHeader2.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Last Message";
            this.columnHeader3.Width = 125;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Last Received Time";
            this.columnHeader4.Width = 150;
            // 
            // Clear_button1
            // 
            this.Clear_button1.Location = new System.Drawing.Point(950, 555);
            this.Clear_button1.Name = "Clear_button1";
            this.Clear_button1.Size = new System.Drawing.Size(142, 57);
            this.Clear_button1.TabIndex = 52;
            this.Clear_button1.Text = "Clear";
            this.Clear_button1.UseVisualStyleBackColor = true;
            this.Clear_button1.Click += new System.EventHandler(this.Clear_button1_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1116, 684);
            this.Controls.Add(this.Clear_button1);
            this.Controls.Add(this.lstClients);
            this.Controls.Add(this.ServerIPtextBox1);
            this.Controls.Add(this.StartInstrumentInterface_button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.GroupIdx_textBox1);
            this.Controls.Add(this.ConnectToSA_button1);
            this.Controls.Add(this.ConnectedToSA_textBox1);
            this.Controls.Add(this.SpacSettings_button1);
            this.Controls.Add(this.CommLogListBox);
            this.Controls.Add(this.label1);
            this.Name = "Form1";
            this.Text = "GALLEDOR SpatialAnalyzer Controller (SPAC)";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox CommLogListBox;
        private System.Windows.Forms.Button SpacSettings_button1;
        private System.Windows.Forms.TextBox ConnectedToSA_textBox1;
        private System.Windows.Forms.Button ConnectToSA_button1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox GroupIdx_textBox1;
        private System.Windows.Forms.Button StartInstrumentInterface_button1;
        private System.Windows.Forms.TextBox ServerIPtextBox1;
        private System.Windows.Forms.ListView lstClients;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Button Clear_button1;
    }
}
