using System;
using System.Collections.Generic;
using JalveTia.Comp;
using UnityEngine;
using Object = UnityEngine.Object;

namespace JalveTia.Pool {
    /// <summary>
    /// 组件对象池：每种单元类型一个列表，单元克隆在池对象下面。
    /// </summary>
    public class Pool_Comp : MonoBehaviour {
        private readonly Dictionary<Type, Pool_List> _lists = new Dictionary<Type, Pool_List>();

        public Pool_List getList<T>() where T : Component {
            Pool_List list;
            if (!_lists.TryGetValue(typeof(T), out list)) {
                list = new Pool_List(this);
                _lists.Add(typeof(T), list);
            }
            return list;
        }

        /// <summary>
        /// An idle unit, or a new clone of the list's template; returned active, initialised and
        /// marked Work, its transform left to the caller.
        /// </summary>
        public T takeUnit<T>() where T : Component {
            return getList<T>().takeUnit<T>();
        }
    }

    /// <summary>
    /// 一种单元的列表：模板和空闲单元。
    /// </summary>
    public class Pool_List {
        private readonly Pool_Comp _comp;
        private readonly List<Pool_Unit> _idle = new List<Pool_Unit>();
        private Object _template;

        internal Pool_List(Pool_Comp comp) {
            _comp = comp;
        }

        /// <summary>
        /// Sets the template for new clones; the idle units are kept.
        /// </summary>
        public void setTemplate(Object template) {
            _template = template;
        }

        internal T takeUnit<T>() where T : Component {
            T unit = null;
            while (unit == null && _idle.Count > 0) {
                Pool_Unit idle = _idle[_idle.Count - 1];
                _idle.RemoveAt(_idle.Count - 1);
                // 跳过已被销毁或已在使用的单元
                if ((idle as Object) != null && idle.state().type == Pool_Type.Idle) {
                    unit = idle as T;
                }
            }
            if (unit == null) {
                unit = create<T>();
            }
            Pool_Unit poolUnit = unit as Pool_Unit;
            if (poolUnit != null) {
                poolUnit.setParentList(this);
                poolUnit.state().type = Pool_Type.Work;
            }
            unit.gameObject.SetActive(true);
            BaseBehavior behavior = unit as BaseBehavior;
            if (behavior != null) {
                behavior.InitFirst();
            }
            return unit;
        }

        private T create<T>() where T : Component {
            GameObject go = null;
            if (_template != null) {
                Object clone = Object.Instantiate(_template, _comp.transform);
                go = clone as GameObject;
                if (go == null && clone is Component) {
                    go = ((Component)clone).gameObject;
                }
            }
            if (go == null) {
                // 模板不是 GameObject 时，新建一个空对象挂上 T
                go = new GameObject(typeof(T).Name);
                go.transform.SetParent(_comp.transform);
            }
            T unit = go.GetComponent<T>();
            if (unit == null) {
                unit = go.AddComponent<T>();
            }
            return unit;
        }

        /// <summary>
        /// Back to the idle units once: deactivated and put under the pool again (if the pool
        /// still exists).
        /// </summary>
        internal void restore(Pooled_BehaviorUnit unit) {
            if (unit.state().type == Pool_Type.Idle) {
                return;
            }
            unit.state().type = Pool_Type.Idle;
            unit.gameObject.SetActive(false);
            if (_comp != null) {
                unit.transform.SetParent(_comp.transform);
            }
            _idle.Add(unit);
        }
    }
}
