/*
 * Groups the spawner components on the same GameObject so a level can start or stop all of them
 * with one call.
 */
using UnityEngine;

public class StageObject : MonoBehaviour {

    private CreateScrollObjectHandler[] createScrollObjectHandlers;
    private CreateObjectHandlerByTime[] createObjectByTimeHandlers;

    private void Awake()
    {
        // Awake fills these only once the GameObject is active, so a level must be activated
        // before StartCreateScrollObjects, as Stage3Handler does; with no such components the
        // arrays are empty and the loops do nothing.
        createScrollObjectHandlers = GetComponents<CreateScrollObjectHandler>();
        createObjectByTimeHandlers = GetComponents<CreateObjectHandlerByTime>();
    }

    public void StartCreateScrollObjects()
    {
        if (createScrollObjectHandlers != null)
        {
            for (int i = 0; i < createScrollObjectHandlers.Length; i++)
            {
                createScrollObjectHandlers[i].StartCreate();
            }
        }

        if (createObjectByTimeHandlers != null)
        {
            for (int i = 0; i < createObjectByTimeHandlers.Length; i++)
            {
                createObjectByTimeHandlers[i].StartCreate();
            }
        }
    }

    public void StopCreateScrollObjects()
    {
        if (createScrollObjectHandlers != null)
        {
            for (int i = 0; i < createScrollObjectHandlers.Length; i++)
            {
                createScrollObjectHandlers[i].StopCreate(); 
            }
        }

        if(createObjectByTimeHandlers != null)
        {
            for (int i = 0; i < createObjectByTimeHandlers.Length; i++)
            {
                createObjectByTimeHandlers[i].StopCreate();
            }
        }
    }
}
