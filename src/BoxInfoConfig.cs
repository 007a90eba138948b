/*
 * Fills a list of BoxNumInfo from table rows. It then finds one entry by id.
 */
using System;
using System.Collections.Generic;
using Constants;

public class BoxInfoConfig : BaseConfig
{
    public List<BoxNumInfo> infos;
    
    internal override void ReSet(List<string> headContents, List<List<string>> data)
    {
        if (infos == null)
        {
            infos = new List<BoxNumInfo>();
        }
        // The list is emptied before rows are read, so a reload replaces the old entries rather
        // than appending to them.
        infos.Clear();
        foreach (var item in data)
        {
            BoxNumInfo info = new BoxNumInfo();
            info.id = int.Parse(item[0]);

            // Column 1 holds ints separated by semicolons, so "3;5;8" gives boxNum [3,5,8]. An
            // empty cell splits into one empty part, and int.Parse throws on it.
            String[] boxID = item[1].Split(';');
            for (int i = 0; i < boxID.Length; i++)
            {
                info.boxNum.Add(int.Parse(boxID[i]));
            }
            infos.Add(info);
        }

    }

    public BoxNumInfo GetBoxNumInfo(int id)
    {
        // Returns the first entry with this id, or null if there is none.
        return infos.Find((item) => item.id == id );
    }
}
