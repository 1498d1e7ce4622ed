/*
 * Dialog that shows one timed pay's room, bed, item, start time and minutes; the settle button
 * marks the pay settled and closes with OK, and cancel closes it without changes.
 */
using System;
using System.Windows.Forms;
using BHair.Business.BaseData;
using BHair.Business.Table;

namespace norriria.Business
{
	/// <summary>
	/// 计时结算窗口
	/// </summary>
	public class frmjsjs : Form
	{
		private Label lblinfo;
		private Button btnjs;
		private Button btncancel;
		private Pays pay;

		/// <summary>
		/// 构造函数
		/// </summary>
		public frmjsjs(string payId)
		{
			InitializeComponent();
			// payId must parse as an int and name an existing row, or construction throws.
			pay = new Pays(int.Parse(payId));
			this.lblinfo.Text = new Room(pay.roomid).Name + "-" + new Beds(pay.bedid).Name + "\n项目：" + pay.PayContent
				+ "\n开始时间：" + pay.PayDate + "\n时长：" + pay.jsms + "分钟";
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.lblinfo = new System.Windows.Forms.Label();
			this.btnjs = new System.Windows.Forms.Button();
			this.btncancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblinfo
			// 
			this.lblinfo.Location = new System.Drawing.Point(12, 12);
			this.lblinfo.Size = new System.Drawing.Size(260, 80);
			// 
			// btnjs
			// 
			this.btnjs.Location = new System.Drawing.Point(116, 100);
			this.btnjs.Text = "结算";
			this.btnjs.Click += new System.EventHandler(this.btnjs_Click);
			// 
			// btncancel
			// 
			this.btncancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btncancel.Location = new System.Drawing.Point(197, 100);
			this.btncancel.Text = "取消";
			// 
			// frmjsjs
			// 
			this.CancelButton = this.btncancel;
			this.ClientSize = new System.Drawing.Size(284, 135);
			this.Controls.Add(this.lblinfo);
			this.Controls.Add(this.btnjs);
			this.Controls.Add(this.btncancel);
			this.Text = "计时结算";
			this.ResumeLayout(false);
		}
		#endregion

		//结算
		private void btnjs_Click(object sender, EventArgs e)
		{
			pay.SettleJsPay();
			// Setting DialogResult closes the modal dialog and returns OK to ShowDialog.
			this.DialogResult = DialogResult.OK;
		}
	}
}
