/*
 * An empty MonoBehaviour whose Start and Update callbacks do nothing at all.
 */
using System;

using Object = UnityEngine.Object;
using UnityEngine;



public class AppInitManager : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	}
}
