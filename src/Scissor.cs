/*
 * Limits a camera's output to a normalized viewport rect while keeping the full-screen projection,
 * so the rect crops the view instead of squeezing it. Before each render, the rect is clipped to
 * 0..1 and the full-screen projection is captured. The viewport is then set to the rect, and the
 * projection is scaled and shifted to match.
 */
using UnityEngine;

public class Scissor : MonoBehaviour
{
	public Rect scissorRect = new Rect(0,0,1,1);

	public static void SetScissorRect(Camera cam,Rect r)
	{
		// Example: x = -0.2 with width 0.5 becomes x = 0 with width 0.3.
		if (r.x < 0) {
			r.width += r.x;
			r.x = 0;
		}
		if (r.y < 0) {
			r.height += r.y;
			r.y = 0;
		}
		r.width = Mathf.Min (1 - r.x, r.width);
		r.height = Mathf.Min (1 - r.y, r.height);

		// Resetting to the full rect first makes projectionMatrix the full-screen one.
		cam.rect = new Rect (0, 0, 1, 1);
		cam.ResetProjectionMatrix ();
		Matrix4x4 p = cam.projectionMatrix;

		cam.rect = r;

		Matrix4x4 S = Matrix4x4.TRS (new Vector3 (r.x, r.y, 0), Quaternion.identity, new Vector3 (r.width, r.height, 1));
		Matrix4x4 invScissor = Matrix4x4.TRS (new Vector3 (1 / r.width - 1, 1 / r.height - 1, 0),
		                                  Quaternion.identity,
		                                  new Vector3 (1 / r.width, 1 / r.height, 1));
		Matrix4x4 T = Matrix4x4.TRS (new Vector3 (-r.x * 2 / r.width, -r.y * 2 / r.height, 0),
		                           Quaternion.identity,
		                           Vector3.one);

		// Maps the rect's part of clip space onto the viewport: its left edge 2x-1 goes to -1 and
		// its right edge 2(x+w)-1 goes to 1.
		cam.projectionMatrix = T * invScissor * p;
	}

	/// <summary>
	/// Unity calls OnPreRender only on components attached to a camera's object, which is where
	/// GetComponent looks.
	/// </summary>
	void OnPreRender()
	{
		SetScissorRect(GetComponent<Camera>(),scissorRect);
	}

	void FixedUpdate()
	{
	}
}
