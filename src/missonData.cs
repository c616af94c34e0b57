/*
 * Plain record for one task row, filled by Sy_JsonData.
 */
using SimpleJson;

public class missonData
{
    //直接获取
    public int day;
    public int order;
    public string detail;
    public string type;
    public int num;
    public int activty;
}
