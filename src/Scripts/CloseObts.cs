/*
 * Hides its own GameObject `time` seconds after Start.
 */
using UnityEngine;

public class CloseObts : MonoBehaviour
{
    public int time = 4;
    void Start()
    {
        Invoke("func", time);
    }

    public void func()
    {
        gameObject.SetActive(false);
    }
    void Update()
    {

    }
}
