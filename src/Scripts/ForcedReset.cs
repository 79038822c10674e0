/*
 * Reloads, by name, the first loaded scene whenever the ResetObject cross-platform button goes
 * down; a GUITexture must be on the same object.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;
using UnityStandardAssets.CrossPlatformInput;


[RequireComponent(typeof (GUITexture))]
public class ForcedReset : MonoBehaviour
{
    private void Update()
    {
        // if we have forced a reset ...
        if (CrossPlatformInputManager.GetButtonDown("ResetObject"))
        {
            // ... reload the scene
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }
    }
}
