/*
 * On Awake, adds an EventSystem with a force-active StandaloneInputModule when the scene has none.
 */
using UnityEngine;
using UnityEngine.EventSystems;



public class EventSystemChecker : MonoBehaviour
{
    private void Awake()
    {
        if (!FindObjectOfType<EventSystem>())
        {
            var eGo = new GameObject("EventSystem");
            eGo.AddComponent<EventSystem>();
            eGo.AddComponent<StandaloneInputModule>().forceModuleActive = true;
        }
    }
}
