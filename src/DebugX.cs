/// <summary>
/// Extended debug handler.
/// </summary>
using UnityEngine;

/// <summary>
/// Static helpers that outline shapes with Debug.DrawLine; each line shows for one frame only, so a
/// call made once flashes briefly and is usually repeated every frame.
/// </summary>
public class DebugX : MonoBehaviour {

	/// <summary>
	/// This funktion draws cube in line style.
	/// </summary>
	/// <param name="pos">Cube position.</param>
	/// <param name="col">Cube color.</param>
	/// <param name="scale">Cube scale..</param>
	public static void DrawCube(Vector3 pos, Color col, Vector3 scale) {
		// Half the scale is the offset from the centre to each face, so scale is the full edge
		// length; e.g. scale (2,4,6) puts corners at pos ± (1,2,3).
		Vector3 temp = scale * 0.5f;
		// Indices 0-3 lie on the +z face and 4-7 on the -z face in the same x/y order, so corner i
		// and corner i+4 differ only in z.
		Vector3[] corners = new [] {
			pos + new Vector3(temp.x, temp.y, temp.z),
			pos + new Vector3(-temp.x, temp.y, temp.z),
			pos + new Vector3(-temp.x, -temp.y, temp.z),
			pos + new Vector3(temp.x, -temp.y, temp.z),
			pos + new Vector3(temp.x, temp.y, -temp.z),
			pos + new Vector3(-temp.x, temp.y, -temp.z),
			pos + new Vector3(-temp.x, -temp.y, -temp.z),
			pos + new Vector3(temp.x, -temp.y, -temp.z),
		};
		// Closes the loop 0-1-2-3-0 around the +z face.
		Debug.DrawLine(corners[0], corners[1], col);
		Debug.DrawLine(corners[1], corners[2], col);
		Debug.DrawLine(corners[2], corners[3], col);
		Debug.DrawLine(corners[3], corners[0], col);
		// Same loop around the -z face.
		Debug.DrawLine(corners[4], corners[5], col);
		Debug.DrawLine(corners[5], corners[6], col);
		Debug.DrawLine(corners[6], corners[7], col);
		Debug.DrawLine(corners[7], corners[4], col);
		// Joins each front corner to its matching back corner, giving twelve edges in all.
		for (int i = 0; i < 4; i++) Debug.DrawLine(corners[i], corners[i + 4], col);
	}

	/// <summary>
	/// Treats rect.x and rect.y as the minimum corner; e.g. x=1, y=2, width 4, height 6 gives
	/// centre (3,5,0) and size (4,6,0).
	/// </summary>
	public static void DrawRect(Rect rect, Color col) {
		var pos = new Vector3(rect.x + rect.width / 2, rect.y + rect.height / 2, 0);
		var scale = new Vector3(rect.width, rect.height, 0);
		DrawRect(pos, col, scale);
	}

	/// <summary>
	/// This funftion draws rectangle in line style.
	/// </summary>
	/// <param name="pos">Rectangle position.</param>
	/// <param name="col">Rectangle color.</param>
	/// <param name="scale">Rectangle scale.</param>
	public static void DrawRect(Vector3 pos, Color col, Vector3 scale) {
		// All four corners take +temp.z, so a nonzero scale.z shifts the outline in z instead of
		// giving it depth.
		Vector3 temp = scale * 0.5f;
		Vector3[] corners = new [] {
			pos + new Vector3(temp.x, temp.y, temp.z),
			pos + new Vector3(-temp.x, temp.y, temp.z),
			pos + new Vector3(-temp.x, -temp.y, temp.z),
			pos + new Vector3(temp.x, -temp.y, temp.z),
		};
		Debug.DrawLine(corners[0], corners[1], col);
		Debug.DrawLine(corners[1], corners[2], col);
		Debug.DrawLine(corners[2], corners[3], col);
		Debug.DrawLine(corners[3], corners[0], col);
	}

	/// <summary>
	/// This funktion draws point in line style.
	/// </summary>
	/// <param name="pos">Point position.</param>
	/// <param name="col">Point color.</param>
	/// <param name="scale">Point scale</param>
	public static void DrawPoint(Vector3 pos, Color col, float scale) {
		// Six points at distance scale from pos along ±y, ±x and ±z, the vertices of an
		// octahedron.
		Vector3[] points = new [] {
			pos + Vector3.up * scale, 
			pos - Vector3.up * scale,
			pos + Vector3.right * scale,
			pos - Vector3.right * scale,
			pos + Vector3.forward * scale,
			pos - Vector3.forward * scale,
		};
		// Three axis lines through pos, each 2*scale long.
		Debug.DrawLine(points[0], points[1], col);
		Debug.DrawLine(points[2], points[3], col);
		Debug.DrawLine(points[4], points[5], col);

		// Four edges from the top point to the side points.
		Debug.DrawLine(points[0], points[2], col);
		Debug.DrawLine(points[0], points[3], col);
		Debug.DrawLine(points[0], points[4], col);
		Debug.DrawLine(points[0], points[5], col);

		Debug.DrawLine(points[1], points[2], col);
		Debug.DrawLine(points[1], points[3], col);
		Debug.DrawLine(points[1], points[4], col);
		Debug.DrawLine(points[1], points[5], col);

		// The four edges around the middle in the xz plane complete the octahedron.
		Debug.DrawLine(points[4], points[2], col);
		Debug.DrawLine(points[4], points[3], col);
		Debug.DrawLine(points[5], points[2], col);
		Debug.DrawLine(points[5], points[3], col);

	}
}
