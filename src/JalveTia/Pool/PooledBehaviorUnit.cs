using System;
using JalveTia.Comp;

namespace JalveTia.Pool {
    /// <summary>
    /// 池化单元基类：由 Pool_Comp 交出，restore() 把它送回所属列表并隐藏。
    /// </summary>
    public class Pooled_BehaviorUnit : BaseBehavior, Pool_Unit {
        [NonSerialized]
        private Pool_UnitState _state = new Pool_UnitState();
        [NonSerialized]
        private Pool_List _parentList;

        public Pool_UnitState state() {
            return _state;
        }

        public void setParentList(object parentList) {
            _parentList = parentList as Pool_List;
        }

        /// <summary>
        /// Safe to call more than once: only the first call after a take returns the unit.
        /// </summary>
        public virtual void restore() {
            if (this == null) {
                return;
            }
            if (_parentList == null) {
                gameObject.SetActive(false);
                return;
            }
            _parentList.restore(this);
        }
    }
}
