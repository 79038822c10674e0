// Stand-in for the Realistic Car Controller asset, which is not on this machine: the mobile buttons keep and
// print the control mode the game hands them, and the car camera is a plain behaviour the game switches off.
using UnityEngine;

public class RCC_MobileButtons : MonoBehaviour
{
    public int mobileController;

    public void SetMobileController(int controller)
    {
        mobileController = controller;
        Debug.Log("RCC: mobile controller " + controller);
    }
}

public class RCC_Camera : MonoBehaviour { }
