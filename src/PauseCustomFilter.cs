/*
 * Base custom pausing filter that accepts every GameObject and every component; subclasses
 * override either method to narrow what a PauseController pauses.
 */
using UnityEngine;
using WelnoVan;

public class PauseCustomFilter : MonoBehaviour {
    
    public PauseCustomFilter () { }
	
    public virtual bool ShouldFilterThisObject(GameObject gameObj, PauseController pause_controller, Object object_data)
    {
        return true;
    }

    public virtual bool FilterBehaviour(Component component, PauseController pause_controller, Object object_data)
    {
        return true;
    }
}
