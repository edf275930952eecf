namespace SCCMCommandEditorWrraper
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        private CommandEditorDll.View.MainViewControl mainViewControl1;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.mainViewControl1 = new CommandEditorDll.View.MainViewControl();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new System.Drawing.Point(3, 1);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size((int)(mainViewControl1.Width), (int)(mainViewControl1.Height));
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.mainViewControl1;
            this.elementHost1.AutoSize = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 561);
            this.Controls.Add(this.elementHost1);
            this.Name = "MainForm";
            this.Text = "MainFormcs";
            this.Title = "MainFormcs";
            this.ResumeLayout(false);
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        }

        private System.Windows.Forms.Integration.ElementHost elementHost1;

        #endregion
    }
}
