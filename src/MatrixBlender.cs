/*
 * Animates the main camera's projection from its current matrix to a target by lerping all 16
 * entries each frame over a duration, then sets the target exactly at the end.
 */
using UnityEngine;
using System.Collections;



[RequireComponent(typeof(Camera))]
public class MatrixBlender : MonoBehaviour {
	
	
	public static Matrix4x4 MatrixLerp(Matrix4x4 from, Matrix4x4 to, float time)
	{
		var ret = new Matrix4x4();
		for(int i =0 ; i < 16 ; i++)
			ret[i] = Mathf.Lerp(from[i],to[i],time);
		return ret;
	}
	
	IEnumerator LerpFromTo(Matrix4x4 src, Matrix4x4 dest, float duration)
	{
		float startTime = Time.time;
		while(Time.time - startTime < duration)
		{
			Camera.main.projectionMatrix  = MatrixLerp(src,dest,(Time.time - startTime)/duration);
			yield return 1;
		}
		Camera.main.projectionMatrix = dest;
	}
	
	public Coroutine BlendToMatrix(Matrix4x4 targetMatrix, float duration)
	{
		// Stops any blend already running so two coroutines do not both write the projection.
		StopAllCoroutines();
		
		return StartCoroutine(LerpFromTo(Camera.main.projectionMatrix, targetMatrix, duration));
	}
}
