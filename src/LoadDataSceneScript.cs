/*
 * On Start, loads the scene named DataSceneName additively, keeping current scene objects;
 * LoadDataScene can also be called directly.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadDataSceneScript : MonoBehaviour
{
    public string DataSceneName;

    public LoadDataSceneScript()
    {
        this.DataSceneName = "<NoSceneName>";
    }

    public virtual void Start()
    {
        LoadDataScene();
    }

    public void LoadDataScene()
    {
        Application.LoadLevelAdditive(DataSceneName);
    }
}
