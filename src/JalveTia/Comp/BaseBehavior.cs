using System;
using UnityEngine;

namespace JalveTia.Comp {
    /// <summary>
    /// 行为基类：Awake 时调用 OnInitFirst（只调用一次），Start 时调用 OnInitSecond，激活期间每帧调用 OnUpdate。
    /// Subclasses override the three hooks and declare no Awake/Start/Update of their own.
    /// </summary>
    public class BaseBehavior : MonoBehaviour {
        [NonSerialized]
        private InitState _initState = InitState.NothingInited;

        private void Awake() {
            InitFirst();
        }

        private void Start() {
            InitFirst();
            _initState = InitState.SecondInited;
            OnInitSecond();
        }

        private void Update() {
            OnUpdate();
        }

        /// <summary>
        /// Runs OnInitFirst once. Also called by the pool before it hands out a unit, so a unit
        /// cloned under an inactive parent is initialised too.
        /// </summary>
        internal void InitFirst() {
            if (_initState != InitState.NothingInited) {
                return;
            }
            _initState = InitState.FirstInited;
            OnInitFirst();
        }

        protected virtual void OnInitFirst() {
        }

        protected virtual void OnInitSecond() {
        }

        protected virtual void OnUpdate() {
        }
    }
}
