namespace Core.UI.FilterSystem.Forms
{
    partial class ColumnViewForm
    {
        public System.Windows.Forms.Label MObjectLabel;
        /// <summary>
        /// Reikalingas dizainerio kintamasis.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Išvalyti visus naudojamus resursus.
        /// </summary>
        /// <param name="disposing">tiesa - jei valdomi resursai turi būti išvalyti; kitu atveju - false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Metodas reikalingas dizainerio palaikymui - nerekomenduojama keisti 
        /// šio metodo turinio kodo rengykle.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnViewForm));
            this.MComboBox = new System.Windows.Forms.ComboBox();
            this.MGrid = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.coreAddButton1 = new Core.UI.Controls.Buttons.CoreAddButton();
            this.coreMinusButton1 = new Core.UI.Controls.Buttons.CoreMinusButton();
            this.coreUpButton1 = new Core.UI.Controls.Buttons.CoreUpButton();
            this.coreDownButton1 = new Core.UI.Controls.Buttons.CoreDownButton();
            this.MObjectLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.MGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // MComboBox
            // 
            this.MComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MComboBox.FormattingEnabled = true;
            this.MComboBox.Location = new System.Drawing.Point(12, 209);
            this.MComboBox.Name = "MComboBox";
            this.MComboBox.Size = new System.Drawing.Size(344, 21);
            this.MComboBox.TabIndex = 0;
            // 
            // MGrid
            // 
            this.MGrid.AllowUserToAddRows = false;
            this.MGrid.AllowUserToDeleteRows = false;
            this.MGrid.AllowUserToResizeRows = false;
            this.MGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
            this.MGrid.Location = new System.Drawing.Point(12, 31);
            this.MGrid.Name = "MGrid";
            this.MGrid.Size = new System.Drawing.Size(344, 172);
            this.MGrid.TabIndex = 1;
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.HeaderText = "Pavadinimas";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // coreAddButton1
            // 
            this.coreAddButton1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("coreAddButton1.BackgroundImage")));
            this.coreAddButton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.coreAddButton1.Location = new System.Drawing.Point(362, 198);
            this.coreAddButton1.Name = "coreAddButton1";
            this.coreAddButton1.Size = new System.Drawing.Size(40, 40);
            this.coreAddButton1.TabIndex = 2;
            this.coreAddButton1.UseVisualStyleBackColor = true;
            // 
            // coreMinusButton1
            // 
            this.coreMinusButton1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("coreMinusButton1.BackgroundImage")));
            this.coreMinusButton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.coreMinusButton1.Location = new System.Drawing.Point(408, 198);
            this.coreMinusButton1.Name = "coreMinusButton1";
            this.coreMinusButton1.Size = new System.Drawing.Size(40, 40);
            this.coreMinusButton1.TabIndex = 3;
            this.coreMinusButton1.UseVisualStyleBackColor = true;
            // 
            // coreUpButton1
            // 
            this.coreUpButton1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("coreUpButton1.BackgroundImage")));
            this.coreUpButton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.coreUpButton1.Location = new System.Drawing.Point(383, 67);
            this.coreUpButton1.Name = "coreUpButton1";
            this.coreUpButton1.Size = new System.Drawing.Size(40, 40);
            this.coreUpButton1.TabIndex = 4;
            this.coreUpButton1.UseVisualStyleBackColor = true;
            // 
            // coreDownButton1
            // 
            this.coreDownButton1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("coreDownButton1.BackgroundImage")));
            this.coreDownButton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.coreDownButton1.Location = new System.Drawing.Point(383, 113);
            this.coreDownButton1.Name = "coreDownButton1";
            this.coreDownButton1.Size = new System.Drawing.Size(40, 40);
            this.coreDownButton1.TabIndex = 5;
            this.coreDownButton1.UseVisualStyleBackColor = true;
            // 
            // MObjectLabel
            // 
            this.MObjectLabel.Location = new System.Drawing.Point(12, 5);
            this.MObjectLabel.Name = "MObjectLabel";
            this.MObjectLabel.Size = new System.Drawing.Size(344, 23);
            this.MObjectLabel.TabIndex = 6;
            this.MObjectLabel.Text = "Objektas:";
            // 
            // ColumnViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(452, 245);
            this.Controls.Add(this.MObjectLabel);
            this.Controls.Add(this.coreDownButton1);
            this.Controls.Add(this.coreUpButton1);
            this.Controls.Add(this.coreMinusButton1);
            this.Controls.Add(this.coreAddButton1);
            this.Controls.Add(this.MGrid);
            this.Controls.Add(this.MComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColumnViewForm";
            this.Text = "Matomi stulpeliai";
            ((System.ComponentModel.ISupportInitialize)(this.MGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected UI.Controls.Buttons.CoreDownButton coreDownButton1;
        protected UI.Controls.Buttons.CoreUpButton coreUpButton1;
        protected UI.Controls.Buttons.CoreMinusButton coreMinusButton1;
        protected UI.Controls.Buttons.CoreAddButton coreAddButton1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        public System.Windows.Forms.DataGridView MGrid;
        public System.Windows.Forms.ComboBox MComboBox;
    }
}
