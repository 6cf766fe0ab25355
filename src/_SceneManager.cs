using System.Collections;
using UnityEngine;
using _CustomUtilities;
using UnityEngine.SceneManagement;

public class _SceneManager : PersistentSingleton<_SceneManager> 
{
    public void LoadNewSceneAsychronous(string sceneName, KeyCode sceneActivationInputKey, bool activateSceneAfterLoading)
    {
        StartCoroutine(AsychronousSceneLoad(sceneActivationInputKey, false, activateSceneAfterLoading, sceneName));
    }
    public void LoadNewSceneAsychronous(int sceneIndex, KeyCode sceneActivationInputKey, bool activateSceneAfterLoading)
    {
        StartCoroutine(AsychronousSceneLoad(sceneActivationInputKey, true, activateSceneAfterLoading, string.Empty, sceneIndex));
    }

    /// <summary>
    /// The yield first lets the caller's frame finish before loading begins.
    /// </summary>
    IEnumerator AsychronousSceneLoad(KeyCode keyCode, bool loadSceneWithSceneIndex, bool activateScene, string sceneName = "", int sceneIndex = -1)
    {
        yield return null;
        AsyncOperation ao = loadSceneWithSceneIndex ? SceneManager.LoadSceneAsync(sceneIndex) : SceneManager.LoadSceneAsync(sceneName);

        //Prevent the scene activation 
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            //Cliping the progress because the value jumps to 0.9f entering the ready state
            float progress = Mathf.Clamp01(ao.progress / 0.9f);

            //Print the progress
            Debug.Log("Loading progress: " + progress * 100 + "%");

            // Exact float comparison works because Unity reports exactly 0.9 once loading is held
            // for activation.
            if (ao.progress == 0.9f)
            {
                //Print the hint to activate the scene
                Debug.Log("Tap to start...");

                //If either the sceneActivationInputKey is not assigned 
                //or the designated key is assigned 
                //the scene will be activated
                ao.allowSceneActivation = activateScene ? true : Input.GetKeyDown(keyCode);
            }

            yield return null;
        }

    }
}
