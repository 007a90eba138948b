namespace JalveTia.Pool {
    /// <summary>
    /// 单元在池中的状态：Idle 在池里等待，Work 已被取出使用。
    /// </summary>
    public class Pool_UnitState {
        public Pool_Type type = Pool_Type.Idle;
    }
}
