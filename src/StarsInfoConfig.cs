/*
 * Fills a list of StartsInfo from table rows and finds an entry by id. Each row has an id column
 * followed by three semicolon-separated int lists: checkpoint, goal and jump star numbers, in that
 * order.
 */
using System.Collections.Generic;
using Constants;

public class StarsInfoConfig : BaseConfig
{
    public List<StartsInfo> infos;

    internal override void ReSet(List<string> headContents, List<List<string>> data)
    {
        if (infos == null)
        {
            infos = new List<StartsInfo>();
        }
        // The list is cleared before parsing. If a later row throws, the list is left holding only
        // the rows read up to that point.
        infos.Clear();
        foreach (var item in data)
        {
            StartsInfo info = new StartsInfo();
            info.id = int.Parse(item[0]);

            // Column 1 goes to the checkpoint list. "10;20;30" gives [10,20,30]. An empty or
            // non-int part makes int.Parse throw.
            string[] checkPointStars = item[1].Split(';');
            for (int i = 0; i < checkPointStars.Length; i++)
            {
                info.starNum_CheckPoint.Add(int.Parse(checkPointStars[i]));
            }
        
            // Column 2 holds the Goal-mode star list, split the same way.
            string[] goalStars = item[2].Split(';');
            for (int i = 0; i < goalStars.Length; i++)
            {
                info.starNum_Goal.Add(int.Parse(goalStars[i]));
            }
        
            // Column 3 holds the Jump-mode star list, split the same way.
            string[] jumpStars = item[3].Split(';');
            for (int i = 0; i < jumpStars.Length; i++)
            {
                info.starNum_Jump.Add(int.Parse(jumpStars[i]));
            }
        
            infos.Add(info);
        }
    }

    public StartsInfo GetStarNumInfo(int id)
    {
        // Returns null when no row has this id.
        return infos.Find((item) => item.id == id );
    }
}
