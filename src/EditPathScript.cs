/*
 * Draws an editor gizmo path through each active descendant transform of this object, in hierarchy
 * order. The list is rebuilt on every gizmo draw, so added, removed or reordered children show at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditPathScript : MonoBehaviour
{
	private Transform[] theArray;

	public Color rayColor = Color.white;

	public List<Transform> path_objs = new List<Transform>();

	private void OnDrawGizmos()
	{
		Gizmos.color = this.rayColor;
		this.theArray = base.GetComponentsInChildren<Transform>();
		this.path_objs.Clear();
		Transform[] children = this.theArray;
		for (int i = 0; i < children.Length; i++)
		{
			Transform child = children[i];
			if (child != base.transform)
			{
				this.path_objs.Add(child);
			}
		}
		for (int j = 0; j < this.path_objs.Count; j++)
		{
			Vector3 position = this.path_objs[j].position;
			// The first point has no predecessor, so it gets no line and no sphere; three points
			// give two segments and two spheres.
			if (j > 0)
			{
				Vector3 previousPosition = this.path_objs[j - 1].position;
				Gizmos.DrawLine(previousPosition, position);
				Gizmos.DrawSphere(position, 0.1f);
			}
		}
	}
}
