/*
 * Runs a scan-to-confirm screen. Scanning a loading number into the first box fetches that load's
 * waybill numbers from ArrivingBLL and adds them to a one-column DataTable shown in the grid.
 * Scanning a waybill number into the second box removes its matching row, so the rows left are
 * fetched waybills not yet scanned. The LoadingNo label lists the loads added, and the Total label
 * is refreshed after each scan. The table must exist before any handler runs, and closing only
 * hides the form, so its rows survive until clearing is confirmed on a later load.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZensaNo;

namespace ZensaNo.ChildForm
{
    public class FrmOutConfirm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the single string column "waybillno" and is bound to dataGrid1; button2_Click
        /// treats the grid's current row index as an index into this table.
        /// </summary>
        private System.Data.DataTable waybillTable;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.Panel panel1;
        private Panel panel2;
        private Label label2;
        private Label label1;
        private TextBox textBox2;
        private Label label3;
        private Button button2;

        /// <summary>
        /// Used only to fetch the waybill numbers that belong to a scanned loading number.
        /// </summary>
        private ArrivingBLL bll = new ArrivingBLL();

        /// <summary>
        /// 运单号
        /// </summary>
        private string waybillno = "";

        /// <summary>
        /// 装车单号
        /// </summary>
        private string loadingNo = "";
        private Label label4;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 初始化FrmOutConfirm实例
        /// </summary>
        public FrmOutConfirm()
        {
            // InitializeComponent must run first, because findPdPackageList adds a table style to
            // dataGrid1, which InitializeComponent creates.
            InitializeComponent();
            this.findPdPackageList();
            dataGrid1.DataSource = waybillTable;
        }

        #region 私有函数
        /// <summary>
        /// 清空表单数据
        /// </summary>
        private void clearform()
        {
            // Only moves focus back to the loading-number box and selects its text; the table and
            // the labels are left as they are.
            this.textBox1.Focus();
            textBox1.SelectAll();
        }
        #endregion

        private void textBox1_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void textBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Accepts input that is non-blank after trimming and longer than one character as
                // typed; the length test counts the untrimmed text, so "A" is rejected.
                if (this.textBox1.Text.Trim() != "" && this.textBox1.Text.Length > 1)
                {
                    loadingNo = this.textBox1.Text.Trim();
                    textBox1.Text = "";

                    // label3 reads exactly "LoadingNo", as InitializeComponent sets it, until a
                    // successful lookup appends a load number, so the clear prompt appears only
                    // after a load has been added.
                    if (label3.Text != "LoadingNo")
                    {
                        // Answering No keeps the existing rows and label text, so the next load's
                        // waybills are added on top of the earlier ones.
                        if (MessageBox.Show("Do you need clear data ?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            label3.Text = "LoadingNo";

                            DataTable dt = (DataTable)dataGrid1.DataSource;   
                            int rowCount = dt.Rows.Count;                        
                            // Rows are removed from the last index down, so each RemoveAt leaves
                            // the indexes still to visit unchanged.
                            for (int i = rowCount - 1; i >= 0; i--)
                            {
                                dt.Rows.RemoveAt(i);
                            }
                            label4.Text = "Total:0";
                        }
                    }
                    //挑单调取装车单对应的运单
                    ObjectResult<string[]> result = bll.getWaybillsByloadingNo(loadingNo);
                    // When the lookup fails nothing is added, but the box has already been emptied
                    // and focus still moves to the waybill box.
                    if (result.result)
                    {
                        string[] waybillnos = result.data;
                        for (int i = 0; i < waybillnos.Length; i++)
                        {
                             DataRow dr = waybillTable.NewRow();                                   
                             dr["waybillno"] = waybillnos[i];
                             // Inserting at position 0 puts each waybill on top, so the returned
                             // order is reversed: for data [A, B, C] the grid shows C, B, A above
                             // any older rows.
                             waybillTable.Rows.InsertAt(dr, 0);
                        }

                        // The load number goes on a new line, and because label3 no longer equals
                        // "LoadingNo" the next accepted Enter asks about clearing.
                        label3.Text += "\r\n" + loadingNo;
                        label4.Text = "Total:" + waybillTable.Rows.Count;
                    }
                }

                //扫描成功后，光标移到下一行，准备下一次扫描
                this.textBox2.Focus();
            }
            else
            {
                //延以下方向导航
                if (e.KeyCode == Keys.Left)
                {
                    // Left and Up step back to the previous tab stop, while Right and Down step
                    // forward; nested is false and wrap is true, so focus cycles past either end.
                    base.SelectNextControl((Control)sender, false, true, false, true);
                }
                else if (e.KeyCode == Keys.Up)
                {
                    base.SelectNextControl((Control)sender, false, true, false, true);
                }
                else if (e.KeyCode == Keys.Right)
                {
                    base.SelectNextControl((Control)sender, true, true, false, true);
                }
                else if (e.KeyCode == Keys.Down)
                {
                    base.SelectNextControl((Control)sender, true, true, false, true);
                }
                //按Esc键时退出
                else if (e.KeyCode == Keys.Escape)
                {
                    // Close raises Closing, whose handler cancels it and hides the form instead.
                    this.Close();
                }
            }
        }

        private void FrmOutConfirm_Load(object sender, System.EventArgs e)
        {
            this.textBox1.Focus();
            // Sizes the form to the full bounds of the primary screen.
            this.Size = Screen.PrimaryScreen.Bounds.Size;
        }



        private void FrmOutConfirm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling turns a close, such as the one Escape triggers, into a hide, so this
            // instance and its table remain for the next Show.
            e.Cancel = true;
            this.textBox1.Focus();
            textBox1.SelectAll();
            this.Hide();
        }

        public void findPdPackageList()
        {
            // Replaces waybillTable with a fresh table; the constructor calls this once, before
            // binding the grid.
            waybillTable = new System.Data.DataTable();

            ZensaNo.MyDataColumn[] dataColumns = new ZensaNo.MyDataColumn[1] {
                new ZensaNo.MyDataColumn("waybillno", typeof(System.String), 243)
            };

            System.Windows.Forms.DataGridTableStyle tableStyle = new System.Windows.Forms.DataGridTableStyle();
            // The style's MappingName equals the table's name so the grid applies these column
            // styles when it shows this table.
            tableStyle.MappingName = waybillTable.TableName;

            foreach (ZensaNo.MyDataColumn dataColumn in dataColumns)
            {
                string columnName = dataColumn.ColumnName;
                // The column is always created as string; the type given to MyDataColumn is not
                // read here.
                System.Data.DataColumn column = new System.Data.DataColumn(columnName, typeof(System.String));
                waybillTable.Columns.Add(column);

                System.Windows.Forms.DataGridColumnStyle textColumn = new System.Windows.Forms.DataGridTextBoxColumn();
                // The style maps to dataColumn.MappingName while the table column uses ColumnName,
                // so the two must match for the style to bind; the width comes from the
                // MyDataColumn.
                textColumn.MappingName = dataColumn.MappingName;
                textColumn.HeaderText = dataColumn.HeaderText;
                textColumn.Width = dataColumn.Width;
                tableStyle.GridColumnStyles.Add(textColumn);
            }

            dataGrid1.TableStyles.Add(tableStyle);
            dataGrid1.DataSource = waybillTable;
        }

        private void label1_ParentChanged(object sender, System.EventArgs e)
        {

        }

        private void label1_ParentChanged_1(object sender, System.EventArgs e)
        {

        }

        private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void dataGrid1_CurrentCellChanged(object sender, System.EventArgs e)
        {

        }

        private void comboBox1_SelectedValueChanged(object sender, System.EventArgs e)
        {
            this.textBox1.Focus();
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            // A negative index means the grid has no current row, which is handled before any
            // delete.
            int index = this.dataGrid1.CurrentRowIndex;

            if (index < 0)
            {
                MessageBox.Show("You didn't choose either");
                return;
            }

            if (MessageBox.Show("Are you sure you want to delete this order?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                waybillTable.Rows.RemoveAt(index);
            }
        }

        private void panel2_GotFocus(object sender, System.EventArgs e)
        {

        }

        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            int length = this.waybillTable.Rows.Count;
            string[] waybillnos = new string[length]; 
            if (e.KeyCode == Keys.Enter)
            {
                if (this.textBox2.Text.Trim() != "" && this.textBox2.Text.Length > 1)
                {
                    waybillno = this.textBox2.Text.Trim();
                    textBox2.Text = "";

                    if (length >=0 )
                    {                       
                        // Copies each row's waybill number, so position i in waybillnos is row i
                        // in the table.
                        for (int i = 0; i < length; i++)
                        {
                            waybillnos[i] = waybillTable.Rows[i]["waybillno"].ToString();
                        }
                        for (int i = 0; i < waybillnos.Length; i++)
                        {
                            // Only the first match is removed before returning, so a waybill
                            // listed twice must be scanned twice: with rows [A, B, A], scanning A
                            // removes row 0 and leaves [B, A] with Total:2.
                            if (waybillno.Equals(waybillnos[i]))
                            {
                                waybillTable.Rows.RemoveAt(i);
                                label4.Text = "Total:" + waybillTable.Rows.Count;
                                return;
                            }
                        }

                        // An unknown number leaves the table and the total unchanged.
                        MessageBox.Show("WaybillNo " + waybillno + " is not included in it,Please make sure!");
                    }                    
                }
                //扫描成功后，光标移到下一行，准备下一次扫描
                this.textBox2.Focus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on explicit disposal; base.Dispose then
            // releases the form itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: panel1 fills the form and holds every input, panel2 is a thin strip
        /// docked at the bottom, and both text boxes route KeyDown to the scan handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOutConfirm));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(94, 16);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(102, 23);
            this.textBox1.TabIndex = 1;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGrid1.Location = new System.Drawing.Point(94, 79);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(201, 261);
            this.dataGrid1.TabIndex = 7;
            this.dataGrid1.CurrentCellChanged += new System.EventHandler(this.dataGrid1_CurrentCellChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.dataGrid1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(310, 356);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(13, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 80);
            this.label3.Text = "LoadingNo";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(13, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 20);
            this.label1.Text = "WaybillNo";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(94, 47);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(201, 23);
            this.textBox2.TabIndex = 9;
            this.textBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox2_KeyDown);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(13, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 20);
            this.label2.Text = "LoadingNo";
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 346);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(310, 10);
            this.panel2.GotFocus += new System.EventHandler(this.panel2_GotFocus);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(13, 159);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 32);
            this.label4.Text = "Total:";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(13, 200);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 10;
            this.button2.Text = "Delete";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // FrmOutConfirm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(310, 356);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmOutConfirm";
            this.Text = "OutConfirm";
            this.Load += new System.EventHandler(this.FrmOutConfirm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmOutConfirm_Closing);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
