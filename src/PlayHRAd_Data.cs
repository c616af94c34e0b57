/// <summary>
/// Holds per-type ad limits and current counts; the limits default to 0 and every current counter
/// starts at 1.
/// </summary>
public class PlayHRAd_Data
{
	public int max_Good_ADNum;
	public int max_PERFECT_ADNum;
	public int max_PERFECT_in_ADNum;
	public int max_Popo_ADNum;
	public int max_Popo_in_ADNum;
	public int now_Good_ADNum = 1;
	public int now_PERFECT_ADNum = 1;
	public int now_PERFECT_in_ADNum = 1;
	public int now_Popo_ADNum = 1;
	public int now_Popo_in_ADNum = 1;
}
