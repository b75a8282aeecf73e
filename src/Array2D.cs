/*
 * Serializable holder for a fixed 32-slot GameObject array, allocated on construction.
 */
using UnityEngine;
using System;

[Serializable]
public class Array2D
{
    public GameObject[] subArray;

    public Array2D()
    {
        subArray = new GameObject[32];
    }
}
