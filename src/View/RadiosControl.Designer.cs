namespace GobFlashUI.View
{
    partial class RadiosControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "FAKE"}, -1);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RadiosControl));
            this.lvRadios = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnlDetectingRadios = new System.Windows.Forms.Panel();
            this.lblDetectRadios = new System.Windows.Forms.Label();
            this.pbWait = new System.Windows.Forms.PictureBox();
            this.lblNoRadiosDetected = new System.Windows.Forms.Label();
            this.pnlDetectingRadios.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWait)).BeginInit();
            this.SuspendLayout();
            // 
            // lvRadios
            // 
            this.lvRadios.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lvRadios.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.lvRadios.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvRadios.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lvRadios.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRadios.Font = new System.Drawing.Font("Arial", 10F);
            this.lvRadios.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lvRadios.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvRadios.HideSelection = false;
            this.lvRadios.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.lvRadios.LabelWrap = false;
            this.lvRadios.LargeImageList = this.imageList1;
            this.lvRadios.Location = new System.Drawing.Point(0, 0);
            this.lvRadios.Margin = new System.Windows.Forms.Padding(0);
            this.lvRadios.MultiSelect = false;
            this.lvRadios.Name = "lvRadios";
            this.lvRadios.ShowGroups = false;
            this.lvRadios.ShowItemToolTips = true;
            this.lvRadios.Size = new System.Drawing.Size(258, 172);
            this.lvRadios.SmallImageList = this.imageList1;
            this.lvRadios.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvRadios.TabIndex = 0;
            this.lvRadios.TileSize = new System.Drawing.Size(1, 1);
            this.lvRadios.UseCompatibleStateImageBehavior = false;
            this.lvRadios.SelectedIndexChanged += new System.EventHandler(this.lvRadios_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "radio.png");
            // 
            // pnlDetectingRadios
            // 
            this.pnlDetectingRadios.Controls.Add(this.lblDetectRadios);
            this.pnlDetectingRadios.Controls.Add(this.pbWait);
            this.pnlDetectingRadios.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlDetectingRadios.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlDetectingRadios.Location = new System.Drawing.Point(18, 67);
            this.pnlDetectingRadios.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pnlDetectingRadios.Name = "pnlDetectingRadios";
            this.pnlDetectingRadios.Size = new System.Drawing.Size(222, 38);
            this.pnlDetectingRadios.TabIndex = 1;
            this.pnlDetectingRadios.Visible = false;
            // 
            // lblDetectRadios
            // 
            this.lblDetectRadios.AutoSize = true;
            this.lblDetectRadios.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(107)))), ((int)(((byte)(140)))));
            this.lblDetectRadios.Location = new System.Drawing.Point(44, 12);
            this.lblDetectRadios.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDetectRadios.Name = "lblDetectRadios";
            this.lblDetectRadios.Size = new System.Drawing.Size(111, 15);
            this.lblDetectRadios.TabIndex = 0;
            this.lblDetectRadios.Text = "Detecting Radios...";
            // 
            // pbWait
            // 
            this.pbWait.Image = global::GobFlashUI.Properties.Resources.wait_bars;
            this.pbWait.Location = new System.Drawing.Point(22, 14);
            this.pbWait.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pbWait.Name = "pbWait";
            this.pbWait.Size = new System.Drawing.Size(16, 11);
            this.pbWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbWait.TabIndex = 7;
            this.pbWait.TabStop = false;
            // 
            // lblNoRadiosDetected
            // 
            this.lblNoRadiosDetected.AutoSize = true;
            this.lblNoRadiosDetected.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblNoRadiosDetected.ForeColor = System.Drawing.Color.Red;
            this.lblNoRadiosDetected.Location = new System.Drawing.Point(54, 79);
            this.lblNoRadiosDetected.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNoRadiosDetected.Name = "lblNoRadiosDetected";
            this.lblNoRadiosDetected.Size = new System.Drawing.Size(144, 15);
            this.lblNoRadiosDetected.TabIndex = 2;
            this.lblNoRadiosDetected.Text = "No radios were detected.";
            this.lblNoRadiosDetected.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNoRadiosDetected.Visible = false;
            // 
            // RadiosControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.Controls.Add(this.lblNoRadiosDetected);
            this.Controls.Add(this.pnlDetectingRadios);
            this.Controls.Add(this.lvRadios);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(258, 172);
            this.MinimumSize = new System.Drawing.Size(258, 172);
            this.Name = "RadiosControl";
            this.Size = new System.Drawing.Size(258, 172);
            this.pnlDetectingRadios.ResumeLayout(false);
            this.pnlDetectingRadios.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWait)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView lvRadios;
        private System.Windows.Forms.Panel pnlDetectingRadios;
        private System.Windows.Forms.PictureBox pbWait;
        private System.Windows.Forms.Label lblDetectRadios;
        private System.Windows.Forms.Label lblNoRadiosDetected;
        private System.Windows.Forms.ImageList imageList1;
    }
}
