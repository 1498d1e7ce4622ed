/*
 * xUnit tests of frmjspaylist that run against the database. Each test's constructor resets the
 * tables and outbox.txt, and the test inserts pays through Pay. It then shows the form and reaches
 * its private list view and handlers by reflection. The tests check which pays are listed and how,
 * who is notified when time runs out, that a tick reloads changed rows, and that checkout settles
 * a pay only on OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using norriria.Business;
using XLuSharpLibrary;
using Xunit;

public class JsPayListTests
{
	public JsPayListTests()
	{
		// Employee 1 is a 技师 with an id and 2 a 技师 without one; 3 and 4 are 店长 and 经理 with ids, 6
		// is a 经理 without an id, and 5 is a 前台 who must not be notified.
		SqlHelper.Execute("delete from pays; delete from room; delete from beds; delete from employee;"
			+ "insert into room values(1,'A01'); insert into beds values(1,'B1');"
			+ "insert into employee values(1,'技师','wx1'),(2,'技师',''),(3,'店长','dz'),(4,'经理','jl'),(5,'前台','qt'),(6,'经理','')");
		File.Delete("outbox.txt");
	}

	//employees 1, 2 (no WeChat id) and 9 (none such)
	static int Pay(int minutesAgo, int jsms, int settled = 0)
	{
		SqlHelper.Execute("insert into pays(PayDate,jsms,roomid,bedid,PayContent,EmpID1,EmpID2,EmpID3,settled) values(@0,@1,1,1,'足疗',1,2,9,@2)",
			DateTime.Now.AddMinutes(-minutesAgo - 0.5), jsms, settled);
		return Convert.ToInt32(SqlHelper.Query("select max(PayID) from pays").Rows[0][0]);
	}

	static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	static void Call(object o, string name) => o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
	static ListView Show(frmjspaylist f) { f.Show(); return Get<ListView>(f, "listViewroom"); }

	[Fact]
	public void ListShowsUnsettledTimedPays()
	{
		int up = Pay(90, 60), running = Pay(10, 60);
		Pay(5, 0);
		Pay(5, 60, 1);
		using (var f = new frmjspaylist())
		{
			var items = Show(f).Items;
			Assert.Equal(2, items.Count);
			// Pay(90, 60) has passed its 60 minutes, so it is listed first by PayDate, in red,
			// with image 1; the zero-length and settled pays are absent.
			Assert.Equal(("A01-B1\n[点我结算]", 1, Color.Red, up.ToString()), (items[0].Text, items[0].ImageIndex, items[0].ForeColor, items[0].Name));
			Assert.Equal(("A01-B1\n服务中 余时：[50]分", 0, running.ToString()), (items[1].Text, items[1].ImageIndex, items[1].Name));
		}
	}

	[Fact]
	public void TimeUpNoticeGoesToEmployeesWithIdAndManagers()
	{
		Pay(90, 60);
		Pay(10, 60);
		using (var f = new frmjspaylist()) { Show(f); Call(f, "timer1_Tick"); }
		string box = File.ReadAllText("outbox.txt");
		// Employee 2 has no id and 9 does not exist, so only wx1 is notified along with dz and jl;
		// 经理 6 has no id and is skipped.
		Assert.Equal(new[] { "[wx1]", "[dz]", "[jl]" }, box.Split('\n').Where(l => l.StartsWith("[")));
		Assert.Contains("房间：A01\n服务位：B1\n项目：足疗\n时长：60分钟\n已经到钟，请提醒客户！", box);
	}

	[Fact]
	public void TickReloadsChangedData()
	{
		int a = Pay(10, 60), gone = Pay(10, 60);
		using (var f = new frmjspaylist())
		{
			var lv = Show(f);
			SqlHelper.Execute("update pays set PayDate=@0 where PayID=@1", DateTime.Now.AddMinutes(-90), a);
			SqlHelper.Execute("update pays set settled=1 where PayID=@0", gone);
			int added = Pay(1, 30);
			Call(f, "timer1_Tick");
			// The settled pay drops out and the new one appears, which shows the tick queries the
			// table again.
			Assert.Equal(new[] { a.ToString(), added.ToString() }, lv.Items.Cast<ListViewItem>().Select(i => i.Name));
			Assert.Equal(Color.Red, lv.Items[0].ForeColor);
		}
	}

	[Fact]
	public void CheckoutSettlesOnOkAndLeavesAllOnCancel()
	{
		int id = Pay(90, 60);
		using (var f = new frmjspaylist())
		{
			var lv = Show(f);
			Func<string, object> click = button =>
			{
				// ShowDialog blocks, so a timer fires inside the dialog's message loop after 200
				// ms and clicks the named button.
				var t = new Timer { Interval = 200, Enabled = true };
				t.Tick += (s, e) => { t.Stop(); Get<Button>(Application.OpenForms.OfType<frmjsjs>().Single(), button).PerformClick(); };
				lv.Items[0].Selected = true;
				Call(f, "listViewroom_Click");
				return SqlHelper.Query("select settled from pays where PayID=@0", id).Rows[0][0];
			};
			Assert.Equal(false, click("btncancel"));
			Assert.Single(lv.Items);
			Assert.Equal(true, click("btnjs"));
			Assert.Empty(lv.Items);
		}
	}
}
