/// <summary>
/// Score reward values SetDuplicateChengInfo copies from the server's scoreReward block.
/// </summary>
public class scoreReward
{
    public long asset = 0;
    public int jianghun = 0;
    public long gold = 0 ;
    public int reputation = 0;
    public long status = -1;
}
