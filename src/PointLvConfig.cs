/*
 * Fills a list of PointLvInfo from two-column table rows and returns the first entry whose id
 * matches.
 */
using System.Collections.Generic;
using Constants;

public class PointLvConfig : BaseConfig
{
    public List<PointLvInfo> infos;
    
    internal override void ReSet(List<string> headContents, List<List<string>> data)
    {
        if (infos == null)
        {
            infos = new List<PointLvInfo>();
        }
        infos.Clear();
        foreach (var item in data)
        {
            PointLvInfo info = new PointLvInfo();
            // Column 0 is the id and column 1 is lv. int.Parse throws on text that is not an int.
            info.id = int.Parse(item[0]);
            info.lv = int.Parse(item[1]);
            
            infos.Add(info);
        }

    }

    public PointLvInfo GetPointLvInfo(int id)
    {
        // Returns null if no entry has the requested id.
        return infos.Find((item) => item.id == id );
    }
}
