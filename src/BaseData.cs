/*
 * Each constructor loads the name of one room or one service position by id, and an id with no
 * matching row throws at Rows[0].
 */
using XLuSharpLibrary;

namespace BHair.Business.BaseData
{
	/// <summary>
	/// 房间
	/// </summary>
	public class Room
	{
		public string Name;
		public Room(int id)
		{
			Name = (string)SqlHelper.Query("select name from room where id=@0", id).Rows[0][0];
		}
	}
	/// <summary>
	/// 服务位
	/// </summary>
	public class Beds
	{
		public string Name;
		public Beds(int id)
		{
			Name = (string)SqlHelper.Query("select name from beds where id=@0", id).Rows[0][0];
		}
	}
}
