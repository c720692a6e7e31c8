namespace DiffExtract
{
    partial class Form1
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
            this.m_OpenButton = new System.Windows.Forms.Button();
            this.m_ListView = new System.Windows.Forms.ListView();
            this.m_FieldColumn = new System.Windows.Forms.ColumnHeader();
            this.m_ValueColumn = new System.Windows.Forms.ColumnHeader();
            this.m_OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            //
            // m_OpenButton
            //
            this.m_OpenButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_OpenButton.Name = "m_OpenButton";
            this.m_OpenButton.Size = new System.Drawing.Size(584, 23);
            this.m_OpenButton.TabIndex = 0;
            this.m_OpenButton.Text = "Open...";
            this.m_OpenButton.Click += new System.EventHandler(this.m_OpenButton_Click);
            //
            // m_ListView
            //
            this.m_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_FieldColumn,
            this.m_ValueColumn});
            this.m_ListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ListView.Name = "m_ListView";
            this.m_ListView.TabIndex = 1;
            this.m_ListView.View = System.Windows.Forms.View.Details;
            //
            // m_FieldColumn
            //
            this.m_FieldColumn.Text = "Field";
            this.m_FieldColumn.Width = 160;
            //
            // m_ValueColumn
            //
            this.m_ValueColumn.Text = "Value";
            this.m_ValueColumn.Width = 400;
            //
            // m_OpenFileDialog
            //
            this.m_OpenFileDialog.Filter = "NDS ROM (*.nds)|*.nds|All files (*.*)|*.*";
            //
            // Form1
            //
            this.ClientSize = new System.Drawing.Size(584, 461);
            this.Controls.Add(this.m_ListView);
            this.Controls.Add(this.m_OpenButton);
            this.Name = "Form1";
            this.Text = "DiffExtract";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button m_OpenButton;
        private System.Windows.Forms.ListView m_ListView;
        private System.Windows.Forms.ColumnHeader m_FieldColumn;
        private System.Windows.Forms.ColumnHeader m_ValueColumn;
        private System.Windows.Forms.OpenFileDialog m_OpenFileDialog;
    }
}
