/*
 * When it starts, it runs a coroutine that waits one second and then loads level index 3.
 */
using System;
using UnityEngine;

[Serializable]
public class tempLevel : MonoBehaviour
{
    public void Start()
    {
        this.StartCoroutine_Auto(this.LoadNewLevel());
    }

    public System.Collections.IEnumerator LoadNewLevel()
    {
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(3);
    }
}
