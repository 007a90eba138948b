/*
 * Fills a list of GoalInfo from table rows and finds one entry by id. Each row must hold 7 cells
 * in field order: id, bgmLength, bgmPoints, loseNum, diaNum, boomNum and _cd.
 */
using System.Collections.Generic;

public class GoalInfoConfig : BaseConfig
{
    public List<Constants.GoalInfo> infos;

    internal override void ReSet(List<string> headContents, List<List<string>> data)
    {
        if (infos == null)
        {
            infos = new List<Constants.GoalInfo>();
        }
        infos.Clear();
        foreach (var item in data)
        {
            Constants.GoalInfo info = new Constants.GoalInfo();
            // Parse throws on a cell that is not a number. The rows read before the throw stay in
            // the cleared list.
            info.id = int.Parse(item[0]);
            info.bgmLength = float.Parse(item[1]);
            info.bgmPoints = int.Parse(item[2]);
            info.loseNum = int.Parse(item[3]);
            info.diaNum = int.Parse(item[4]);
            info.boomNum = int.Parse(item[5]);
            info._cd = float.Parse(item[6]);
        
            infos.Add(info);
        }

    }

    public Constants.GoalInfo GetGoalNumInfo(int id)
    {
        // Returns null if no entry has this id. With duplicate ids, the first one wins.
        return infos.Find((item) => item.id == id );
    }
}
