/// <summary>
/// Plain record for one turntable reward row, filled by Sy_JsonData.
/// </summary>
public class turnTableRewardData
{
    public int id;
    public string name;
    public int num;
    public float weight;
}
