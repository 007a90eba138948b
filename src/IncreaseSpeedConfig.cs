/*
 * Holds a list of IncreaseSpeedInfo built by IncreaseSpeedInfo.Parse from each table row. It finds
 * an entry by its Index field.
 */
using System.Collections.Generic;
using Constants;
using UnityEngine;

    /// <summary>
    /// 关于该类的备注
    /// </summary>
    public class IncreaseSpeedConfig:BaseConfig
    {
        private List<IncreaseSpeedInfo> _IncreaseSpeedInfo;

        [SerializeField] [Header("加速信息")]
        public List<IncreaseSpeedInfo> infos;
        internal override void ReSet(List<string> headContents, List<List<string>> data)
        {
            if (infos == null)
            {
                infos = new List<IncreaseSpeedInfo>();
            }
            infos.Clear();
            foreach (var item in data)
            {
                // Each row is parsed with TryParse, so bad numeric cells become 0 rather than
                // stopping the load.
                infos.Add(IncreaseSpeedInfo.Parse(item));
            }

        }

        public IncreaseSpeedInfo GetInfo(int id)
        {
            // Matches Index, not list position. Returns null when no row has that Index.
            return infos.Find((item) => item.Index == id);
        }
    }
