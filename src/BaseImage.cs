/*
 * Base component with overridable hooks; UpdateId adds one to id and then calls Refresh.
 */
using UnityEngine;

public class BaseImage : MonoBehaviour {
    public int id;
    public virtual void Start () {
        
    }
    public virtual void OnEnable() {
        
    }

    public virtual void Update()
    {

    }

    public virtual void UpdateId() {
        id++;
        Refresh();
    }

    public virtual void Refresh() {

    }
}
