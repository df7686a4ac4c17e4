using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.UI.Controls.Buttons;
using Core.UI.Forms;

namespace Core.Tools.SecuritySystem.UI
{
	public class SecurityForm : CoreBaseForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		public SecurityForm()
		{
			InitializeComponent();
		    FormUniqueCode = typeof (SecurityForm).FullName;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecurityForm));
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.MKeyTextBox = new System.Windows.Forms.TextBox();
            this.MCancelButton = new CoreDeleteButton();
            this.MOkButton = new CoreOkButton();
            this.SuspendLayout();
            // 
            // MOkButton
            // 
            this.MOkButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MOkButton.BackgroundImage")));
            this.MOkButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.MOkButton.Location = new System.Drawing.Point(130, 54);
            this.MOkButton.Name = "MOkButton";
            this.MOkButton.Size = new System.Drawing.Size(40, 40);
            this.MOkButton.TabIndex = 0;
            this.MOkButton.UseVisualStyleBackColor = true;
            // 
            // MCancelButton
            // 
            this.MCancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MCancelButton.BackgroundImage")));
            this.MCancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.MCancelButton.Location = new System.Drawing.Point(176, 54);
            this.MCancelButton.Name = "MCancelButton";
            this.MCancelButton.Size = new System.Drawing.Size(40, 40);
            this.MCancelButton.TabIndex = 1;
            this.MCancelButton.UseVisualStyleBackColor = true;
            // 
            // MKeyTextBox
            // 
            this.MKeyTextBox.Location = new System.Drawing.Point(79, 25);
            this.MKeyTextBox.Name = "MKeyTextBox";
            this.MKeyTextBox.Size = new System.Drawing.Size(207, 20);
            this.MKeyTextBox.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(27, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "Raktas:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(306, 23);
            this.label2.TabIndex = 4;
            this.label2.Text = "Norėdami gauti aktyvavimo raktą, rašykite: info@licensing.example";
            // 
            // SecurityForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 126);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.MKeyTextBox);
            this.Controls.Add(this.MCancelButton);
            this.Controls.Add(this.MOkButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SecurityForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SecurityForm";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private Label label2;
		private Label label1;
		public TextBox MKeyTextBox;
		public CoreDeleteButton MCancelButton;
		public CoreOkButton MOkButton;
	}
}
