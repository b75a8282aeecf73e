/*
 * Declares a serializable MonoBehaviour component whose Main method has an empty body.
 */
using UnityEngine;
using System;

[Serializable]
public class TempData : MonoBehaviour
{
	void Main()
	{
	}
}
