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
		// Includes this object and all nested descendants in hierarchy order, which sets the path
		// order.
		this.theArray = base.GetComponentsInChildren<Transform>();
		this.path_objs.Clear();
		Transform[] array = this.theArray;
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			if (transform != base.transform)
			{
				this.path_objs.Add(transform);
			}
		}
		for (int j = 0; j < this.path_objs.Count; j++)
		{
			Vector3 position = this.path_objs[j].position;
			// The first point gets no sphere or line.
			if (j > 0)
			{
				Vector3 position2 = this.path_objs[j - 1].position;
				Gizmos.DrawLine(position2, position);
				Gizmos.DrawSphere(position, 0.1f);
			}
		}
	}
}
