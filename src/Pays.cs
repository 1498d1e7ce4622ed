/*
 * Maps rows of the pays table to objects, lists the unsettled timed records oldest first, and
 * marks one record settled by its PayID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using XLuSharpLibrary;

namespace BHair.Business.Table
{
	/// <summary>
	/// 消费记录
	/// </summary>
	public class Pays
	{
		public int PayID, jsms, roomid, bedid, EmpID1, EmpID2, EmpID3;
		public DateTime PayDate;
		public string PayContent;

		public Pays() { }
		//按编号加载
		public Pays(int id) : this(SqlHelper.Query("select * from pays where PayID=@0", id).Rows[0]) { }
		/// <summary>
		/// Each column is cast directly, so a NULL or differently typed column throws
		/// InvalidCastException.
		/// </summary>
		private Pays(DataRow r)
		{
			PayID = (int)r["PayID"];
			PayDate = (DateTime)r["PayDate"];
			jsms = (int)r["jsms"];
			roomid = (int)r["roomid"];
			bedid = (int)r["bedid"];
			PayContent = (string)r["PayContent"];
			EmpID1 = (int)r["EmpID1"];
			EmpID2 = (int)r["EmpID2"];
			EmpID3 = (int)r["EmpID3"];
		}
		//未结算的计时消费，先开始的在前
		public List<Pays> SelectListJsPay()
		{
			List<Pays> ps = new List<Pays>();
			// jsms>0 leaves out records with no duration; settled=0 leaves out records already
			// settled.
			foreach (DataRow r in SqlHelper.Query("select * from pays where settled=0 and jsms>0 order by PayDate").Rows)
			{
				ps.Add(new Pays(r));
			}
			return ps;
		}
		//结算
		public void SettleJsPay()
		{
			// Only PayID is used, so an object made with the parameterless constructor targets
			// PayID 0.
			SqlHelper.Execute("update pays set settled=1 where PayID=@0", PayID);
		}
	}
}
