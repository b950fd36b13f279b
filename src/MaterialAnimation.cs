/*
 * Drives a material vector property's y component from real time, also while in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MaterialAnimation : MonoBehaviour
{
	public Material material;
	public string properyName = "_WaveAndDistance";
	public float speed = 10.0f;
	
	void Update()
	{
		Vector4 vec = material.GetVector(properyName);
		// Keeps x, z and w; y grows by speed per real second, ignoring time scale.
		vec = new Vector4(vec.x, Time.realtimeSinceStartup * speed, vec.z, vec.w);
		material.SetVector(properyName, vec);
	}
}
