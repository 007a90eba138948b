/*
 * Rebuilds a list of JumpInfo records from table rows using JumpInfo.Parse. It returns the first
 * record whose Index matches.
 */
using System.Collections.Generic;

    /// <summary>
    /// 关于该类的备注
    /// </summary>
    public class JumpConfig:BaseConfig
    {
        public List<JumpInfo> _jumpInfo;
    
        internal override void ReSet(List<string> headContents, List<List<string>> data)
        {
            if (_jumpInfo == null)
            {
                _jumpInfo = new List<JumpInfo>();
            }
            // Clearing first makes a reload replace the old rows instead of adding to them.
            _jumpInfo.Clear();
            foreach (var item in data)
            {
                _jumpInfo.Add(JumpInfo.Parse(item));
            }

        }

        public JumpInfo GetJumpInfo(int id)
        {
            return _jumpInfo.Find((item) => item.Index == id);
        }
    }
