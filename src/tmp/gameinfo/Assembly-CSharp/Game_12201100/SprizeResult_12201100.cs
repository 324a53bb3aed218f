/*
 * Settlement data for one round: up to four car results with their amounts, a red/black/tie result
 * and amount, and the player's total score.
 */
namespace Game_12201100
{
	public class SprizeResult
	{
		/// <summary>
		/// UISprizeResult uses this to pick a layout: 1 shows three cars, 3 shows four, and any
		/// other value shows one.
		/// </summary>
		public int PrizeSpecial;
		#region 输赢信息
		//开奖结果
		public CAR_TYPE type1;
		public CAR_TYPE type2;
		public CAR_TYPE type3;
		public CAR_TYPE type4;
		
		public int BetCar1;
		public int BetCar2;
		public int BetCar3;
		public int BetCar4;
		
		//红黑和结果
		public RRP_TYPE rrp;
		
		public int BetRRp;
		
		#endregion
		//总得分
		public int PlayerScore;
	}
}
