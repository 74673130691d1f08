namespace Access_Network_IP
{
    partial class Access_Network_IP_Form
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.NetworkParameter_groupBox = new System.Windows.Forms.GroupBox();
            this.例_PortNumber_label = new System.Windows.Forms.Label();
            this.IP_Address_label = new System.Windows.Forms.Label();
            this.TCP_PortNumber_textBox = new System.Windows.Forms.TextBox();
            this.TCP_PortNumber_label = new System.Windows.Forms.Label();
            this.例_IP_Address_label = new System.Windows.Forms.Label();
            this.IP_Address_textBox = new System.Windows.Forms.TextBox();
            this.通信_groupBox = new System.Windows.Forms.GroupBox();
            this.SerialAccessCount_label = new System.Windows.Forms.Label();
            this.受信データ_label = new System.Windows.Forms.Label();
            this.送信_button = new System.Windows.Forms.Button();
            this.ReceiveData_listBox = new System.Windows.Forms.ListBox();
            this.送信データ_label = new System.Windows.Forms.Label();
            this.送信データ_textBox = new System.Windows.Forms.TextBox();
            this.Wait_timer = new System.Windows.Forms.Timer(this.components);
            this.NetworkParameter_groupBox.SuspendLayout();
            this.通信_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // NetworkParameter_groupBox
            // 
            this.NetworkParameter_groupBox.Controls.Add(this.例_PortNumber_label);
            this.NetworkParameter_groupBox.Controls.Add(this.IP_Address_label);
            this.NetworkParameter_groupBox.Controls.Add(this.TCP_PortNumber_textBox);
            this.NetworkParameter_groupBox.Controls.Add(this.TCP_PortNumber_label);
            this.NetworkParameter_groupBox.Controls.Add(this.例_IP_Address_label);
            this.NetworkParameter_groupBox.Controls.Add(this.IP_Address_textBox);
            this.NetworkParameter_groupBox.Location = new System.Drawing.Point(15, 14);
            this.NetworkParameter_groupBox.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.NetworkParameter_groupBox.Name = "NetworkParameter_groupBox";
            this.NetworkParameter_groupBox.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.NetworkParameter_groupBox.Size = new System.Drawing.Size(362, 146);
            this.NetworkParameter_groupBox.TabIndex = 36;
            this.NetworkParameter_groupBox.TabStop = false;
            this.NetworkParameter_groupBox.Text = "Network Parameter";
            // 
            // 例_PortNumber_label
            // 
            this.例_PortNumber_label.AutoSize = true;
            this.例_PortNumber_label.Location = new System.Drawing.Point(234, 84);
            this.例_PortNumber_label.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.例_PortNumber_label.Name = "例_PortNumber_label";
            this.例_PortNumber_label.Size = new System.Drawing.Size(80, 18);
            this.例_PortNumber_label.TabIndex = 16;
            this.例_PortNumber_label.Text = "例：12345";
            // 
            // IP_Address_label
            // 
            this.IP_Address_label.AutoSize = true;
            this.IP_Address_label.Location = new System.Drawing.Point(18, 56);
            this.IP_Address_label.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.IP_Address_label.Name = "IP_Address_label";
            this.IP_Address_label.Size = new System.Drawing.Size(88, 18);
            this.IP_Address_label.TabIndex = 5;
            this.IP_Address_label.Text = "IP Address";
            // 
            // TCP_PortNumber_textBox
            // 
            this.TCP_PortNumber_textBox.Location = new System.Drawing.Point(224, 106);
            this.TCP_PortNumber_textBox.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.TCP_PortNumber_textBox.Name = "TCP_PortNumber_textBox";
            this.TCP_PortNumber_textBox.Size = new System.Drawing.Size(124, 25);
            this.TCP_PortNumber_textBox.TabIndex = 15;
            // 
            // TCP_PortNumber_label
            // 
            this.TCP_PortNumber_label.AutoSize = true;
            this.TCP_PortNumber_label.Location = new System.Drawing.Point(16, 108);
            this.TCP_PortNumber_label.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.TCP_PortNumber_label.Name = "TCP_PortNumber_label";
            this.TCP_PortNumber_label.Size = new System.Drawing.Size(142, 18);
            this.TCP_PortNumber_label.TabIndex = 14;
            this.TCP_PortNumber_label.Text = "TCP Port Number";
            // 
            // 例_IP_Address_label
            // 
            this.例_IP_Address_label.AutoSize = true;
            this.例_IP_Address_label.Location = new System.Drawing.Point(186, 30);
            this.例_IP_Address_label.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.例_IP_Address_label.Name = "例_IP_Address_label";
            this.例_IP_Address_label.Size = new System.Drawing.Size(119, 18);
            this.例_IP_Address_label.TabIndex = 13;
            this.例_IP_Address_label.Text = "例：192.168.1.8";
            // 
            // IP_Address_textBox
            // 
            this.IP_Address_textBox.Location = new System.Drawing.Point(162, 54);
            this.IP_Address_textBox.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.IP_Address_textBox.Name = "IP_Address_textBox";
            this.IP_Address_textBox.Size = new System.Drawing.Size(188, 25);
            this.IP_Address_textBox.TabIndex = 12;
            // 
            // 通信_groupBox
            // 
            this.通信_groupBox.Controls.Add(this.SerialAccessCount_label);
            this.通信_groupBox.Controls.Add(this.受信データ_label);
            this.通信_groupBox.Controls.Add(this.送信_button);
            this.通信_groupBox.Controls.Add(this.ReceiveData_listBox);
            this.通信_groupBox.Controls.Add(this.送信データ_label);
            this.通信_groupBox.Controls.Add(this.送信データ_textBox);
            this.通信_groupBox.Location = new System.Drawing.Point(15, 177);
            this.通信_groupBox.Name = "通信_groupBox";
            this.通信_groupBox.Size = new System.Drawing.Size(496, 340);
            this.通信_groupBox.TabIndex = 37;
            this.通信_groupBox.TabStop = false;
            this.通信_groupBox.Text = "通信";
            // 
            // SerialAccessCount_label
            // 
            this.SerialAccessCount_label.AutoSize = true;
            this.SerialAccessCount_label.Location = new System.Drawing.Point(174, 64);
            this.SerialAccessCount_label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.SerialAccessCount_label.Name = "SerialAccessCount_label";
            this.SerialAccessCount_label.Size = new System.Drawing.Size(121, 18);
            this.SerialAccessCount_label.TabIndex = 14;
            this.SerialAccessCount_label.Text = "Access Count :";
            this.SerialAccessCount_label.Visible = false;
            // 
            // 受信データ_label
            // 
            this.受信データ_label.AutoSize = true;
            this.受信データ_label.Location = new System.Drawing.Point(10, 66);
            this.受信データ_label.Name = "受信データ_label";
            this.受信データ_label.Size = new System.Drawing.Size(90, 18);
            this.受信データ_label.TabIndex = 3;
            this.受信データ_label.Text = "受信データ:";
            // 
            // 送信_button
            // 
            this.送信_button.Location = new System.Drawing.Point(408, 60);
            this.送信_button.Name = "送信_button";
            this.送信_button.Size = new System.Drawing.Size(68, 28);
            this.送信_button.TabIndex = 2;
            this.送信_button.Text = "送信";
            this.送信_button.UseVisualStyleBackColor = true;
            this.送信_button.Click += new System.EventHandler(this.送信_button_Click);
            // 
            // ReceiveData_listBox
            // 
            this.ReceiveData_listBox.FormattingEnabled = true;
            this.ReceiveData_listBox.HorizontalScrollbar = true;
            this.ReceiveData_listBox.ItemHeight = 18;
            this.ReceiveData_listBox.Location = new System.Drawing.Point(8, 90);
            this.ReceiveData_listBox.Name = "ReceiveData_listBox";
            this.ReceiveData_listBox.Size = new System.Drawing.Size(480, 238);
            this.ReceiveData_listBox.TabIndex = 0;
            // 
            // 送信データ_label
            // 
            this.送信データ_label.AutoSize = true;
            this.送信データ_label.Location = new System.Drawing.Point(10, 34);
            this.送信データ_label.Name = "送信データ_label";
            this.送信データ_label.Size = new System.Drawing.Size(90, 18);
            this.送信データ_label.TabIndex = 1;
            this.送信データ_label.Text = "送信データ:";
            // 
            // 送信データ_textBox
            // 
            this.送信データ_textBox.Location = new System.Drawing.Point(118, 30);
            this.送信データ_textBox.Name = "送信データ_textBox";
            this.送信データ_textBox.Size = new System.Drawing.Size(362, 25);
            this.送信データ_textBox.TabIndex = 0;
            // 
            // Wait_timer
            // 
            this.Wait_timer.Tick += new System.EventHandler(this.Wait_timer_Tick);
            // 
            // Access_Network_IP_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(521, 526);
            this.Controls.Add(this.通信_groupBox);
            this.Controls.Add(this.NetworkParameter_groupBox);
            this.MaximizeBox = false;
            this.Name = "Access_Network_IP_Form";
            this.Text = "Access_Network_IP";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Access_Network_IP_Form_FormClosed);
            this.Load += new System.EventHandler(this.Access_Network_IP_Form_Load);
            this.Resize += new System.EventHandler(this.Access_Network_IP_Form_Resize);
            this.NetworkParameter_groupBox.ResumeLayout(false);
            this.NetworkParameter_groupBox.PerformLayout();
            this.通信_groupBox.ResumeLayout(false);
            this.通信_groupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox NetworkParameter_groupBox;
        private System.Windows.Forms.Label 例_PortNumber_label;
        private System.Windows.Forms.Label IP_Address_label;
        private System.Windows.Forms.TextBox TCP_PortNumber_textBox;
        private System.Windows.Forms.Label TCP_PortNumber_label;
        private System.Windows.Forms.Label 例_IP_Address_label;
        private System.Windows.Forms.TextBox IP_Address_textBox;
        private System.Windows.Forms.GroupBox 通信_groupBox;
        private System.Windows.Forms.Label SerialAccessCount_label;
        private System.Windows.Forms.Label 受信データ_label;
        private System.Windows.Forms.Button 送信_button;
        private System.Windows.Forms.ListBox ReceiveData_listBox;
        private System.Windows.Forms.Label 送信データ_label;
        private System.Windows.Forms.TextBox 送信データ_textBox;
        private System.Windows.Forms.Timer Wait_timer;
    }
}
