/*
 * Declares pool states and the methods each pooled object must provide.
 */
namespace JalveTia.Pool {
    public enum Pool_Type {
        Idle,
        Work,
    }

    public interface Pool_Unit {
        Pool_UnitState state();
        void setParentList(object parentList);
        void restore();
    }
}
