/*
 * Waits one second, then loads the scene whose build index is stored in the ScenesIDLoad
 * preference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Loading : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(WaitLoading());

    }

    void Update()
    {
        
    }

    IEnumerator WaitLoading ()
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(PlayerPrefs.GetInt("ScenesIDLoad"));
    }

}
