/*
 * Fills its two boxes from Parameter's saved credentials, then on the button, or on Enter because
 * the button is the AcceptButton, sends the trimmed text through LoginBLL. Only a result of true
 * goes on to write ini.xml and show the FrmOutConfirm kept in a field.
 */
using System.Windows.Forms;
using System.Xml;
using ZensaNo.ChildForm;

namespace ZensaNo
{
    /// <summary>
    /// The start window: logs the user in, saves the credentials into ini.xml and opens the
    /// out-confirm screen, the same one again on each later login. Closing it ends the program.
    /// </summary>
    public class LoginForm : System.Windows.Forms.Form
    {
        private Label label1;
        private Label label2;
        private TextBox textBox1;
        private TextBox textBox2;
        private Button button1;

        private LoginBLL bll = new LoginBLL();

        /// <summary>
        /// 出库确认
        /// </summary>
        private FrmOutConfirm frmOutConfirm;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public LoginForm()
        {
            InitializeComponent();
            this.textBox1.Text = Parameter.userName;
            this.textBox2.Text = Parameter.passWord;
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            string userName = this.textBox1.Text.Trim();
            string passWord = this.textBox2.Text.Trim();
            // Checks result, not success, because PostRequest reports a failed connection as
            // result false with msg explaining why, and the message box then shows that text.
            ObjectResult<string> result = bll.login(userName, passWord);
            if (!result.result)
            {
                MessageBox.Show(result.msg);
                return;
            }

            //保存用户名和密码
            XmlDocument xDoc = new XmlDocument();
            // The path is relative, so ini.xml is read and rewritten in the current working
            // directory. It is written only after a successful login, so a wrong password never
            // overwrites the saved one.
            xDoc.Load(@"ini.xml");
            xDoc.SelectSingleNode("ROOT/User/UserName").InnerText = userName;
            xDoc.SelectSingleNode("ROOT/User/PassWord").InnerText = passWord;
            xDoc.Save(@"ini.xml");

            if (frmOutConfirm == null)
            {
                frmOutConfirm = new FrmOutConfirm();
            }
            // Show does nothing more on a window already shown, so Activate is what brings a
            // reused window to the front.
            frmOutConfirm.Show();
            frmOutConfirm.Activate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(13, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 20);
            this.label1.Text = "UserName";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(13, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 20);
            this.label2.Text = "PassWord";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(94, 16);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(150, 23);
            this.textBox1.TabIndex = 1;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(94, 47);
            this.textBox2.Name = "textBox2";
            this.textBox2.PasswordChar = '*';
            this.textBox2.Size = new System.Drawing.Size(150, 23);
            this.textBox2.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(94, 80);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "Login";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(260, 120);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.button1);
            this.Name = "LoginForm";
            this.Text = "Login";
            this.ResumeLayout(false);

        }
    }
}
