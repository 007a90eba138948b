/*
 * Fills a list of RoadNameInfo from table rows and finds an entry by id. Each row holds an id and
 * a list of road names separated by semicolons.
 */
using System.Collections.Generic;
using Constants;

public class RoadNameConfig : BaseConfig
{
    public List<RoadNameInfo> infos;

    internal override void ReSet(List<string> headContents, List<List<string>> data)
    {
        if (infos == null)
        {
            infos = new List<RoadNameInfo>();
        }
        infos.Clear();
        foreach (var item in data)
        {
            RoadNameInfo info = new RoadNameInfo();
            info.id = int.Parse(item[0]);

            // "A;B" gives roadName ["A","B"]. An empty cell gives one empty name, and "A;" gives
            // ["A",""].
            string[] roadName = item[1].Split(';');
            for (int i = 0; i < roadName.Length; i++)
            {
                info.roadName.Add(roadName[i]);
            }
        
            infos.Add(info);
        }

    }

    public RoadNameInfo  GetRoadNameInfo(int id)
    {
        // Returns the first entry with this id, or null if there is none.
        return infos.Find((item) => item.id == id );
    }
}
