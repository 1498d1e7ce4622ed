/*
 * Shows the timed charges as a dockable list of large icons, one per charge returned by
 * SelectListJsPay, each labelled with its room name, bed name and minutes left. A one-minute timer
 * clears and rebuilds the list. Once a charge's elapsed whole minutes reach its jsms value, its
 * icon switches to image 1, its text turns red and sendmsgdz sends a WeChat text to its employees
 * and to the rows from getSyyWxno. Clicking an item opens frmjsjs with that item's PayID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using XLuSharpLibrary;
using BHair.Business.BaseData;
using BHair.Business.Entity;
using BHair.Business.Table;
using WeifenLuo.WinFormsUI.Docking;

namespace norriria.Business
{
	/// <summary>
	/// 计时列表窗口
	/// </summary>
	public class frmjspaylist : DockContent
	{
		private ListView listViewroom;
		private ImageList imageListroom;
		private System.ComponentModel.IContainer components = null;
		private Timer timer1;
		/// <summary>
		/// Entries are only ever added, so a PayID stays marked for as long as this window lives,
		/// even after it leaves the list.
		/// </summary>
		private HashSet<int> sentPays = new HashSet<int>();

		/// <summary>
		/// 构造函数
		/// </summary>
		public frmjspaylist()
		{
			InitializeComponent();
		}
		/// <summary>
		/// 清理正在使用的资源
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 窗口初始化及事件
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmjspaylist));
			this.listViewroom = new System.Windows.Forms.ListView();
			this.imageListroom = new System.Windows.Forms.ImageList(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// listViewroom
			// 
			this.listViewroom.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewroom.Cursor = System.Windows.Forms.Cursors.Hand;
			this.listViewroom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewroom.FullRowSelect = true;
			this.listViewroom.Location = new System.Drawing.Point(0, 0);
			this.listViewroom.Margin = new System.Windows.Forms.Padding(10);
			this.listViewroom.MultiSelect = false;
			this.listViewroom.Name = "listViewroom";
			this.listViewroom.Size = new System.Drawing.Size(608, 343);
			this.listViewroom.TabIndex = 1;
			this.listViewroom.UseCompatibleStateImageBehavior = false;
			this.listViewroom.Click += new System.EventHandler(this.listViewroom_Click);
			// 
			// imageListroom
			// 
			this.imageListroom.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListroom.ImageStream")));
			this.imageListroom.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListroom.Images.SetKeyName(0, "fw.png");
			this.imageListroom.Images.SetKeyName(1, "fw2.png");
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 60000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// frmjspaylist
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(608, 343);
			this.Controls.Add(this.listViewroom);
			this.Name = "frmjspaylist";
			this.TabText = "计时消费列表";
			this.Text = "计时消费列表";
			this.Load += new System.EventHandler(this.frmjspaylist_Load);
			this.ResumeLayout(false);
		}
		#endregion

		//窗口加载
		private void frmjspaylist_Load(object sender, EventArgs e)
		{
			this.LoadRoom();
		}
		#endregion
		#region 函数
		//加载房间及服务者信息
		private void LoadRoom()
		{
			//构建房间选择界面
			this.listViewroom.View = View.LargeIcon;
			this.listViewroom.LargeImageList = this.imageListroom;
			this.listViewroom.BeginUpdate();

			Pays pays = new Pays();
			List<Pays> ps = pays.SelectListJsPay();
			int imageIndex = 0;
			string sStatus = "服务中";
			foreach (Pays p in ps)
			{
				ListViewItem item = new ListViewItem();
				//判断时间是否到了
				DateTime pdate = p.PayDate;//开始时间
				DateTime nowDate = System.DateTime.Now;
				TimeSpan pTimeSpan = nowDate.Subtract(pdate);//计时多少分钟了
				// The cast truncates, so 9.9 minutes counts as 9: with jsms 10 the item still
				// shows 1 minute left and only turns due on a tick after 10 full minutes.
				int elapsedMinutes = (int)pTimeSpan.TotalMinutes;
				int jsms = p.jsms;
				//获得房间和服务位名字    
				Room room = new Room(p.roomid);
				Beds bed = new Beds(p.bedid);
				// sentPays holds the PayIDs already told, so each notice goes out once.
				if (elapsedMinutes >= jsms)
				{
					imageIndex = 1;
					sStatus = "\n[点我结算]";
					item.ForeColor = Color.Red;
					//发送信息给店长和经理
					if (sentPays.Add(p.PayID)) sendmsgdz(p, room.Name, bed.Name);
				}
				else { imageIndex = 0; sStatus = "\n服务中 余时：[" + (jsms - elapsedMinutes) + "]分"; }
				// Both branches above set imageIndex and sStatus, so no value carries over from
				// the previous charge; for example jsms 30 and 12 elapsed minutes gives
				// "余时：[18]分".
				item.ImageIndex = imageIndex;
				item.Text = room.Name + "-" + bed.Name + sStatus;
				// The PayID stored here is what the click handler passes to frmjsjs.
				item.Name = p.PayID.ToString();
				listViewroom.Items.Add(item);
			}
			this.listViewroom.EndUpdate();
		}

		public void sendmsgdz(Pays p,string rname,string bname)
		{
			String sMsg = "房间："+rname+"\n";
			sMsg +="服务位："+bname+"\n";
			sMsg +="项目："+p.PayContent+"\n";
			sMsg += "时长：" + p.jsms + "分钟\n";
			sMsg +="已经到钟，请提醒客户！";
			//发微信信息给技师
			Employee e = new Employee();
			string wxno = e.getEmpWxno(p.EmpID1.ToString());
			// An empty id skips that employee; each of the three employee slots is checked on its
			// own.
			if (wxno != "")
			{
				wxmanage.Common.SendMsgWX.sendTxtMsg(sMsg, wxno);
			}
			wxno = e.getEmpWxno(p.EmpID2.ToString());
			if (wxno != "")
			{
				wxmanage.Common.SendMsgWX.sendTxtMsg(sMsg, wxno);
			}
			wxno = e.getEmpWxno(p.EmpID3.ToString());
			if (wxno != "")
			{
				wxmanage.Common.SendMsgWX.sendTxtMsg(sMsg, wxno);
			}
			//发微信信息给所有店长和经理
			System.Data.DataTable dt = e.getSyyWxno();
			if(dt.Rows.Count>0){
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                wxmanage.Common.SendMsgWX.sendTxtMsg(sMsg, dt.Rows[i]["wxid"].ToString());
            }
			}
		}
		#endregion
		#region  事件
		//定时刷新
		private void timer1_Tick(object sender, EventArgs e)
		{
			// LoadRoom only appends items, so the old ones must be removed first.
			this.listViewroom.Items.Clear();
			this.LoadRoom();
		}
		//点击结算
		private void listViewroom_Click(object sender, EventArgs e)
		{
			frmjsjs ffjs = new frmjsjs(this.listViewroom.SelectedItems[0].Name);
			DialogResult result = ffjs.ShowDialog();
			ffjs.Dispose();
			// Other dialog results leave the list as it is until the next timer tick.
			if (result == DialogResult.OK)
			{
				//刷新界面
				this.listViewroom.Items.Clear();
				this.LoadRoom();
			}
		}
		#endregion
	}
}
