// Stand-in for the Blur image effect (a camera post effect): keeps its shader and blur size and draws nothing.
using UnityEngine;

public class Blur : MonoBehaviour
{
	public Shader blurShader;

	public float blurSize;
}
