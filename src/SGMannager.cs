/// <summary>
/// Holds the official rank (升官) data type of the palace.
/// </summary>
public class SGMannager
{
	/// <summary>
	/// Current and next official rank with what the next one costs and gives.
	/// </summary>
	public class SGDate
	{
		public bool Upgrade;
		public string CurPostion;
		public int CurReputation;
		public int CurCoin;
		public int CurJianghun;
		public string CurMsg;
		public string NextPostion;
		public int NextReputation;
		public int NextCoin;
		public int NextJianghun;
		public string NextMsg;
	}
}
