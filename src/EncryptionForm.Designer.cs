namespace ObteLix
{
    partial class EncryptionForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ChooseLangLbl = new System.Windows.Forms.Label();
            this.langComboBox = new System.Windows.Forms.ComboBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.csvTab = new System.Windows.Forms.TabPage();
            this.txtTab = new System.Windows.Forms.TabPage();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // ChooseLangLbl
            // 
            this.ChooseLangLbl.AutoSize = true;
            this.ChooseLangLbl.Location = new System.Drawing.Point(12, 15);
            this.ChooseLangLbl.Name = "ChooseLangLbl";
            // 
            // langComboBox
            // 
            this.langComboBox.DisplayMember = "CustomName";
            this.langComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.langComboBox.Location = new System.Drawing.Point(150, 12);
            this.langComboBox.Name = "langComboBox";
            this.langComboBox.Size = new System.Drawing.Size(120, 21);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.csvTab);
            this.tabControl.Controls.Add(this.txtTab);
            this.tabControl.Location = new System.Drawing.Point(12, 45);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(570, 195);
            // 
            // csvTab
            // 
            this.csvTab.Name = "csvTab";
            // 
            // txtTab
            // 
            this.txtTab.Name = "txtTab";
            // 
            // EncryptionForm
            // 
            this.ClientSize = new System.Drawing.Size(594, 252);
            this.Controls.Add(this.ChooseLangLbl);
            this.Controls.Add(this.langComboBox);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "EncryptionForm";
            this.Text = Utils.appName;
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label ChooseLangLbl;
        private System.Windows.Forms.ComboBox langComboBox;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage csvTab;
        private System.Windows.Forms.TabPage txtTab;
    }
}
