/*
 * Fade snaps the main camera to an orthographic projection, then blends it to perspective over 2
 * seconds through MatrixBlender.
 */
using UnityEngine;



[RequireComponent(typeof(MatrixBlender))]
public class PerspectiveSwitcher : MonoBehaviour {
	
	
	public float fov = 60f;
	public float near = 0.3f;
	public float far = 1000f;
	public float orthographicSize = 50;
	
	Matrix4x4 ortho;
	Matrix4x4 perspective;
	
	float aspect;
	
	MatrixBlender blender;
	
	public void Fade()
	{
		aspect = (float)Screen.width / Screen.height;
		// Half-width is orthographicSize times aspect: at 1920×1080 with size 50, x spans about
		// ±88.9.
		ortho = Matrix4x4.Ortho(-orthographicSize*aspect,orthographicSize*aspect,-orthographicSize,orthographicSize,near,far);
		perspective = Matrix4x4.Perspective(fov, aspect, near, far);
		Camera.main.projectionMatrix = ortho;
		
		blender = (MatrixBlender)GetComponent (typeof(MatrixBlender));
		blender.BlendToMatrix(perspective,2);
	}
	
}
