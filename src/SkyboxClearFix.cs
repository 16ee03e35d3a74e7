/*
 * Before each render, clears with the skybox when this camera's clear flags ask for it.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class SkyboxClearFix : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	void OnPreRender()
	{
		if(camera.clearFlags == CameraClearFlags.Skybox)
		{
			GL.ClearWithSkybox(true,camera);
		}
	}
}
